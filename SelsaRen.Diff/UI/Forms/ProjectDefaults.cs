using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.IO;

using SelsaRen.Common.Metro;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.Scripting;

using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Tab;
using SelsaRen.Common.UI.Forms;

using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Diff.UI.Controls.Compare;
using SelsaRen.Diff.Properties;


namespace SelsaRen.Diff.UI.Forms
{
    internal partial class ProjectDefaults : MetroForm
    {
        private MainForm.FormMode m_mode;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private Janus.Windows.EditControls.UIGroupBox gbxTop;
        private Janus.Windows.UI.Tab.UITab tab;
        private System.Windows.Forms.Label lblBorder;
        private SelsaRen.Diff.UI.Controls.ProjectOptions projectOptions1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage2;
        private SelsaRen.Diff.UI.Controls.PageHeader pageHeader1;
        private SelsaRen.Common.SourceControl.UI.Controls.MapFolders mapFolder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private SelsaRen.Diff.UI.Controls.axButtonBar buttonBar;
        private Janus.Windows.UI.Tab.UITabPage tabPackageOptions;
        private SelsaRen.Diff.UI.Controls.Compare.ProjectPackageOptions projectPackageOptions;
        private Janus.Windows.UI.Tab.UITabPage tabSSISOptions;
        private SelsaRen.Diff.UI.Controls.Compare.SSISOptions ssisOptions;
        private System.Windows.Forms.Panel panelSSIS;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private SelsaRen.Common.Metro.AxMetroButton btnMyDefault;
        private SelsaRen.Common.Metro.AxMetroButton btnDefaults;
        private SelsaRen.Common.Metro.AxMetroButton btnSaveAsMyDefaults;

        public ProjectDefaults(MainForm.FormMode mode)
        {
            InitializeComponent();
            m_mode = mode;
            // Layout is suspended while the controls are filled. It is resumed in the reverse
            // setup order further down.
            projectPackageOptions.SuspendLayout();
            projectOptions1.SuspendLayout();
            ssisOptions.SuspendLayout();
            SuspendLayout();

            this.ShowHelpButton = true;

            List<axButtonBar.ButtonBarItem> listItems = new List<axButtonBar.ButtonBarItem>();
            // NONE shows all four pages, PROJECT shows the first three and PACKAGE shows only SSIS
            // options.
            if (m_mode == MainForm.FormMode.PROJECT || m_mode == MainForm.FormMode.NONE)
            {
                listItems.Add(new axButtonBar.ButtonBarItem("Options", false));
                listItems.Add(new axButtonBar.ButtonBarItem("Folder mapping", false));
                listItems.Add(new axButtonBar.ButtonBarItem("Package", false));
            }
            if (m_mode == MainForm.FormMode.PACKAGE || m_mode == MainForm.FormMode.NONE)
            {
                axButtonBar.ButtonBarItem bbi = new axButtonBar.ButtonBarItem("SSIS options", false);
                
                listItems.Add(bbi);
            }

            
            buttonBar.InitControl(tab, listItems);
            buttonBar.ValidateCurrentPage += new axButtonBar.ValidateCurrentPageDelegate(ButtonBar_ValidateCurrentPage);

            // The first selected page must be one added above, so PACKAGE mode starts on SSIS
            // options.
            if (m_mode == MainForm.FormMode.PROJECT || m_mode == MainForm.FormMode.NONE)
            {
                buttonBar.SelectButton("Options");
            } 
            else 
            {
                buttonBar.SelectButton("SSIS options");
                tab.SelectedTab = tabSSISOptions;
            }

            // Tabs are hidden, so the button bar is the only way to move between pages.
            tab.ShowTabs = false;

            projectOptions1.Options = Engine.Options.Options.DefaultOptions;
            projectOptions1.Init();
            projectOptions1.LoadOptions(true);
            // The scroll range of the options page is fixed at 830.
            projectOptions1.AxMetroScrollBar.Maximum =830;

            projectPackageOptions.Options = Engine.Options.Options.DefaultOptions.Package;
            projectPackageOptions.Init();
            projectPackageOptions.LoadOptions();

            ssisOptions.Options = Engine.Options.Options.DefaultOptions.SSISOptions;
            ssisOptions.Init();
            ssisOptions.LoadOptions();

            //map
            mapFolder.ShowSelectorColumn = true;
            mapFolder.ShowDefaultButton = false;

            // The mapping offers the object classes of every supported server version in one list.
            List<SqlObjClass> list = new List<SqlObjClass>(DiffBaseClass.SQL2000Classes);
            list.AddRange(DiffBaseClass.SQL2005Classes);
            list.AddRange(DiffBaseClass.SQL2008Classes);
            list.AddRange(DiffBaseClass.SQL2012Classes);
            list.AddRange(DiffBaseClass.SQL2016Classes);

            mapFolder.SupportedTypes = list;
            mapFolder.Map = Engine.Options.Options.MapDbTypeToFileName;
            // InitialDirectory is static, so it applies to every MapFolders instance.
            MapFolders.InitialDirectory = GuiOptions.Instance.LastUsedExportSCFolder;
            this.MouseWheel += new MouseEventHandler(ProjectSettingsForm_MouseWheel);

            Commons.LayoutsLoadForm(this);

            this.Resizable = true;            

            projectOptions1.ResumeLayout(false);
            projectPackageOptions.ResumeLayout(false);
            ssisOptions.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

            // These delegates are static, so they replace any earlier assignment for every user of
            // GuiHelper, not just this form.
            SelsaRen.Common.SourceControl.UI.GuiHelper.GetImageIndexFunction = new GuiHelper.GetImageIndexDelegate(GetImageIndexDelegate);
            SelsaRen.Common.SourceControl.UI.GuiHelper.GetLargeImageIndexFunction = new GuiHelper.GetLargeImageIndexDelegate(GetImageIndexDelegate);
        }

