/*
 * Defines one entry of the "SelsaRen Diff" menu, with "Compare" as its command name and
 * "&Compare..." as its label. The constructor fetches its icon from the shared image helper and
 * falls back to no icon if that lookup throws. The overridden members return fixed values.
 */
using SelsaRen.Diff.Integration;
using EnvDTE;
using EnvDTE80;
using System;

namespace SelsaRen.Diff.Ssms.MenuItems
{
    /// <summary>
    /// Menu entry that opens the compare command under the shared "SelsaRen Diff" menu.
    /// </summary>
    public class CompareMenu : AddInMenuItemBase
    {
        public const string CommandName = "Compare";
        public const string CommandText = "Compare";
        /// <summary>
        /// The ampersand makes C the access key of the menu label.
        /// </summary>
        public const string MenuItemText = "&Compare...";
        /// <summary>
        /// Key of the icon that the constructor looks up in the shared image helper.
        /// </summary>
        public const Shared.UI.ImageHelper.Png16 ImageId = Shared.UI.ImageHelper.Png16.IMG16_HAMBURGER_COMPARE;        

        public CompareMenu(DTE2 appObject, AddIn addinInstance) : base(appObject, addinInstance)
        {
            // A failed icon lookup is logged and leaves CustomIcon null, so the menu item is still
            // constructed.
            try
            {
                CustomIcon = SelsaRen.Diff.Shared.UI.ImageHelper.Instance[ImageId];
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in CompareMenu const", ex);
                CustomIcon = null;
            }
        }

        public override string ShortName
        {
            get
            {
                return CommandName;
            }
        }

        public override string ButtonText
        {
            get
            {
                return MenuItemText;
            }
        }

        public override string ToolTip
        {
            get
            {
                return "TODO";
            }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get { return null; }
        }

        public override void Exec()
        {
        }

        /// <summary>
        /// The item argument is not inspected, so every item gets true.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        /// <summary>
        /// All three menu classes return this same menu name string.
        /// </summary>
        public override string MenuName
        {
            get
            {
                return "SelsaRen Diff";
            }
        }
    }
}
