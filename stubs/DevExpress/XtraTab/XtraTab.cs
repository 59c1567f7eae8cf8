// Stand-in for the DevExpress WinForms suite (DevExpress.XtraTab): a tab control and its pages,
// built on the WinForms TabControl.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    /// <summary>A tab control.</summary>
    public class XtraTabControl : TabControl
    {
        /// <summary>The page shown.</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        /// <summary>The pages.</summary>
        public TabPageCollection TabPages2 => TabPages;
    }

    /// <summary>A page of a tab control.</summary>
    public class XtraTabPage : TabPage
    {
        /// <summary>Whether the page's tab shows.</summary>
        public bool PageVisible { get; set; } = true;
    }
}
