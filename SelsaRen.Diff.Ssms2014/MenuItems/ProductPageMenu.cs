using System;

namespace SelsaRen.Diff.Ssms.MenuItems
{
    public class ProductPageMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Help => Product page
        /// </summary>
        /// <param name="appObject">EnvDTE80.DTE2</param>
        /// <param name="addinInstance">EnvDTE.AddIn</param>
        public ProductPageMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // The icon lookup can fail. The failure is caught here so the menu item is still
            // created.
            try
            {
                //Custom icon is displayed in menu, if it is not defined
                //standard one will be used
                CustomIcon = Shared.UI.ImageHelper.Instance[Shared.UI.ImageHelper.Png16.DIFF_WEB_SITE];
            }
            catch (Exception ex)
            {
                // This uses the fully qualified Integration.LogHelper because this file has no
                // using for that namespace.
                Integration.LogHelper.LogException("Exception in ProductPageMenu const", ex);
                // Clearing the icon makes the menu fall back to the standard one.
                CustomIcon = null;
            }
        }
        /// <summary>
        /// Get short name
        /// </summary>
        public override string ShortName { get { return @"ProductPage"; } }
        /// <summary>
        /// Help => Product page
        /// </summary>
        public override string ButtonText { get { return "Product page"; } }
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
        /// The item is shown whatever item is selected in the hierarchy.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            #region Display/Hide command
            return true;
            #endregion
        }
        #endregion

        /// <summary>
        /// This is the same menu name the other Help items return, so the entries are grouped
        /// together.
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Diff"; }
        }
    }
}
