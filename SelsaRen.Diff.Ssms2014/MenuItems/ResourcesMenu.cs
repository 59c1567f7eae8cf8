using System;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Integration;

namespace SelsaRen.Diff.Ssms.MenuItems
{
    public class ResourcesMenu : AddInMenuItemBase
    {        
        /// <summary>
        /// ShortName returns this field, so changing it changes the command's short name. It is
        /// static and not readonly, so any code in the assembly can reassign it.
        /// </summary>
        internal static string COMMAND_NAME = "DiffResources";

        /// <summary>
        /// Help => Resources
        /// </summary>
        /// <param name="appObject">EnvDTE80.DTE2</param>
        /// <param name="addinInstance">EnvDTE.AddIn</param>
        public ResourcesMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // No icon is assigned here, so no lookup can throw and no try/catch is needed.
            SeparatorMenu = true;
            // Flagged as a popup so it acts as a submenu holding other entries.
            PopupMenu = true;        
        }
        /// <summary>
        /// Get short name
        /// </summary>
        public override string ShortName { get { return COMMAND_NAME; } }
        /// <summary>
        /// Help => Resources
        /// </summary>
        public override string ButtonText { get { return "&Resources";} }
        /// <summary>
        /// Get tooltip text
        /// </summary>
        public override string ToolTip { get { return "Resources"; } }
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
        /// The submenu is always shown. The hierarchy item argument is not consulted.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            #region Display/Hide command
            return true;
            #endregion
        }
        #endregion

        /// <summary>
        /// The menu name matches the other Help items, so the submenu sits in the same parent menu.
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Diff"; }
        }
    }
}
