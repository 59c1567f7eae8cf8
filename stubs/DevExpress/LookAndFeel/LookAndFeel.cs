// Stand-in for the DevExpress WinForms suite (DevExpress.LookAndFeel): look-and-feel settings keep
// their values and change nothing; WinForms draws the controls.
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
