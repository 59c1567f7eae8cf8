// Stand-in for the DevExpress WinForms suite: the small namespaces that the callers name in usings
// (printing, SVG images, layout and localization helpers, error provider, taskbar, selection), each
// with the few types the callers use.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    /// <summary>A print document.</summary>
    public class PrintDocument : System.Drawing.Printing.PrintDocument
    {
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>An SVG image (kept as given; nothing draws it).</summary>
    public class SvgImage
    {
    }
}

namespace DevExpress.Utils.Layout
{
    /// <summary>A table layout panel.</summary>
    public class TablePanel : TableLayoutPanel
    {
    }

    /// <summary>A stack panel.</summary>
    public class StackPanel : FlowLayoutPanel
    {
    }
}

namespace DevExpress.Utils.Controls
{
    /// <summary>Something that has a look and feel.</summary>
    public interface ISupportLookAndFeel
    {
        /// <summary>The look and feel.</summary>
        LookAndFeel.UserLookAndFeel LookAndFeel { get; }
    }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>Base of the localizers.</summary>
    public class XtraLocalizer
    {
    }
}

namespace DevExpress.Office.Utils
{
    /// <summary>Unit conversions of the office controls.</summary>
    public static class Units
    {
        /// <summary>Pixels to document units (1/300 inch).</summary>
        public static int PixelsToDocuments(int pixels, float dpi) => (int)(pixels * 300 / dpi);
    }
}

namespace DevExpress.XtraBars.TaskbarAssistant
{
    /// <summary>Taskbar button settings (kept as given).</summary>
    public class TaskbarAssistant : Component
    {
        /// <summary>The form.</summary>
        public Control ParentControl { get; set; }
    }
}

namespace DevExpress.XtraEditors.Container
{
    /// <summary>A component that hosts editors.</summary>
    public class EditorContainer : Control
    {
    }

    /// <summary>Base of components with editors.</summary>
    public class ComponentEditorContainer : Component
    {
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>An error provider.</summary>
    public class DXErrorProvider : ErrorProvider
    {
    }
}

namespace DevExpress.XtraGrid.Selection
{
    /// <summary>The selected rows of a grid view.</summary>
    public class SelectionHelper
    {
    }
}
