// Stand-in for the DevExpress WinForms suite (DevExpress.LookAndFeel and DevExpress.Skins): skins
// and look-and-feel settings keep their values and change nothing; WinForms draws the controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.LookAndFeel
{
    /// <summary>Look-and-feel styles.</summary>
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    /// <summary>The look and feel of a control (kept as given).</summary>
    public class UserLookAndFeel : Skins.ISkinProvider
    {
        private static UserLookAndFeel s_default;

        /// <summary>Creates the settings of an owner.</summary>
        public UserLookAndFeel(object owner)
        {
            Owner = owner;
        }

        /// <summary>The application-wide settings.</summary>
        public static UserLookAndFeel Default => s_default ?? (s_default = new UserLookAndFeel(null));

        /// <summary>Raised when the style changed.</summary>
        public event EventHandler StyleChanged;

        /// <summary>The owner.</summary>
        public object Owner { get; private set; }
        /// <summary>The skin name.</summary>
        public string SkinName { get; set; } = "Office 2019 Colorful";
        /// <summary>The style.</summary>
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        /// <summary>Whether the application settings are used.</summary>
        public bool UseDefaultLookAndFeel { get; set; } = true;
        /// <summary>Whether the Windows theme is used.</summary>
        public bool UseWindowsXPTheme { get; set; }
        /// <summary>The name of the active skin.</summary>
        public string ActiveSkinName => SkinName;

        /// <summary>Sets a skin.</summary>
        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
            Style = LookAndFeelStyle.Skin;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Sets a skin and palette.</summary>
        public void SetSkinStyle(string skinName, string paletteName)
        {
            SetSkinStyle(skinName);
        }

        /// <summary>Uses the system colors.</summary>
        public void SetDefaultStyle()
        {
            Style = LookAndFeelStyle.Flat;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The look and feel in use.</summary>
        public UserLookAndFeel ActiveLookAndFeel => UseDefaultLookAndFeel && this != Default ? Default : this;

        string Skins.ISkinProvider.SkinName => SkinName;
    }

    /// <summary>A component that sets the application look and feel.</summary>
    public class DefaultLookAndFeel : System.ComponentModel.Component
    {
        /// <summary>The application settings.</summary>
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}

namespace DevExpress.Skins
{
    /// <summary>Something that names a skin.</summary>
    public interface ISkinProvider
    {
        /// <summary>The skin name.</summary>
        string SkinName { get; }
    }

    /// <summary>The colors of a skin: the system colors under their names.</summary>
    public class SkinColors
    {
        /// <summary>A color by name ("Control", "Highlight", ...): the system color of that name.</summary>
        public Color this[string name]
        {
            get
            {
                Color color = Color.FromName(name);
                if (color.IsKnownColor)
                {
                    return color;
                }
                return SystemColors.Control;
            }
        }

        /// <summary>A color by name.</summary>
        public Color GetColor(string name) => this[name];
    }

    /// <summary>A skin: its colors.</summary>
    public class Skin
    {
        /// <summary>The colors.</summary>
        public SkinColors Colors { get; } = new SkinColors();
        /// <summary>Named properties.</summary>
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
    }

    /// <summary>The common skin elements.</summary>
    public static class CommonSkins
    {
        private static readonly Skin s_skin = new Skin();

        /// <summary>The skin of a provider.</summary>
        public static Skin GetSkin(ISkinProvider provider) => s_skin;
    }

    /// <summary>Registers skins (kept as given).</summary>
    public class SkinManager
    {
        /// <summary>The manager.</summary>
        public static SkinManager Default { get; } = new SkinManager();

        /// <summary>Allows form skins.</summary>
        public static void EnableFormSkins()
        {
        }

        /// <summary>Registers skins of an assembly.</summary>
        public void RegisterAssembly(System.Reflection.Assembly assembly)
        {
        }
    }
}

namespace DevExpress.Skins.XtraForm
{
    /// <summary>Draws a form's title bar; the stand-in leaves it to Windows and keeps the icon size asked.</summary>
    public class FormPainter
    {
        /// <summary>Creates a painter of a form.</summary>
        public FormPainter(Control owner, ISkinProvider provider)
        {
            Owner = owner;
            Provider = provider;
        }

        /// <summary>The form.</summary>
        public Control Owner { get; private set; }
        /// <summary>The skin provider.</summary>
        public ISkinProvider Provider { get; private set; }

        /// <summary>The size of the title bar icon; the form hides its icon when it is empty.</summary>
        protected virtual Size GetIconSize() => new Size(16, 16);

        /// <summary>Applies the painter to the form.</summary>
        internal void Apply()
        {
            if (Owner is Form form && GetIconSize().IsEmpty)
            {
                form.ShowIcon = false;
            }
        }
    }
}

namespace DevExpress.Dialogs.Core.Localization
{
    /// <summary>Texts of the file and folder dialogs.</summary>
    public enum DialogsStringId
    {
        FolderBrowserDialog_MakeNewFolderButtonText,
        FolderBrowserDialog_Description,
        CreateNewFolder,
        FolderBrowseDescription,
        FolderBrowserDialog_Title,
        OpenFileDialog_Title,
        SaveFileDialog_Title,
    }

    /// <summary>Gives the dialogs their texts; a subclass set as Active replaces some.</summary>
    public class DialogsLocalizer
    {
        private static DialogsLocalizer s_active;

        /// <summary>The localizer in use.</summary>
        public static DialogsLocalizer Active
        {
            get { return s_active ?? (s_active = new DialogsLocalizer()); }
            set { s_active = value; }
        }

        /// <summary>The text of an id.</summary>
        public virtual string GetLocalizedString(DialogsStringId id)
        {
            switch (id)
            {
                case DialogsStringId.CreateNewFolder:
                case DialogsStringId.FolderBrowserDialog_MakeNewFolderButtonText:
                    return "Make New Folder";
                case DialogsStringId.FolderBrowseDescription:
                case DialogsStringId.FolderBrowserDialog_Description:
                    return "Select a folder";
                case DialogsStringId.FolderBrowserDialog_Title:
                    return "Browse For Folder";
                case DialogsStringId.OpenFileDialog_Title:
                    return "Open";
                default:
                    return "Save As";
            }
        }

        /// <summary>The text of an id from the active localizer.</summary>
        public static string GetString(DialogsStringId id) => Active.GetLocalizedString(id);
    }
}
