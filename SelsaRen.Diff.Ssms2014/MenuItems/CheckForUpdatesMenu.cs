using System;
using SelsaRen.Diff.Integration;
using SelsaRen.Common.UpdaterService;

namespace SelsaRen.Diff.Ssms.MenuItems
{
    public class CheckForUpdatesMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Help => Check for updates
        /// </summary>
        /// <param name="appObject">EnvDTE80.DTE2</param>
        /// <param name="addinInstance">EnvDTE.AddIn</param>
        public CheckForUpdatesMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // The icon lookup can throw. The error is logged and the icon is cleared, so the menu
            // item is still created without a custom icon.
            try
            {
                CustomIcon = Shared.UI.ImageHelper.Instance[Shared.UI.ImageHelper.Png16.BLUEBALL1616];
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in CheckForUpdatesMenu const", ex);
                // A null CustomIcon leaves the standard icon in place.
                CustomIcon = null;
            }
        }
        /// <summary>
        /// Get short name
        /// </summary>
        public override string ShortName { get { return @"CheckForUpdates"; } }
        /// <summary>
        /// Help => Check for updates
        /// </summary>
        public override string ButtonText { get { return "Check for updates"; } }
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
        /// The item is always displayed. The selected hierarchy item is not looked at.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            #region Display/Hide command
            return true;
            #endregion
        }
        #endregion

        /// <summary>
        /// Every Help item here returns this same menu name, so they are placed under one shared
        /// parent.
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Diff"; }
        }
    }
}
