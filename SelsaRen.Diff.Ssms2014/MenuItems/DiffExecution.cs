using System;
using EnvDTE;
using EnvDTE80;
using ADI = SelsaRen.Diff.Integration;
using ADIUI = SelsaRen.Diff.Integration.UI;

namespace SelsaRen.Diff.Ssms.MenuItems
{
	/// <summary>
	/// Represents the SelsaRen Diff menu item
	/// </summary>
	public class DiffExecution : AddInMenuItemBase
	{
		public DiffExecution(DTE2 appObject, AddIn addInInstance)
            : base(appObject, addInInstance)
        {
			try
			{
				//set icon associated with the SelsaRen Diff menu item
				CustomIcon = ADIUI.Controls.Compare.IntegrationCompareControl.GetImageFromResources("SelsaRen.Diff.Integration.UI.App.ico");
			}
			catch (Exception ex)
			{
				ADI.LogHelper.LogException("Exception in SelsaRen Diff execution const", ex);
				CustomIcon = null;
			}
		}

		public override string ShortName { get { return "SelsaRenDiff"; } }
		public override string ButtonText { get { return "SelsaRen Diff..."; } }
		public override string ToolTip { get { return "Execute SelsaRen Diff"; } }
		public override int Bitmap { get { return 0; } }
		/// <summary>
		/// With null bindings AddCommand skips all keyboard-shortcut setup for this item.
		/// </summary>
		public override object[] Bindings { get { return null; } }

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
				// Must match the "SelsaRen Diff" name checked in AddCommand, or the item is never
				// placed in a menu.
				return "SelsaRen Diff";
			}
		}
	}
}