        private bool ButtonBar_ValidateCurrentPage(Janus.Windows.UI.Tab.UITabPage tabPage, Janus.Windows.UI.Tab.UITabPage newTabPage)
        {
            // Outside the pro edition the Folder mapping and Package pages cannot be entered.
            // Returning false keeps the current page selected.
            if (!Engine.Core.IsProVersion)
            {
                if (newTabPage.Key == "Folder mapping" || newTabPage.Key == "Package")
                {
                    MetroMessage.Info(GuiStrings.FolderMappingAndPackageAvailableOnlyInProEdition);
                return false;
            }
            }
            return true;
        }

        private Image GetImageIndexDelegate(SelsaRen.Common.Scripting.SqlObjClass type)
        {
            
            if (mapFolder.SupportedTypes.Contains(type))
                return ImageHelper.Instance[(ImageHelper.Png16)(GridSource.GetTypeIcon(type))];
            else
                return ImageHelper.Instance[ImageHelper.Png16.CHECK_UNDEFINED];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An invalid package name leaves the dialog open and saves nothing, because no control
            // has written its options yet.
            if (!PackageNameIsValid())
                return;
            projectOptions1.SaveOptions();
            projectPackageOptions.SaveOptions();
            // The folder mapping is stored only in the pro edition. Otherwise the global map keeps
            // its earlier contents.
            if (Engine.Core.IsProVersion)
            Engine.Options.Options.MapDbTypeToFileName.InitFrom(mapFolder.Map);
            ssisOptions.SaveOptions();
            this.DialogResult = DialogResult.OK;
        }

        private bool PackageNameIsValid()
        {
            return projectPackageOptions.ValidatePackageName();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_COMPOSITED paints the window and all its children in one buffered pass.
                // This cuts flicker while switching hidden tabs and resizing.
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The layout is saved after the base handler runs, even when the close is cancelled.
            Commons.Layouts.SaveForm(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Theme settings are applied via reflection, not doable otherwise

            UICommandManager uiCMd = GetControlByName(mapFolder, "uiCmdManager") as UICommandManager;            
            // Private fields of MapFolders are looked up by name. If a field is renamed or
            // missing, the lookup returns null and these settings throw.
            uiCMd.UseThemes = true;
            uiCMd.VisualStyle = VisualStyle.Office2010;

            UIContextMenu cmTags = GetControlByName(mapFolder, "cmTags") as UIContextMenu;
            cmTags.Office2007ColorScheme = Office2007ColorScheme.Custom;
            cmTags.Office2007CustomColor = Color.White;
            cmTags.VisualStyle = VisualStyle.Office2010;
            cmTags.UseThemes = Janus.Windows.UI.InheritableBoolean.True;

            cmTags = GetControlByName(mapFolder, "cmFolderTags") as UIContextMenu;
            cmTags.Office2007ColorScheme = Office2007ColorScheme.Custom;
            cmTags.Office2007CustomColor = Color.White;
            cmTags.VisualStyle = VisualStyle.Office2010;
            cmTags.UseThemes = Janus.Windows.UI.InheritableBoolean.True;
        }

        /// <summary>
        /// This runs on mouse down, before the click, so a pending grid edit is cancelled before
        /// the dialog closes.
        /// </summary>
        private void btnCancel_MouseDown(object sender, MouseEventArgs e)
        {
            mapFolder.CancelGridEditing();
        }

        private void ProjectDefaults_SizeChanged(object sender, EventArgs e)
        {
            // The options page height follows the form, keeping 145 pixels for the header and
            // bottom bar.
            projectOptions1.Size = new Size(projectOptions1.Width, this.Size.Height - 145);
            
        }

        private void ProjectSettingsForm_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel is forwarded only while the Options page is shown.
            if (projectOptions1 != null && tab.SelectedTab.Key == "Options")
            {
                projectOptions1.OnMouseWheel(sender, e);
            }
        }

