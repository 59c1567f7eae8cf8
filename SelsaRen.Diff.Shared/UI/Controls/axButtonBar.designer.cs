using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    [ExcludeFromCodeCoverage]
    public partial class axButtonBar
    {
        /// <summary>
        /// Container
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Layout panel holding the buttons
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpButtonBar;

        /// <summary>
        /// Method for releasing unmanaged and managed resources
        /// </summary>
        /// <param name="disposing">True if managed resources need to be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tlpButtonBar = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // tlpButtonBar
            // 
            this.tlpButtonBar.BackColor = System.Drawing.Color.Transparent;
            this.tlpButtonBar.ColumnCount = 1;
            this.tlpButtonBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtonBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtonBar.Location = new System.Drawing.Point(0, 0);
            this.tlpButtonBar.Margin = new System.Windows.Forms.Padding(0);
            this.tlpButtonBar.Name = "tlpButtonBar";
            this.tlpButtonBar.RowCount = 1;
            this.tlpButtonBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtonBar.Size = new System.Drawing.Size(193, 378);
            this.tlpButtonBar.TabIndex = 9;
            // 
            // axButtonBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tlpButtonBar);
            this.Name = "axButtonBar";
            this.Size = new System.Drawing.Size(193, 378);
            this.ResumeLayout(false);

        }


        #endregion

        #region Helper methods
        /// <summary>
        /// Adds a button to the bar
        /// </summary>
        /// <param name="button">
        /// Button to be added
        /// </param>
        private void AddButtonToPanel(MetroButton button)
        {
            tlpButtonBar.Controls.Add(button, 0, tlpButtonBar.RowCount - 1);
            tlpButtonBar.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            tlpButtonBar.RowCount++;
        }

        /// <summary>
        /// Adds a button to a group and to the bar.
        /// </summary>
        /// <param name="groupName">
        /// Name of a group to which to add a button
        /// </param>
        /// <param name="button">
        /// Button to add
        /// </param>
        private void AddGroupItem(string groupName, MetroButton button)
        {
            if (!m_filterMenuGroups.ContainsKey(groupName))
            {
                m_filterMenuGroups.Add(groupName, new List<MetroButton>());
            }
            m_filterMenuGroups[groupName].Add(button);
            this.AddButtonToPanel(button);
        }

        /// <summary>
        /// Creates group header button
        /// </summary>
        /// <param name="groupName">Name of a group</param>
        /// <returns>
        /// MetroButton object which represents a group header
        /// </returns>
        private MetroButton CreateGroupButton(string groupName)
        {
            MetroButton button = new MetroButton();

            button.AutoSize = false;

            Graphics g = this.CreateGraphics();
            if (g.DpiY > 100)
            {
                button.Height = 45;
            }
            else
            {
                button.Height = 33;
            }

            button.Dock = DockStyle.Fill;

            button.Click += new EventHandler(buttonExpandBar_Click);
            button.Text = groupName;
            button.Tag = groupName;

            return button;
        }
        #endregion
    }
}
