using System;
using SelsaRen.Diff.Integration;

namespace SelsaRen.Diff.Ssms.MenuItems
{
    public class SendLogsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Help => Send logs
        /// </summary>
        /// <param name="appObject">EnvDTE80.DTE2</param>
        /// <param name="addinInstance">EnvDTE.AddIn</param>
        public SendLogsMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // A failing icon lookup is caught here so constructing the menu item never throws
            // because of the image.
            try
            {
                //Custom icon is displayed in menu, if it is not defined
                //standard one will be used
                CustomIcon = Shared.UI.ImageHelper.Instance[Shared.UI.ImageHelper.Png16.SEND_LOGS];
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. The item then carries no custom icon.
                LogHelper.LogException("Exception in SendLogsMenu const", ex);
                // Null tells the menu to use the standard icon.
                CustomIcon = null;
            }
        }
        /// <summary>
        /// Get short name
        /// </summary>
        public override string ShortName { get { return @"SendLogs"; } }
        /// <summary>
        /// Help => Send logs
        /// </summary>
        public override string ButtonText { get { return "Send logs"; } }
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
        /// The item is always displayed, whatever is selected in the hierarchy.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            #region Display/Hide command
            return true;
            #endregion
        }
        #endregion


        /// <summary>
        /// This menu name is shared with the other Help items, which keeps them under one parent.
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Diff"; }
        }
    }
}
