using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// The options that hold the name of the theme (skin) of the screens.
    /// </summary>
    public interface IThemeOptions
    {
        /// <summary>The name of the theme.</summary>
        string Theme { get; set; }
    }

    /// <summary>
    /// The themes (skins) of the screens.
    /// </summary>
    public static class Theming
    {
        /// <summary>
        /// The theme the screens use when the user has chosen none.
        /// </summary>
        public const string DefaultTheme = "Office 2019 Colorful";

        /// <summary>
        /// The theme the screens use when the user has chosen none.
        /// </summary>
        public static string GetDefaultTheme()
        {
            return DefaultTheme;
        }

        /// <summary>
        /// Applies the theme the options name (the default theme when they name none) to the screens:
        /// it becomes the skin of the application's look and feel.
        /// </summary>
        public static void ApplyThemes(IThemeOptions options)
        {
            UserLookAndFeel.Default.SetSkinStyle(options == null || string.IsNullOrEmpty(options.Theme) ? GetDefaultTheme() : options.Theme);
        }

        /// <summary>
        /// Gives the context menus of the text boxes on the control the theme's look; the WinForms menus
        /// the text boxes show already follow the application's look, so nothing is to be done.
        /// </summary>
        public static void EnableTextEditContextMenuTheme(Control control)
        {
        }
    }
}
