// Stand-in for the DevExpress WinForms suite (DevExpress.Dialogs.Core.Localization): the texts of the file and folder dialogs, which a localizer set as Active may replace.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Dialogs.Core.Localization
{
    /// <summary>Texts of the file and folder dialogs.</summary>
    public enum DialogsStringId
    {
        FolderBrowserDialog_MakeNewFolderButtonText,
        FolderBrowserDialog_Description,
        CreateNewFolder,
        FolderBrowseDescription,
        FolderBrowserDialog_Title,
        OpenFileDialog_Title,
        SaveFileDialog_Title,
    }

    /// <summary>Gives the dialogs their texts; a subclass set as Active replaces some.</summary>
    public class DialogsLocalizer
    {
        private static DialogsLocalizer s_active;

        /// <summary>The localizer in use.</summary>
        public static DialogsLocalizer Active
        {
            get { return s_active ?? (s_active = new DialogsLocalizer()); }
            set { s_active = value; }
        }

        /// <summary>The text of an id.</summary>
        public virtual string GetLocalizedString(DialogsStringId id)
        {
            switch (id)
            {
                case DialogsStringId.CreateNewFolder:
                case DialogsStringId.FolderBrowserDialog_MakeNewFolderButtonText:
                    return "Make New Folder";
                case DialogsStringId.FolderBrowseDescription:
                case DialogsStringId.FolderBrowserDialog_Description:
                    return "Select a folder";
                case DialogsStringId.FolderBrowserDialog_Title:
                    return "Browse For Folder";
                case DialogsStringId.OpenFileDialog_Title:
                    return "Open";
                default:
                    return "Save As";
            }
        }

        /// <summary>The text of an id from the active localizer.</summary>
        public static string GetString(DialogsStringId id) => Active.GetLocalizedString(id);
    }
}
