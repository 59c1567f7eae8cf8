/*
 * Holds the labels used when describing changes to sub-objects, which name the owning object
 * through the On, To, From and For forms of the resource keys. Like ScriptActionDescription, it is
 * only a container of static fields read from GuiStrings when the type is initialized.
 */
namespace SelsaRen.Common.Scripting
{
	using System.Resources;

	using SelsaRen.Diff.Properties;

	/// <summary>
	/// Script actions for sub objects
	/// </summary>
	internal abstract class ScriptActionDescriptionForSubObjects
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected ScriptActionDescriptionForSubObjects() { }

		public static readonly string Create = GuiStrings.ActionCreateOn;

		public static readonly string Alter = GuiStrings.ActionAlterOn;

		public static readonly string Drop = GuiStrings.ActionDropFrom;

		public static readonly string Add = GuiStrings.ActionAddTo;

		public static readonly string Bind = GuiStrings.ActionBindTo;

		public static readonly string Unbind = GuiStrings.ActionUnbindFrom;

		public static readonly string Rebuild = GuiStrings.ActionRebuildOn;

		public static readonly string Enable = GuiStrings.ActionEnableOn;

		public static readonly string Disable = GuiStrings.ActionDisableOn;

		public static readonly string Rename = GuiStrings.ActionRenameOn;

		public static readonly string RenameTwice = GuiStrings.ActionRenameOnTwice;

		public static readonly string ChangeRowGuid = GuiStrings.ActionChangeROWGUIDCOLOn;

		/// <summary>
		/// Uses the same resource entry as ScriptActionDescription.AlterAuthorization, so both
		/// classes show the same text.
		/// </summary>
		public static readonly string AlterAuthorization = GuiStrings.ActionAlterAuthorizationFor;

		/// <summary>
		/// Has no counterpart in ScriptActionDescription.
		/// </summary>
		public static readonly string ChangeDisabledState = GuiStrings.ActionChangeCheckStateForOn;
	}
}