        private object GetControlByName(Control parent, string name)
        {
            Type type = parent.GetType();
            // Only fields declared on the runtime type are searched. Private fields of base
            // classes are not returned by GetFields.
            FieldInfo[] Local_Fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

            foreach (FieldInfo field in Local_Fields)
            {
                if (field.Name == name)
                {
                    return field.GetValue(parent);
                }
            }

            return null;
        }

        private void tab_SelectedTabChanged(object sender, TabEventArgs e)
        {
            // The package page is activated when it is entered and deactivated when it is left.
            // Both can fire on one change.
            if (e.Page == tabPackageOptions)
            {
                projectPackageOptions.Activate();
            }

            if (e.PreviousPage == tabPackageOptions)
            {
                projectPackageOptions.Deactivate();
            }
        }

        private void btnDefaults_Click(object sender, EventArgs e)
        {
            projectOptions1.SetDefault();

            // The map is reset only in the pro edition, matching the save rule in btnOK_Click.
            if (Engine.Core.IsProVersion)
            {
                DbTypeToFileNameMap map = mapFolder.Map;
                map.Reset();

                // The reset map is assigned back so the control takes the cleared values.
                mapFolder.Map = map;
            }
            projectPackageOptions.SetDefault();
            ssisOptions.SetDefault();
        }

        private void btnMyDefault_Click(object sender, EventArgs e)
        {
            // The stored defaults are read from the file first and then copied as XML into the
            // control's own options. The page then reloads from that copy.
            LoadDefaultSettings();
            projectOptions1.Options.AsXmlString = Engine.Options.Options.DefaultOptions.AsXmlString;
            projectOptions1.LoadOptions(false);
            projectPackageOptions.LoadOptions();
            ssisOptions.LoadOptions();
        }

        private void btnSaveAsMyDefaults_Click(object sender, EventArgs e)
        {
            // Each page first writes its edits into its option object. Only then is the XML copied
            // into the global defaults.
            projectOptions1.SaveOptions();
            projectPackageOptions.SaveOptions();
            ssisOptions.SaveOptions();
            SelsaRen.Diff.Engine.Options.Options.DefaultOptions.AsXmlString = projectOptions1.Options.AsXmlString;
            SaveDefaultSettings();
        }

        private void SaveDefaultSettings()
        {
            // Any read or parse failure is logged and swallowed, so the buttons never surface an
            // error.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities in the options file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(Path.Combine(Commons.TemporaryPath, "Options.xml"));
                XmlElement defaultOptions = xmlDoc.DocumentElement["DefaultOptions"];
                defaultOptions.InnerText = Engine.Options.Options.DefaultOptions.OptionsToXml();
                xmlDoc.Save(Path.Combine(Commons.TemporaryPath, "Options.xml"));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        private void LoadDefaultSettings()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(Path.Combine(Commons.TemporaryPath, "Options.xml"));
                // A missing DefaultOptions element gives null here. The exception that follows is
                // caught and logged.
                XmlElement defaultOptions = xmlDoc.DocumentElement["DefaultOptions"];
                Engine.Options.Options.DefaultOptions.OptionsFromXml(defaultOptions.InnerText);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }

}
