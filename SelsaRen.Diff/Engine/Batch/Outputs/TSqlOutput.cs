using SelsaRen.Diff.UI;
using SelsaRen.Diff.UI.Controls.Batch;
using System;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    /// <summary>
    /// TSql output implementation class
    /// </summary>
    public class TSqlOutput : IOutputType
    {
        /// <summary>
        /// Current output level
        /// </summary>
        private OutputTypeLevel m_level;

        /// <summary>
        /// Output file path
        /// </summary>
        private string OutputName
        {
            get
            { 
                // Reading this property opens a save dialog, so each read asks the user again.
                using (var saveAsDialog = new DevExpress.XtraEditors.XtraSaveFileDialog())
                {

                    // Starts the dialog at the current sync script path, split into its folder and
                    // file name, when there is one.
                    if (!string.IsNullOrEmpty(UI.Commons.RootDiffProject.SynchronizationWizardOptions.ScriptPath))
                    {
                        var fi = new FileInfo(UI.Commons.RootDiffProject.SynchronizationWizardOptions.ScriptPath);
                        saveAsDialog.FileName = fi.Name;
                        saveAsDialog.InitialDirectory = fi.DirectoryName;
                    }
                    saveAsDialog.Filter = "SQL script file|*.sql";
                    saveAsDialog.Title = "Save as";

                    if (saveAsDialog.ShowDialog() == DialogResult.OK)
                    {
                        return string.Format(" /output_name{0}:\"{1}\"", UI.Commons.GetOutputLevel(m_level),
                            saveAsDialog.FileName);
                    }
                    else
                    {
                        // On cancel the existing script path is kept, so a switch is always
                        // produced.
                        return string.Format(" /output_name{0}:\"{1}\"", UI.Commons.GetOutputLevel(m_level),
                            UI.Commons.RootDiffProject.SynchronizationWizardOptions.ScriptPath);
                    }
                }
            }
        }

        /// <summary>
        /// Output type
        /// </summary>
        private string OutputType
        {
            // The level suffix lets the primary and secondary outputs both use sql without their
            // switches clashing.
            get { return string.Format(" /output_type{0}:sql", UI.Commons.GetOutputLevel(m_level)); }
        }

        /// <summary>
        /// Save the actual output cli options into the batch content object
        /// </summary>
        /// <param name="level"></param>
        public void SetBatchContent(OutputTypeLevel level)
		{
            // The template is set first because the file name check and GetName below both read
            // it.
            UI.TagsHelper.Instance.Template = UI.GuiOptions.Instance.ExportTemplateMapper["Synchronization script"];

            if (string.IsNullOrEmpty(UI.Commons.RootDiffProject.SynchronizationWizardOptions.ScriptPath))
            {
                // Gives a default path first, so the file name and folder below are never taken
                // from an empty path.
                UI.Commons.RootDiffProject.SynchronizationWizardOptions.SetDefaultSyncScriptPath();
            }
            //HACK!!! if the file name wasn't changes and the file contain the template name replace the template with the actual value
            string fileName = Path.GetFileName(UI.Commons.RootDiffProject.SynchronizationWizardOptions.ScriptPath);
            // Only a file name equal to the raw template is replaced with the expanded name; any
            // other file name is left as set.
            if (!string.IsNullOrEmpty(fileName) && fileName.Equals(UI.TagsHelper.Instance.Template))
            {
                UI.Commons.RootDiffProject.SynchronizationWizardOptions.ScriptPath = Path.Combine(
                    Path.GetDirectoryName(UI.Commons.RootDiffProject.SynchronizationWizardOptions.ScriptPath),
                    UI.TagsHelper.Instance.GetName());
            }

			// The level must be stored before OutputType is read, since its suffix comes from
			// m_level.
			m_level = level;
			OutputTypeManager.Instance.SetBatchContent(m_level,
				OutputType + string.Format(" /output_name{0}:\"{1}\"",
                    UI.Commons.GetOutputLevel(m_level), UI.Commons.RootDiffProject.SynchronizationWizardOptions.ScriptPath));
        }

        /// <summary>
        /// Save the actual output cli options into the batch content object
        /// </summary>
        /// <param name="level"></param>
        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            m_level = level;
            // OutputName shows the save dialog, so this call always prompts the user and always
            // returns true.
            string ot = string.Format("{0}{1}", OutputType, OutputName);
            OutputTypeManager.Instance.SetBatchContent(m_level, ot);

            return true;
        }
    }
}
