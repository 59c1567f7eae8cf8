/*
 * Replaces the folder-browser dialog's new-folder button text and description with fixed English
 * strings and passes every other dialog string id to the base localizer.
 */
using DevExpress.Dialogs.Core.Localization;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    public class CustomDialogLocalizer : DialogsLocalizer
    {
        public override string GetLocalizedString(DialogsStringId id)
        {
            if (id == DialogsStringId.FolderBrowserDialog_MakeNewFolderButtonText)
                return "Make new folder";

            if (id == DialogsStringId.FolderBrowserDialog_Description)
                return "Browse for folder";

            // Falling back here leaves all remaining dialog text unchanged.
            return base.GetLocalizedString(id);
        }
    }
}
