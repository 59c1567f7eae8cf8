/*
 * Defines the source-database counterpart of the destination menu entry: AddCommand puts it in the
 * "SelsaRen Diff" popup with an ImageHelper gear image as its icon. The public constants let other
 * code reuse its command name, text and image id.
 */
using System;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Diff.Shared.UI;
using ADI = SelsaRen.Diff.Integration;
using ADIUI = SelsaRen.Diff.Integration.UI;

namespace SelsaRen.Diff.Ssms.MenuItems
{
	/// <summary>
	/// Represents the Set as source menu item
	/// </summary>
	public class SetAsSourceDatabaseMenu : AddInMenuItemBase
	{
		/// <summary>
		/// Becomes the suffix of FullName, which AddCommand uses to find and delete an earlier
		/// registration before adding it again.
		/// </summary>
		public const string CommandName = "SetAsSourceDatabase";
		public const string CommandText = "Set As Source Database";
		public const string MenuItemText = "Set As &Source Database...";
		public const ImageHelper.Png16 ImageId = ImageHelper.Png16.id16_gear;

		public SetAsSourceDatabaseMenu(DTE2 appObject, AddIn addinInstance)
			: base(appObject, addinInstance)
		{
			try
			{
				// A failed lookup is logged and leaves the icon null, so the button is still
				// added, just without a picture.
				CustomIcon = ImageHelper.Instance[ImageId];
			}
			catch (Exception ex)
			{
				ADI.LogHelper.LogException("Exception in SetAsSourceDatabaseMenu const", ex);
				CustomIcon = null;
			}
		}

		public override string ShortName
		{
			get { return CommandName; }
		}
		public override string ButtonText
		{
			get { return MenuItemText; }
		}
		public override string ToolTip
		{
			get { return "TODO"; }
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
				// Must equal the name AddCommand checks, or the command is registered but not
				// shown.
				return "SelsaRen Diff";
			}
		}
	}
}
