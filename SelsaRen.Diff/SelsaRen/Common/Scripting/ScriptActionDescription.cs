/*
 * Holds the localized action labels used when describing changes to top-level objects in scripts.
 * Each label is a static field read from the GuiStrings resources, and the abstract class with a
 * protected constructor only serves as a container for them.
 */
namespace SelsaRen.Common.Scripting
{
	using System.Resources;

	using SelsaRen.Diff.Properties;

	/// <summary>
	/// Script actions for top objects
	/// </summary>
	internal abstract class ScriptActionDescription
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected ScriptActionDescription() { }

		/// <summary>
		/// Each value is read once, when the type is initialized, and every later read returns that
		/// same string.
		/// </summary>
		public static readonly string Create = GuiStrings.ActionCreate;

		public static readonly string Alter = GuiStrings.ActionAlter;

		public static readonly string Drop = GuiStrings.ActionDrop;

		public static readonly string Add = GuiStrings.ActionAdd;

		public static readonly string Bind = GuiStrings.ActionBind;

		public static readonly string Unbind = GuiStrings.ActionUnbind;

		public static readonly string Rebuild = GuiStrings.ActionRebuild;

		public static readonly string Enable = GuiStrings.ActionEnable;

		public static readonly string Disable = GuiStrings.ActionDisable;

		public static readonly string Rename = GuiStrings.ActionRename;
		/// <summary>
		/// Has its own resource entry, separate from Rename.
		/// </summary>
		public static readonly string RenameTwice = GuiStrings.ActionRenameTwice;

		public static readonly string ChangeRowGuid = GuiStrings.ActionChangeROWGUIDCOL;

		public static readonly string AlterAuthorization = GuiStrings.ActionAlterAuthorizationFor;

		/// <summary>
		/// These two role-member labels have no counterparts in
		/// ScriptActionDescriptionForSubObjects.
		/// </summary>
		public static readonly string DropRoleMembers = GuiStrings.ActionDropMembersFor;

		public static readonly string SyncRoleMembers = GuiStrings.ActionAddVMembersFor;
	}
}
