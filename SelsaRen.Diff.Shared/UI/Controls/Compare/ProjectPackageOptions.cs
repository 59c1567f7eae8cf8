using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Engine.Options;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// The comparison wizard's Package page: what the packaged executable says about itself (name,
    /// author, company, legal text, comments, each written only when its box is checked), whether
    /// its data is compressed, where it logs, and what it does on an error (AxPackErrorHandling).
    /// It edits <see cref="Options"/>, which the wizard sets, then calls Init and LoadOptions.
    /// </summary>
    internal class ProjectPackageOptions : XtraUserControl
    {
        private readonly CheckEdit chkAppName = new CheckEdit();
        private readonly TextEdit edtAppName = new TextEdit();
        private readonly CheckEdit chkAuthor = new CheckEdit();
        private readonly TextEdit edtAuthor = new TextEdit();
        private readonly CheckEdit chkCompany = new CheckEdit();
        private readonly TextEdit edtCompany = new TextEdit();
        private readonly CheckEdit chkLegal = new CheckEdit();
        private readonly TextEdit edtLegal = new TextEdit();
        private readonly CheckEdit chkComments = new CheckEdit();
        private readonly TextEdit edtComments = new TextEdit();
        private readonly CheckEdit chkCompression = new CheckEdit();
        private readonly CheckEdit chkLogging = new CheckEdit();
        private readonly TextEdit edtLoggingDirectory = new TextEdit();
        private readonly AxPackErrorHandling errorHandling = new AxPackErrorHandling();

        /// <summary>
        /// Lays the page out: one row per text with its check box, then compression, logging and
        /// the error handling choice.
        /// </summary>
        public ProjectPackageOptions()
        {
            int y = 8;
            AddRow(chkAppName, "Application name:", edtAppName, ref y);
            AddRow(chkAuthor, "Author:", edtAuthor, ref y);
            AddRow(chkCompany, "Company:", edtCompany, ref y);
            AddRow(chkLegal, "Legal copyright:", edtLegal, ref y);
            AddRow(chkComments, "Comments:", edtComments, ref y);
            y += 6;
            chkCompression.Properties.Caption = "Compress the package data";
            chkCompression.Location = new Point(8, y);
            chkCompression.Size = new Size(300, 20);
            Controls.Add(chkCompression);
            y += 28;
            AddRow(chkLogging, "Log to folder:", edtLoggingDirectory, ref y);
            y += 6;
            errorHandling.Location = new Point(8, y);
            errorHandling.Size = new Size(460, 110);
            Controls.Add(errorHandling);

            foreach (CheckEdit check in new[] { chkAppName, chkAuthor, chkCompany, chkLegal, chkComments, chkLogging })
            {
                check.CheckedChanged += (s, e) => UpdateEnabled();
            }
            UpdateEnabled();
        }

        /// <summary>
        /// The options the page edits; null until the wizard sets them.
        /// </summary>
        public PackageOptions Options { get; set; }

        /// <summary>
        /// Hands the options to the error handling part; called after <see cref="Options"/> is set.
        /// </summary>
        public void Init()
        {
            errorHandling.SetOptions(Options);
        }

        /// <summary>
        /// Shows the values of <see cref="Options"/>.
        /// </summary>
        public void LoadOptions()
        {
            if (Options == null)
            {
                return;
            }
            chkAppName.Checked = Options.UsePackageAppName;
            edtAppName.Text = Options.PackageAppName;
            chkAuthor.Checked = Options.UseAuthor;
            edtAuthor.Text = Options.Author;
            chkCompany.Checked = Options.UseCompany;
            edtCompany.Text = Options.Company;
            chkLegal.Checked = Options.UseLegal;
            edtLegal.Text = Options.Legal;
            chkComments.Checked = Options.UseComments;
            edtComments.Text = Options.Comments;
            chkCompression.Checked = Options.NetCompression;
            chkLogging.Checked = Options.UseLogging;
            edtLoggingDirectory.Text = Options.LoggingDirectory;
            errorHandling.SetOptions(Options);
            errorHandling.LoadOptions(true);
            UpdateEnabled();
        }

        /// <summary>
        /// Writes the shown values back to <see cref="Options"/>.
        /// </summary>
        public void SaveOptions()
        {
            if (Options == null)
            {
                return;
            }
            Options.UsePackageAppName = chkAppName.Checked;
            Options.PackageAppName = edtAppName.Text.Trim();
            Options.UseAuthor = chkAuthor.Checked;
            Options.Author = edtAuthor.Text;
            Options.UseCompany = chkCompany.Checked;
            Options.Company = edtCompany.Text;
            Options.UseLegal = chkLegal.Checked;
            Options.Legal = edtLegal.Text;
            Options.UseComments = chkComments.Checked;
            Options.Comments = edtComments.Text;
            Options.NetCompression = chkCompression.Checked;
            Options.UseLogging = chkLogging.Checked;
            Options.LoggingDirectory = edtLoggingDirectory.Text.Trim();
            errorHandling.SetOptions(Options);
            errorHandling.SaveOptions();
        }

        /// <summary>
        /// Shows the defaults a new PackageOptions has; <see cref="Options"/> changes only on
        /// SaveOptions.
        /// </summary>
        public void SetDefault()
        {
            chkAppName.Checked = true;
            edtAppName.Text = FileFactory.PackageTemplate;
            foreach (CheckEdit check in new[] { chkAuthor, chkCompany, chkLegal, chkComments, chkCompression })
            {
                check.Checked = false;
            }
            foreach (TextEdit edit in new[] { edtAuthor, edtCompany, edtLegal, edtComments })
            {
                edit.Text = string.Empty;
            }
            chkLogging.Checked = true;
            edtLoggingDirectory.Text = Logger.LogFolder;
            errorHandling.SetDefault();
            UpdateEnabled();
        }

        /// <summary>
        /// False, after telling the user why, when a checked application name is empty or no file
        /// name, or logging is on without a folder; the wizard then stays on the page.
        /// </summary>
        public bool CheckOptions()
        {
            string name = edtAppName.Text.Trim();
            if (chkAppName.Checked && (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0))
            {
                MetroMessage.Warning(this, "Enter an application name that can be a file name.");
                edtAppName.Focus();
                return false;
            }
            if (chkLogging.Checked && edtLoggingDirectory.Text.Trim().Length == 0)
            {
                MetroMessage.Warning(this, "Enter the folder the package logs to, or turn logging off.");
                edtLoggingDirectory.Focus();
                return false;
            }
            return true;
        }

        private void AddRow(CheckEdit check, string caption, TextEdit edit, ref int y)
        {
            check.Properties.Caption = caption;
            check.Location = new Point(8, y);
            check.Size = new Size(150, 20);
            edit.Location = new Point(164, y);
            edit.Size = new Size(300, 20);
            edit.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(check);
            Controls.Add(edit);
            y += 28;
        }

        private void UpdateEnabled()
        {
            edtAppName.Enabled = chkAppName.Checked;
            edtAuthor.Enabled = chkAuthor.Checked;
            edtCompany.Enabled = chkCompany.Checked;
            edtLegal.Enabled = chkLegal.Checked;
            edtComments.Enabled = chkComments.Checked;
            edtLoggingDirectory.Enabled = chkLogging.Checked;
        }
    }
}
