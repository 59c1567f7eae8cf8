using EnvDTE;
using EnvDTE80;
using ADI = SelsaRen.Diff.Integration;

namespace SelsaRen.Diff.Ssms.MenuItems
{
    /// <summary>
    /// Represents the menu item for opening the About dialog WinForm.
    /// This will just provide the name of the addin.
    /// </summary>
    public class AboutMenu : AddInMenuItemBase
    {
        internal static string COMMAND_NAME = "DiffAbout";

        public AboutMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
			// Starts a new group, so a separator line appears before this item.
			SeparatorMenu = true;
		}

		public override string ShortName
		{
			get { return COMMAND_NAME; }
		}

		public override string ButtonText
		{
			// The ampersand marks A as the menu access key.
			get { return "&About SelsaRen Diff"; }
		}

		public override string ToolTip
		{
			get { return "Shows the About Dialog for SelsaRen Diff SSMS Addin"; }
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

		public override bool DisplayCommand(UIHierarchyItem item)
		{
			return true;
		}

		public override string MenuName
		{
			get
			{
				// Must equal the popup name AddCommand looks for, or the item is never placed in a
				// menu.
				return "SelsaRen Diff";
			}
		}
    }
}
