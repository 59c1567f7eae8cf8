/*
 * Holds the verbs used to label script actions, each read from the GUI string resources, in two
 * parallel sets. One set describes an action on an object itself; the other reads resource entries
 * with On, From or To suffixes for actions on a sub-object of another object. Both classes expose
 * only static fields, so callers read them without creating an instance.
 */
namespace SelsaRen.Diff.Engine.Comments
{
    /// <summary>
    /// Abstract with a protected constructor, so it cannot be created directly and only gives
    /// access to the static fields.
    /// </summary>
    internal abstract class ScriptActionDescription
    {
        protected ScriptActionDescription()
        {
        }

        /// <summary>
        /// Static readonly fields are read once, when the class is first used, so later changes to
        /// the resource culture do not change these values.
        /// </summary>
        public static readonly string Create = SelsaRen.Diff.Properties.GuiStrings.ActionCreate;
        public static readonly string Alter = SelsaRen.Diff.Properties.GuiStrings.ActionAlter;
        public static readonly string Drop = SelsaRen.Diff.Properties.GuiStrings.ActionDrop;
        public static readonly string Add = SelsaRen.Diff.Properties.GuiStrings.ActionAdd;
        public static readonly string Bind = SelsaRen.Diff.Properties.GuiStrings.ActionBind;
        public static readonly string Unbind = SelsaRen.Diff.Properties.GuiStrings.ActionUnbind;
        public static readonly string Rebuild = SelsaRen.Diff.Properties.GuiStrings.ActionRebuild;
        public static readonly string Enable = SelsaRen.Diff.Properties.GuiStrings.ActionEnable;
        public static readonly string Disable = SelsaRen.Diff.Properties.GuiStrings.ActionDisable;
        public static readonly string Rename = SelsaRen.Diff.Properties.GuiStrings.ActionRename;
        public static readonly string RenameTwice = SelsaRen.Diff.Properties.GuiStrings.ActionRenameTwice;
        public static readonly string ChangeRowGuid = SelsaRen.Diff.Properties.GuiStrings.ActionChangeROWGUIDCOL;
    }

    /// <summary>
    /// Has the same twelve field names as ScriptActionDescription, so a caller can pick the
    /// matching verb from either set by name.
    /// </summary>
    internal abstract class ScriptActionDescriptionForSubObjects
    {
        protected ScriptActionDescriptionForSubObjects()
        {
        }

        public static readonly string Create = SelsaRen.Diff.Properties.GuiStrings.ActionCreateOn;
        public static readonly string Alter = SelsaRen.Diff.Properties.GuiStrings.ActionAlterOn;
        public static readonly string Drop = SelsaRen.Diff.Properties.GuiStrings.ActionDropFrom;
        public static readonly string Add = SelsaRen.Diff.Properties.GuiStrings.ActionAddTo;
        public static readonly string Bind = SelsaRen.Diff.Properties.GuiStrings.ActionBindTo;
        public static readonly string Unbind = SelsaRen.Diff.Properties.GuiStrings.ActionUnbindFrom;
        public static readonly string Rebuild = SelsaRen.Diff.Properties.GuiStrings.ActionRebuildOn;
        public static readonly string Enable = SelsaRen.Diff.Properties.GuiStrings.ActionEnableOn;
        public static readonly string Disable = SelsaRen.Diff.Properties.GuiStrings.ActionDisableOn;
        public static readonly string Rename = SelsaRen.Diff.Properties.GuiStrings.ActionRenameOn;
        public static readonly string RenameTwice = SelsaRen.Diff.Properties.GuiStrings.ActionRenameOnTwice;
        public static readonly string ChangeRowGuid = SelsaRen.Diff.Properties.GuiStrings.ActionChangeROWGUIDCOLOn;
    }
}
