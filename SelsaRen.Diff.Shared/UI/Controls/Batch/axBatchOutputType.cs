using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Batch.Outputs;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Options;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Batch
{
    public partial class axBatchOutputType : DevExpress.XtraEditors.XtraUserControl
    {
        private bool m_bothOutputsChecked;
        protected IOutputType m_outputType;

        /// <summary>
        /// Handling visibility of buttons for settings because caption and settings buttons have to be in same line
        /// key -> settings button
        /// value -> control
        /// </summary>
        private readonly Dictionary<MetroButton, DevExpress.XtraLayout.LayoutControlItem> r_settingsButtonsCollection = new Dictionary<MetroButton, DevExpress.XtraLayout.LayoutControlItem>();

        public axBatchOutputType()
        {
            InitializeComponent();
            // The designer hides the C# and executable items. This base version makes them visible
            // again, and derived controls can override it to keep them hidden. It runs before the
            // buttons are registered below.
            UpdateVisibility();

            //setup settings buttons
            r_settingsButtonsCollection.Add(btnSyncScriptSettings, lciSyncScriptSettings);
            r_settingsButtonsCollection.Add(btnHtmlSettings, lciHtmlSettings);
            r_settingsButtonsCollection.Add(btnHtmlSimpleSettings, lciHtmlSimpleSettings);
            r_settingsButtonsCollection.Add(btnXmlSettings, lciXmlSettings);
            r_settingsButtonsCollection.Add(btnExcelSettings, lciExcelSettings);
            r_settingsButtonsCollection.Add(btnHtmlSourceSettings, lciHtmllSourceSettings);
            r_settingsButtonsCollection.Add(btnHtmlDestinationSettings, lciHtmlDestinationSettings);
            r_settingsButtonsCollection.Add(btnCsharpSettings, lciCSharpSettings);
            r_settingsButtonsCollection.Add(btnExeSettings, lciExeInstallerSettings);

            //attach event handlers
            btnSyncScript.Click += metroRadioButtonClicked;
            btnHtml.Click += metroRadioButtonClicked;
            btnHtmlSimple.Click += metroRadioButtonClicked;
            btnXml.Click += metroRadioButtonClicked;
            btnExcel.Click += metroRadioButtonClicked;
            btnHtmlSource.Click += metroRadioButtonClicked;
            btnHtmlDestination.Click += metroRadioButtonClicked;
            btnCsharp.Click += metroRadioButtonClicked;
            btnExe.Click += metroRadioButtonClicked;

            // Icons are assigned in code because the designer sets every Image to null.
            LoadIcons();
        }

        ///<summary>Delegate for button checking</summary>
        public delegate bool CheckOppositeSelectedOutputType(object tag);

        ///<summary>Delegate for updating an output type</summary>
        public delegate void UpdateOutputType();

        ///<summary>Output type is selected</summary>
        public event CheckOppositeSelectedOutputType OnCheckOppositeOutputType;

        ///<summary>Output type changed</summary>
        public event UpdateOutputType OutputTypeChanged;

        public bool BothOutputsChecked
        {
            get
            {
                return m_bothOutputsChecked;
            }
            set
            {
                m_bothOutputsChecked = value;
            }
        }

        public object CurrentTag { get; set; }

        public OutputTypeLevel OutputLevel { get; set; }

        private MetroButton SelectedMetroButton { get; set; }
        private string SelectedMetroButtonTag
        {
            get
            {
                var tag = string.Empty;
                try
                {
                    // The ?. covers only a missing SelectedMetroButton, which gives null. A button
                    // whose Tag is null throws on ToString, and the catch leaves the property
                    // returning an empty string. Callers can therefore get either null or empty.
                    tag = SelectedMetroButton?.Tag.ToString();
                }
                catch
                {
                    //skip, tag is not set so returns null
                }
                return tag;
            }
        }


        public void SetButtonsVisibility(bool check)
        {
            if (check)
            {
                //check if the same output is selected in the opposite output type (for ex. if TSQL script is checked in Primary output type then
                //TSQL script cannot be checked in Secondary output type)
                if (m_bothOutputsChecked)
                {
                    // The return value is ignored here. If the opposite panel already owns this
                    // output, the selection has already been reverted to the button for
                    // CurrentTag. The next line still shows settings for the originally selected
                    // tag, which rebuilds content for it.
                    ButtonIsAlreadySelectedInOppositeOutputType(SelectedMetroButtonTag, SelectedMetroButton?.Caption);
                }
                //update the current settings buttons visibility
                SetSettingsButtonVisibility(SelectedMetroButtonTag);
            }
        }


        public virtual void UpdateVisibility()
        {
            //by default the controls are visible
            lciCSharpSettings.Visibility = lciExeInstallerSettings.Visibility = layoutControlItem11.Visibility = layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        internal void SetPrimaryOutputTypeOnStart()
        {
            try
            {
                SynchronizationWizardOptions options = Commons.RootDiffProject.SynchronizationWizardOptions;
                // Only the C# and executable actions map to their own buttons. Every other stored
                // action falls back to the sync script.
                switch (options.CurrentOutputAction)
                {
                    case SynchronizationWizardOptions.OutputAction.CSharp:
                        SelectButton(btnCsharp);
                        break;
                    case SynchronizationWizardOptions.OutputAction.NetExecutable:
                        SelectButton(btnExe);
                        break;
                    default:
                        SelectButton(btnSyncScript);
                        break;
                }
            }
            catch
            {
                //exception should happen only during Batch synchronization if the options are loaded from command line, but just in case
                SelectButton(btnSyncScript);
            }
            finally
            {
                // This runs whether or not loading the options failed, so listeners always see the
                // initial selection. SelectButton has already raised OutputTypeChanged once
                // through GenerateBatchContent, so listeners are notified twice.
                UpdateChanges();
            }
        }

        internal void SetSecondaryOutputTypeOnStart()
        {
            //default selection in HTML update
            SelectButton(btnHtml);
            UpdateChanges();
        }

        private void btnOutputType_Click(object sender, EventArgs e)
        {
            SelectedMetroButton = sender as MetroButton;
            // This flag is global. Clicking any output button on either panel overwrites it, so it
            // reflects the last click on either panel rather than this panel's selection.
            GuiOptions.Instance.IsHtmlSource = ((Control)sender).Tag.ToString() == "HtmlSource";
        }

        protected virtual void btnSettingsClick(object sender, EventArgs e)
        {
            // m_outputType is null until GenerateBatchContent has run with a tag the factory
            // recognises. Until then, settings clicks do nothing.
            if (m_outputType != null)
            {
                m_outputType.SetBatchContentWithSettings(OutputLevel);
                UpdateChanges();
            }
        }

        /// <summary>
        /// Checks if the button which was just clicked was already checked in the opposite output type. 
        /// If it was then the selection switches to the previously selected button
        /// </summary>
        /// <param name="tag">Which output type was selected</param>
        /// <param name="btnText">The Caption of the selected output type (for example: TSQL update script, HTML</param>
        private bool ButtonIsAlreadySelectedInOppositeOutputType(object tag, string btnText)
        {
            // With only one panel active, no cross-panel check is needed, so every output may be
            // picked.
            if (m_bothOutputsChecked == false)
            {
                return false;
            }
            var message = string.Empty;

            var selectedButtonSameAsOneInOpposite = false;
            if (OnCheckOppositeOutputType != null)
            {
                // With no subscriber, a clash can never be reported, even when BothOutputsChecked
                // is true.
                selectedButtonSameAsOneInOpposite = OnCheckOppositeOutputType.Invoke(tag);
            }
            //buttons and tags are the same => check the buttons and quit the method
            if (selectedButtonSameAsOneInOpposite == false)
            {
                return false;
            }
            
            //the selected outputs machts the opposite output
            var oppositeOutputLevel = (OutputLevel == OutputTypeLevel.Primary) ? ControlStrings.Secondary : ControlStrings.Primary;
            var currentOutputLevel = (OutputLevel == OutputTypeLevel.Primary) ? ControlStrings.Primary : ControlStrings.Secondary;

            // btnText is dereferenced, so a button without a Caption throws here. That only
            // happens after the opposite panel has reported a clash.
            message = string.Format(ControlStrings.SelectAnotherOutputType, Commons.UpperCaseFirstLetter(btnText.ToString()), oppositeOutputLevel, currentOutputLevel);

            if (selectedButtonSameAsOneInOpposite)
            {
                MetroMessage.Info(this, message);

                //selected button is equal to a button located on the opposite output panel => keep the current selection
                SelectButton(PreviouslySelectedBtn());
            }

            return selectedButtonSameAsOneInOpposite;
        }

        private MetroButton PreviouslySelectedBtn()
        {
            // CurrentTag is null until a button has been selected, so calling this before
            // SetPrimaryOutputTypeOnStart or SetSecondaryOutputTypeOnStart throws here.
            var name = CurrentTag.ToString();
            switch (name)
            {
                case "TSQL":
                    return btnSyncScript;
                case "HTML":
                    return btnHtml;
                case "HTMLSimple":
                    return btnHtmlSimple;
                case "XML":
                    return btnXml;
                case "Excel":
                    return btnExcel;
                case "HtmlSource":
                    return btnHtmlSource;
                case "HtmlDestination":
                    return btnHtmlDestination;
                case "CSharp":
                    return btnCsharp;
                case "Exe":
                    return btnExe;
            }
            return null;
        }

        protected virtual void GenerateBatchContent(string selectedButtonTag)
        {
            // The previous output object is replaced on every selection, so settings that were
            // edited through btnSettingsClick do not carry over to a newly selected output.
            m_outputType = OutputFactory.CreateOutputType(selectedButtonTag);
            if (m_outputType != null)
            {
                m_outputType.SetBatchContent(OutputLevel);
                UpdateChanges();
            }
        }

        private void LoadIcons()
        {
            btnCsharp.Image = ImageHelper.Instance[ImageHelper.Png16.CSHARP];
            btnExe.Image = ImageHelper.Instance[ImageHelper.Png16.APPLICATION];
            btnExcel.Image = ImageHelper.Instance[ImageHelper.Png16.EXCEL_EXPORT];
            btnXml.Image = ImageHelper.Instance[ImageHelper.Png16.XML_EXPORT];
            btnHtml.Image = ImageHelper.Instance[ImageHelper.Png16.HTML_EXPORT];
            btnHtmlSimple.Image = ImageHelper.Instance[ImageHelper.Png16.HTML];
            btnSyncScript.Image = ImageHelper.Instance[ImageHelper.Png16.SCRIPT];
            btnHtmlDestination.Image = ImageCombiner.Combine(ImageHelper.Instance[ImageHelper.Png16.DATABASE_SC], ImageHelper.Instance[ImageHelper.Png16.DIFF_MASTER], ImageDock.DockRight);
            btnHtmlSource.Image = ImageCombiner.Combine(ImageHelper.Instance[ImageHelper.Png16.DATABASE_SC], ImageHelper.Instance[ImageHelper.Png16.DIFF_TARGET], ImageDock.DockRight);

            btnSyncScriptSettings.Image = ImageHelper.Instance[ImageHelper.Png16.FOLDER_OPEN];
            btnHtmlSettings.Image = btnHtmlDestinationSettings.Image = btnHtmlSimpleSettings.Image = btnXmlSettings.Image = btnHtmlSourceSettings.Image = btnExcelSettings.Image = btnCsharpSettings.Image = btnExeSettings.Image = ImageHelper.Instance[ImageHelper.Png16.SETTINGS];
        }

        private void metroRadioButtonClicked(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            var metroButton = sender as MetroButton;
            if (metroButton == null)
            {
                return;
            }

            //first check if the selected button is already selected in the opposite output type (for ex. if TSQL script is checked in Primary output type then
            //TSQL script cannot be checked in Secondary output type)
            if (ButtonIsAlreadySelectedInOppositeOutputType(metroButton.Tag, metroButton.Caption))
            {
                // When the output clashes, the current selection stays, CurrentTag stays, and no
                // content is regenerated.
                return;
            }
            
            //all fine, update the buttons
            metroButton.Checked = true;
            //save the tag
            CurrentTag = metroButton.Tag;
            SetSettingsButtonVisibility(metroButton.Tag);
        }

        /// <summary>
        /// The order matters here. SelectedMetroButton has to be set before
        /// SetSettingsButtonVisibility, which raises OutputTypeChanged, so listeners read the new
        /// selection.
        /// </summary>
        private void SelectButton(MetroButton button)
        {
            button.Checked = true;
            SelectedMetroButton = button;
            SetSettingsButtonVisibility(button.Tag);
        }

        private void SetSettingsButtonVisibility(object tag)
        {
            //hide all settings buttons
            foreach (var item in r_settingsButtonsCollection.Values)
            {
                item.ContentVisible = false;
            }
            //show only required
            foreach (var item in r_settingsButtonsCollection.Keys)
            {
                // Tags are compared by reference, not by string value. It works because each
                // settings button and its output button share the same designer string literal,
                // which the compiler interns. A tag built at run time with equal text would not
                // match, and no settings button would be shown.
                if (item.Tag == tag)
                {
                    DevExpress.XtraLayout.LayoutControlItem li = null;
                    if (r_settingsButtonsCollection.TryGetValue(item, out li))
                    {
                        li.ContentVisible = true;
                    }
                }
            }

            //save the tag
            CurrentTag = tag;
            // Every change of settings-button visibility also rebuilds the batch content and
            // raises OutputTypeChanged, so SelectButton and each radio click regenerate output. A
            // null tag throws here, after all settings items have already been hidden.
            GenerateBatchContent(tag.ToString());
        }

        public void UpdateChanges()
        {
            OutputTypeChanged?.Invoke();
        }
    }
}
