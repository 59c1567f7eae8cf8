// Stand-in for the DevExpress WinForms suite (DevExpress.Skins): skins keep their names; the colors are the system colors and WinForms draws the title bars.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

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
