/*
 * Defines the "Help" entry of the "SelsaRen Diff" menu, using "Help" as both its short name and
 * its button text. The constructor loads the IMG16_QUESTION image from the shared image helper. If
 * that lookup throws, it logs the exception and continues with no icon. The other members return
 * constants.
 */
using SelsaRen.Diff.Integration;
using EnvDTE;
using EnvDTE80;
using System;

namespace SelsaRen.Diff.Ssms.MenuItems
{
    /// <summary>
    /// Menu entry for help under the shared "SelsaRen Diff" menu.
    /// </summary>
    public class HelpMenu : AddInMenuItemBase
    {
        public HelpMenu(DTE2 appObject, AddIn addinInstance) : base(appObject, addinInstance)
        {
            // Any exception from the image lookup is caught here, so an icon failure does not
            // abort construction and CustomIcon is explicitly null.
            try
            {
                CustomIcon = SelsaRen.Diff.Shared.UI.ImageHelper.Instance[Shared.UI.ImageHelper.Png16.IMG16_QUESTION];
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in HelpMenu const", ex);
                CustomIcon = null;
            }
        }

        public override string ShortName
        {
            get
            {
                return "Help";
            }
        }

        public override string ButtonText
        {
            get
            {
                return "Help";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "Help Tooltip TODO!";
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
        /// True for any item, null included, because the argument is never read.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get
            {
                return "SelsaRen Diff";
            }
        }
    }
}
