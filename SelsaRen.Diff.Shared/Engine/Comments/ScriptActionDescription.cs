/*
 * Holds two parallel sets of localized action labels as static strings taken from GuiStrings. The
 * first set names actions on a database object itself, and the second names the same actions on a
 * sub-object, whose wording ties it to a parent ("on", "from", "to"). Both sets have the same
 * twelve field names, so code can choose the set and keep the field.
 */
namespace SelsaRen.Diff.Shared.Engine.Comments
{
    using Properties;
    /// <summary>
    /// Constant of possible Actions for a database object
    /// </summary>
    internal abstract class ScriptActionDescription
    {
        /// <summary>
        /// With the class abstract and the constructor protected, neither class can be created
        /// directly. They serve only as holders for their static fields.
        /// </summary>
        protected ScriptActionDescription()
        {
        }

        /// <summary>
        /// Each value is read once, when the type is initialized. Later changes to what GuiStrings
        /// returns are not seen.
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
        public static readonly string RenameTwice = GuiStrings.ActionRenameTwice;

        public static readonly string ChangeRowGuid = GuiStrings.ActionChangeROWGUIDCOL;

    }

    /// <summary>
    /// Constants of possible Action for a database sub-object
    /// </summary>
    internal abstract class ScriptActionDescriptionForSubObjects
    {
        protected ScriptActionDescriptionForSubObjects()
        {
        }

        /// <summary>
        /// Keep this list in step with ScriptActionDescription, so that every action has a
        /// sub-object form.
        /// </summary>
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
    }
}
