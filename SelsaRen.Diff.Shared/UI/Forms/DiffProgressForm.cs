using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.UI.Controls;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// The window of a long work: it runs the work of an <see cref="IProgressInfo"/> when it is shown,
    /// lists the work's steps with the running one marked, shows the item being done, and closes when
    /// the work ends (OK when it succeeded, Cancel when it failed or was cancelled).
    /// </summary>
    public class DiffProgressForm : Form, IDiffProgressUpdate
    {
        private readonly IProgressInfo m_progressInfo;
        private readonly ListBox m_steps = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.One };
        private readonly Label m_text = new Label { Dock = DockStyle.Bottom, Height = 36, AutoEllipsis = true };
        private readonly ProgressBar m_progress = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee };
        private int m_step = -1;

        /// <summary>
        /// Creates the window of a work; with <paramref name="canCancel"/> the user can cancel it.
        /// </summary>
        public DiffProgressForm(IProgressInfo progressInfo, bool canCancel)
        {
            m_progressInfo = progressInfo;
            m_progressInfo.ProgressUpdate = this;
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 260);
            Padding = new Padding(8);
            List<string> steps = m_progressInfo.InitializeSteps();
            if (steps != null)
            {
                m_steps.Items.AddRange(steps.ToArray());
            }
            Controls.Add(m_steps);
            Controls.Add(m_text);
            Controls.Add(m_progress);
            if (canCancel)
            {
                Button cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
                cancel.Click += (s, e) =>
                {
                    cancel.Enabled = false;
                    new Thread(m_progressInfo.CancelWork) { IsBackground = true }.Start();
                };
                Controls.Add(cancel);
            }
        }

        /// <summary>
        /// Starts the work on a worker thread once the window shows.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Thread worker = new Thread(() =>
            {
                bool succeeded = m_progressInfo.StartWork();
                Finish(succeeded ? DialogResult.OK : DialogResult.Cancel);
            });
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// Moves to the next step of the work; <paramref name="countItems"/> is how many items it has
        /// (0 when unknown).
        /// </summary>
        public void StartStep(int countItems)
        {
            Post(() =>
            {
                m_step++;
                if (m_step < m_steps.Items.Count)
                {
                    m_steps.SelectedIndex = m_step;
                }
                m_text.Text = string.Empty;
                if (countItems > 0)
                {
                    m_progress.Style = ProgressBarStyle.Continuous;
                    m_progress.Maximum = countItems;
                    m_progress.Value = 0;
                }
                else
                {
                    m_progress.Style = ProgressBarStyle.Marquee;
                }
            });
        }

        /// <summary>
        /// Shows the item being done and, when not negative, how many items are done.
        /// </summary>
        public void SetProgress(string text, int progress = -1)
        {
            Post(() =>
            {
                m_text.Text = text;
                if (progress >= 0 && m_progress.Style == ProgressBarStyle.Continuous)
                {
                    m_progress.Value = Math.Min(progress, m_progress.Maximum);
                }
            });
        }

        private void Finish(DialogResult result)
        {
            Post(() =>
            {
                DialogResult = result;
                Close();
            });
        }

        /// <summary>
        /// Runs an action on the window's thread without waiting for it (the work's thread must not
        /// wait on the window, which may be cancelling it).
        /// </summary>
        private void Post(Action action)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired || !IsHandleCreated)
            {
                if (IsHandleCreated)
                {
                    BeginInvoke(action);
                }
                return;
            }
            action();
        }
    }
}
