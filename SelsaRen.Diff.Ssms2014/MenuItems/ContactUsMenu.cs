using System;
using SelsaRen.Diff.Integration;
using SelsaRen.Common.UpdaterService;

namespace SelsaRen.Diff.Ssms.MenuItems
{
    public class ContactUsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Help => Contact us
        /// </summary>
        /// <param name="appObject">EnvDTE80.DTE2</param>
        /// <param name="addinInstance">EnvDTE.AddIn</param>
        public ContactUsMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // If the icon lookup throws, SeparatorMenu is never set. This entry then appears with
            // neither its custom icon nor its separator.
            try
            {
                //Custom icon is displayed in menu, if it is not defined
                //standard one will be used
                CustomIcon = Shared.UI.ImageHelper.Instance[Shared.UI.ImageHelper.Png16.CONTACT_US];
                // Only reached when the icon lookup succeeded.
                SeparatorMenu = true;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in ContactUsMenu const", ex);
                // A null CustomIcon means the standard icon is shown. The exception is logged and
                // not rethrown, so construction still completes.
                CustomIcon = null;
            }
        }
        /// <summary>
        /// Get short name
        /// </summary>
        public override string ShortName { get { return @"ContactUs"; } }
        /// <summary>
        /// Help => Contact us
        /// </summary>
        public override string ButtonText { get { return "Contact us"; } }
        /// <summary>
        /// Get tooltip text
        /// </summary>
        public override string ToolTip { get { return "Help Tooltip TODO!"; } }
        /// <summary>
        /// Get bitmap
        /// </summary>
        public override int Bitmap { get { return 0; } }
        /// <summary>
        /// Binding parameters
        /// </summary>
        public override Object[] Bindings { get { return null; } }

        /// <summary>
        /// Menu command to execute
        /// </summary>
        public override void Exec()
        {
        }

        #region DISPLAY/HIDE COMMAND
        /// <summary>
        /// The item is shown for every hierarchy item. The argument is ignored.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            #region Display/Hide command
            return true;
            #endregion
        }

        #endregion

        /// <summary>
        /// The name is shared with the other Help items, so all of them land in the same menu.
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Diff"; }
        }
    }
}
