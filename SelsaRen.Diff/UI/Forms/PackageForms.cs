/*
 * Shows a dialog that collects packaging options for either a C# solution or an executable
 * installer, chosen by the PackageAction given to the constructor. The constructor builds the
 * controls and then loads the stored options into one shared OutputNet control. ApplyUILanguage
 * uses PackageOutput to pick the window title and the interface that control shows. On OK, a save
 * dialog chooses the output file name, using the filter and extension that match PackageOutput,
 * and the form closes with OK. GetBatchContent then asks the control for batch text built around
 * that file name.
 */
using System;
using SelsaRen.Common.Metro;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.UI.Controls.Synchronize;
using System.Windows.Forms;

using SelsaRen.Diff.Common;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.Logging;

using Janus.Windows.UI;
using System.Drawing;

namespace SelsaRen.Diff.UI.Forms
{
	// Summary:
	//     Show the form package 	forms
	public class PackageForms : MetroForm
	{
        #region Constant(s)

        /// <summary>
        /// Each filter uses the SaveFileDialog "description|pattern" form. btnOK_Click passes each
        /// one together with its matching extension, so the suggested name fits the listed pattern.
        /// </summary>
        private const string CSHARP_SOLUTION_FILTER = "C# solution|*.sln";
        private const string CSHARP_SOLUTION_EXTENSION = "sln";
        private const string EXECUTABLE_FILTER = "Executable files|*.exe";
        private const string EXECUTABLE_EXTENSION = "exe";

        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpBottomBar;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Only SetFileName changes this, so GetBatchContent called before OK passes an empty name
        /// to the control.
        /// </summary>
        private string m_fileName = string.Empty;
        private OutputNet outputNet1;
        public PackageForms(PackageAction action)
		{
			this.InitializeComponent();
            this.InitializeOptions();
			// PackageOutput is assigned after the options load, so InitializeOptions cannot depend
			// on it.
			this.PackageOutput = action;
		}


		//
		// Summary:
		//     Get or set package output
		public PackageAction PackageOutput { get; set; }

        private void InitializeOptions()
        {
            try
            {
                // A failure to load the stored options is only logged. The dialog still opens,
                // with whatever values the control starts with.
                this.outputNet1.LoadOptions(Commons.Cp.Options);               
              

            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

		protected override void ApplyUILanguage()
		{
			base.ApplyUILanguage();

			// Any other PackageOutput keeps the designer title "{ Package options }" and leaves
			// the control's interface unchanged.
			switch (this.PackageOutput)
			{
				case SelsaRen.Diff.UI.Forms.PackageAction.CSharp:
					this.Text = "C# solution options";
                    // Tells the shared output control which output kind to present. The title and
                    // the interface are chosen together from PackageOutput.
                    this.outputNet1.CheckInterface(Common.SynchronizationWizardOptions.OutputAction.CSharp);
					break;
				case SelsaRen.Diff.UI.Forms.PackageAction.Executable:
					this.Text = "Executable installer options";
                    this.outputNet1.CheckInterface(Common.SynchronizationWizardOptions.OutputAction.NetExecutable);
					break;
				default:
					break;
			}
		}



        internal string GetBatchContent(string outputLevel)
        {
            switch (this.PackageOutput)
            {
                case PackageAction.Executable:
                    // The batch content uses the file name chosen in the save dialog.
                    return this.outputNet1.GetExeBatchContent(outputLevel, m_fileName);
                case PackageAction.CSharp:
                    return this.outputNet1.GetCSharpBatchContent(outputLevel, m_fileName);
            }

            // Any PackageOutput other than Executable or CSharp yields an empty batch.
            return string.Empty;

        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without asking for a file, so m_fileName stays as it was.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Any other PackageOutput shows no save dialog, and m_fileName keeps its previous
            // value while the result is still OK.
            switch (this.PackageOutput)
            {
                case PackageAction.Executable:
                    SetFileName(EXECUTABLE_FILTER, EXECUTABLE_EXTENSION);
                    break;
                case PackageAction.CSharp:
                    SetFileName(CSHARP_SOLUTION_FILTER, CSHARP_SOLUTION_EXTENSION);
                    break;
            }

            // The result is OK whether the user picked a file in the save dialog or cancelled it.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void SetFileName(string filter, string extension)
        {
            // The using block disposes the dialog once ShowDialog returns and m_fileName has been
            // set.
            using (SaveFileDialog sf = new SaveFileDialog())
            {
                sf.Filter = filter;
                sf.FileName = Commons.SuggestedFileName(extension);
                // Cancelling the save dialog does not abort the OK action. The file name falls
                // back to the suggested name, so m_fileName is never left empty after OK.
                if (sf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    m_fileName = sf.FileName;
                }
                else
                    m_fileName = Commons.SuggestedFileName(extension);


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

        /// <summary>
        /// Besides its own controls, this fills the inherited usrBottomBar with the OK and Cancel
        /// buttons. The first column takes 100 percent of the width, which pushes both buttons to
        /// the right edge. The SetChildIndex calls bring outputNet1 to the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpBottomBar = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.outputNet1 = new SelsaRen.Diff.UI.Controls.Synchronize.OutputNet();
            this.usrBottomBar.SuspendLayout();
            this.tlpBottomBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.tlpBottomBar);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 275);
            this.usrBottomBar.Size = new System.Drawing.Size(478, 41);
            // 
            // tlpBottomBar
            // 
            this.tlpBottomBar.ColumnCount = 3;
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.Controls.Add(this.btnOK, 1, 0);
            this.tlpBottomBar.Controls.Add(this.btnCancel, 2, 0);
            this.tlpBottomBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBottomBar.Location = new System.Drawing.Point(10, 5);
            this.tlpBottomBar.Name = "tlpBottomBar";
            this.tlpBottomBar.RowCount = 1;
            this.tlpBottomBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottomBar.Size = new System.Drawing.Size(458, 31);
            this.tlpBottomBar.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnOK.Location = new System.Drawing.Point(302, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnCancel.Location = new System.Drawing.Point(380, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // outputNet1
            // 
            this.outputNet1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputNet1.Location = new System.Drawing.Point(11, 51);
            this.outputNet1.Name = "outputNet1";
            this.outputNet1.Size = new System.Drawing.Size(459, 216);
            this.outputNet1.TabIndex = 3;
            // 
            // PackageForms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 317);
            this.Controls.Add(this.outputNet1);
            this.Name = "PackageForms";
            this.Text = "{ Package options }";
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.outputNet1, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.tlpBottomBar.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }




    }
}
