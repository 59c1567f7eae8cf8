/*
 * Shows a small information icon whose hover super tooltip holds a title and a description. Clicks
 * on the inner picture are re-raised as this control's own Click, so owners subscribe on the
 * control itself. The title and text can be changed one at a time through properties, or together
 * through CreateSuperTip, and each path rebuilds the tooltip.
 */
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.DiffCommon;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls
{
	public class axInfoTip : UserControl
	{
		private string m_tooltipText;
		private string m_tooltipTitle;
		private IContainer components;
		private PictureEdit pbInfoTip;
		private ToolTipController superTip;

		public axInfoTip()
		{
			InitializeComponent();
			pbInfoTip.Image = Icons.Information.Small();
			// An empty context menu replaces the picture editor's default one.
			pbInfoTip.Properties.ContextMenuStrip = new ContextMenuStrip();
		}

		public string TooltipText
		{
			get => m_tooltipText;
            set
            {
                // Assigning an unchanged value skips the tooltip rebuild.
                if (m_tooltipText == value)
                {
                    return;
                }

                m_tooltipText = value;
                SetTooltipInner(TooltipTitle, value, true);
            }
		}

		public string TooltipTitle
		{
			get => m_tooltipTitle;
            set
            {
                if (m_tooltipTitle == value)
                {
                    return;
                }

                m_tooltipTitle = value;
                SetTooltipInner(value, TooltipText, true);
            }
		}

		public void CreateSuperTip(string title, string description)
		{
			SetTooltipInner(title, description, false);
		}

		private void pbInfoTip_Click(object sender, EventArgs e)
		{
			// Forwarding the click lets handlers attached to this control receive clicks on the
			// picture.
			OnClick(e);
		}

		private void SetTooltipInner(string title, string description, bool isFromProperty)
		{
			// A null, empty or whitespace title produces a tooltip without a caption.
			SuperToolTip superTooltip = string.IsNullOrWhiteSpace(title) ?
				Utils.CreateSuperTooltip(description) :
				Utils.CreateSuperTipWithCaption(title, description);

			superTip.SetSuperTip(pbInfoTip, superTooltip);

			// The property setters have already stored their fields, so only CreateSuperTip needs
			// to record both values here.
			if (!isFromProperty)
			{
				m_tooltipTitle = title;
				m_tooltipText = description;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new Container();
			this.pbInfoTip = new PictureEdit();
			this.superTip = new ToolTipController(this.components);
			((ISupportInitialize)(this.pbInfoTip.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pbInfoTip
			// 
			this.pbInfoTip.Cursor = Cursors.Default;
			this.pbInfoTip.Dock = DockStyle.Fill;
			this.pbInfoTip.Location = new System.Drawing.Point(0, 0);
			this.pbInfoTip.Name = "pbInfoTip";
			this.pbInfoTip.Properties.AllowFocused = false;
			this.pbInfoTip.Properties.Appearance.BackColor = Color.Transparent;
			this.pbInfoTip.Properties.Appearance.Options.UseBackColor = true;
			this.pbInfoTip.Properties.BorderStyle = BorderStyles.NoBorder;
			this.pbInfoTip.Properties.NullText = " ";
			this.pbInfoTip.Size = new System.Drawing.Size(16, 16);
			this.pbInfoTip.TabStop = false;
			this.pbInfoTip.Click += new EventHandler(this.pbInfoTip_Click);
			// 
			// axInfoTip
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pbInfoTip);
			this.Name = "axInfoTip";
			this.TabStop = false;
			this.Size = new System.Drawing.Size(16, 16);
			((ISupportInitialize)(this.pbInfoTip.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Component Designer generated code
	}
}
