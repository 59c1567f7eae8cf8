using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.UI.Forms
{
    /// <summary>
    /// Extended version of standrd MessageBox for Metro UI
    /// </summary>
    internal sealed class MessageBoxEx : SelsaRen.Common.Metro.MetroForm
    {
        /// <summary>
        /// Warning icon.
        /// </summary>
        public static Icon WarningIcon = Icon.FromHandle(Resources.Warning_medium.GetHicon());
        
        /// <summary>
        /// width and height of text being drawn
        /// </summary>
        private SizeF sizeF;
        
        /// <summary>
        /// The icon size
        /// </summary>
        private Size iconSize = new Size(32, 32);
        
        /// <summary>
        /// The icon message
        /// </summary>
        private Icon iconMessage = WarningIcon;
        
        /// <summary>
        /// buttons to draw
        /// </summary>
        private readonly List<Button> buttons = new List<Button>();
        
        /// <summary>
        /// Message being displayed
        /// </summary>
        private string messageText = string.Empty;
        
        /// <summary>
        /// The minimum message size
        /// </summary>
        private readonly Size minMessageSize;
        
        /// <summary>
        /// The string format
        /// </summary>
        private readonly StringFormat stringFormat;
        
        /// <summary>
        /// The label
        /// </summary>
        private LinkLabel label;

        /// <summary>
        /// The show apply to all
        /// </summary>
        private bool showApplyToAll;

        private Container components;
        private Button btnOk;
        private CheckBox chkApplyToAll;
        private Panel pnlContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxEx"/> class.
        /// </summary>
        public MessageBoxEx()
        {
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Font = SystemFonts.MessageBoxFont;
            Padding = new Padding(8);
            ResumeLayout();

            stringFormat = new StringFormat(StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip)
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Near,
                Trimming = StringTrimming.Word
            };

            // Records the designed size as the floor that SetMessageText and ResizeForm grow from;
            // it must be taken after InitializeComponent has set the size.
            MinimumSize = Size;
            // The message area is what remains of the initial client area after a left margin, a
            // gap, a right margin (three Origin widths) and the icon width, and above the buttons
            // less a top and bottom margin. With Padding 8 (Origin 12) and a 400x140 client, the
            // width is 400 - 36 - 32 = 332. SetMessageText grows the form only by how much the
            // measured text exceeds this.
            minMessageSize = new Size(ClientSize.Width - 3 * Origin - iconSize.Width, btnOk.Top - 2 * Origin);

            chkApplyToAll.Visible = false;
        }

        /// <summary>
        /// Gets the origin.
        /// </summary>
        /// <value>The origin.</value>
        private int Origin => Padding.Left * 3 / 2;

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load" /> event. Element 'sender' provides information about context of this handler. Element 'e' provides args of
        /// parameter. Element 'base.OnLoad(e)' refers to already defined WinForm functionality.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Snapshots the size reached after SetMessageText so that ResizeForm, which resets to
            // MinimumSize, never shrinks the form back below the text.
            MinimumSize = Size;
            Text = ProductInfo.Instance.ProductName;
            base.OnLoad(e);
            if (DesignMode)
            {
                return;
            }

            int width = 0;
            foreach (Button button in buttons)
            {
                width += button.Width;
            }
            // One Padding.Left gap is counted per button, so three 72-pixel buttons with padding 8
            // need 240 pixels before the outer margins are added.
            width += buttons.Count * Padding.Left;
            if (ClientSize.Width < width + Padding.Left + Padding.Right)
            {
                Size s = Size;
                s.Width = width + Padding.Left + Padding.Right;
                ClientSize = s;
            }

            // Centres the row of buttons; each step below advances by the button width plus
            // Padding.Right, matching the gaps counted above.
            int x = (ClientSize.Width - width) / 2;
            int y = btnOk.Location.Y;
            foreach (Button button in buttons)
            {
                button.Location = new Point(x, y);
                x += button.Width + Padding.Right;
            }

            // Runs after the buttons are placed so that the apply-to-all row height is added to
            // the final minimum size.
            ResizeForm();
        }

        /// <summary>
        /// Gets the message location.
        /// </summary>
        /// <returns>location.</returns>
        private Point GetMessageLocation()
        {
            Point messageLocation = new Point(2 * Origin, Origin);

            if (iconMessage != null)
            {
                // Icons larger than 40 pixels are drawn into a 40x40 box, so the text offset is
                // capped at 40 to match pnlContainer_Paint.
                if (iconMessage.Width > 40 || iconMessage.Height > 40)
                {
                    messageLocation.X += 40;
                }
                else
                {
                    messageLocation.X += iconMessage.Width;
                }
            }
            return messageLocation;
        }

        /// <summary>
        /// Sets the message text.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>message text</returns>
        public Size SetMessageText(string message)
        {
            messageText = message;

            Size result = MeasureString(messageText);
            // Growth is added to MinimumSize, not to the current Size, so calling this more than
            // once does not grow the form cumulatively; a negative difference leaves the size
            // alone.
            int dx = result.Width - minMessageSize.Width;
            int dy = result.Height - minMessageSize.Height;
            if (dx > 0)
            {
                Width = MinimumSize.Width + dx;
                // Shifts the first button by half the growth to keep it near the centre; OnLoad
                // later repositions every button anyway.
                btnOk.Left += dx / 2;
            }
            if (dy > 0)
            {
                Height = MinimumSize.Height + dy;
            }
            return result;
        }

        /// <summary>
        /// Sets the link label.
        /// </summary>
        /// <param name="l">The l.</param>
        public void SetLinkLabel(LinkLabel l)
        {
            label = l;

            pnlContainer.Controls.Add(l);
            l.LinkClicked += linkClicked;

            Point p = GetMessageLocation();
            l.Location = p;
            // The link text is measured like a plain message so the form grows to fit it; the
            // measured size then bounds the label so it wraps within the same area.
            Size msgSize = SetMessageText(l.Text);

            l.MaximumSize = msgSize;
            l.Size = l.PreferredSize;
        }

        /// <summary>
        /// Handles the <see cref="E:LinkClicked" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        private static void linkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string linkData = e.Link.LinkData as string;
            if (string.IsNullOrEmpty(linkData))
            {
                return;
            }

            try
            {
                // The link data is passed to the shell, so it opens with whatever program is
                // registered for it; any failure is reported as a warning instead of escaping the
                // click handler.
                Process.Start(linkData);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Warning(GuiStrings.CantOpenLink + Environment.NewLine + ex, MessageBoxButtons.OK);
            }

        }

        /// <summary>
        /// Measure text
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>Size of test in graphsic</returns>
        private Size MeasureString(string text)
        {
            Size result = new Size(0, 0);
            Graphics g = Graphics.FromHwnd(Handle);
            // A hidden form has no meaningful bounds, so an empty rectangle is passed and
            // Screen.GetWorkingArea falls back to the screen at that point.
            Rectangle bounds = TopLevelControl.Visible ? TopLevelControl.Bounds : new Rectangle(0, 0, 0, 0);
            // Text wraps at half the working-area width but never below 400 pixels; on a
            // 1920-pixel-wide work area the wrap width is 960.
            int preferedWidth = Screen.GetWorkingArea(bounds).Width / 2;
            if (preferedWidth < 400) preferedWidth = 400;

            //draw text at maximum width of half of screen, but minimum 400
            sizeF = g.MeasureString(text, Font, preferedWidth, stringFormat);

            // Truncating and adding one rounds up, so 211.3 becomes 212 and the last glyph is not
            // clipped.
            result.Width = (int)sizeF.Width + 1;
            result.Height = (int)sizeF.Height + 1;

            return result;
        }

        /// <summary>
        /// Sets the message icon.
        /// </summary>
        public Icon MessageIcon
        {
            set
            {
                iconMessage = value;  

                if (iconMessage == null)
                {
                    // With no icon the size is empty, and the message is placed flush with the
                    // left text margin.
                    iconSize = Size.Empty;
                    return;
                }

                iconSize = iconMessage.Size;
            }
        }

        /// <summary>
        /// Initializes display icon by icon parameter.
        /// </summary>
        /// <param name="iconType">Type of the icon.</param>
        public void SetMessageIcon(MessageBoxIcon iconType)
        {
            switch (iconType)
            {
                case MessageBoxIcon.Asterisk:
                    MessageIcon = SystemIcons.Information;
                    break;
                case MessageBoxIcon.Stop:
                    MessageIcon = SystemIcons.Error;
                    break;
                case MessageBoxIcon.Question:
                    MessageIcon = SystemIcons.Question;
                    break;
                case MessageBoxIcon.Warning:
                    MessageIcon = WarningIcon;
                    break;
                // Any other icon value, including None, Hand, Error, Exclamation and Information
                // aliases not listed, ends up with no icon at all.
                default:
                    MessageIcon = null;
                    break;
            }
        }

        /// <summary>
        /// Adds the button.
        /// </summary>
        public void AddButton(string buttonText, DialogResult dr)
        {
            Button button;
            // The first button reuses the designer's btnOk, which is the form's AcceptButton, so
            // Enter always triggers the first button added.
            if (buttons.Count == 0)
            {
                button = btnOk;
            }
            else
            {
                button = new Button
                {
                    Anchor = btnOk.Anchor,
                    FlatStyle = btnOk.FlatStyle,
                    Size = btnOk.Size,
                    AutoSizeMode = AutoSizeMode.GrowOnly,
                    AutoSize = true,
                    TabIndex = (buttons[buttons.Count - 1].TabIndex)
                };
                usrBottomBar.Controls.Add(button);
            }
            button.Text = buttonText;
            button.Visible = true;
            button.DialogResult = dr;
            button.Click += btn_Click;
            button.Padding = new Padding(Padding.Left, 0, Padding.Right, 0);
            buttons.Add(button);
        }

        /// <summary>
        /// Adds the button.
        /// </summary>
        public void AddButtons(MessageBoxButtons btns)
        {
            switch (btns)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    AddButton("Abort", DialogResult.Abort);
                    AddButton("Retry", DialogResult.Retry);
                    AddButton("Ignore", DialogResult.Ignore);
                    break;
                case MessageBoxButtons.OK:
                    AddButton("OK", DialogResult.OK);
                    break;
                case MessageBoxButtons.OKCancel:
                    AddButton("OK", DialogResult.OK);
                    AddButton("Cancel", DialogResult.Cancel);
                    break;
                case MessageBoxButtons.RetryCancel:
                    AddButton("Retry", DialogResult.Retry);
                    AddButton("Cancel", DialogResult.Cancel);
                    break;
                case MessageBoxButtons.YesNo:
                    AddButton("Yes", DialogResult.Yes);
                    AddButton("No", DialogResult.No);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddButton("Yes", DialogResult.Yes);
                    AddButton("No", DialogResult.No);
                    AddButton("Cancel", DialogResult.Cancel);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the Click event of the btn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btn_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            // Setting DialogResult on a modal form would close it anyway; Close also ends the form
            // when it is shown modelessly.
            DialogResult = b.DialogResult;
            Close();
        }

        /// <summary>
        /// Sets the apply to all text.
        /// </summary>
        /// <value>The apply to all text.</value>
        public string ApplyToAllText
        {
            set
            {
                chkApplyToAll.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show apply to all].
        /// </summary>
        /// <value><c>true</c> if [show apply to all]; otherwise, <c>false</c>.</value>
        public bool ShowApplyToAll
        {
            get { return showApplyToAll; }
            set
            {
                // ResizeForm runs only on a real change, but the checkbox visibility is reapplied
                // every time.
                if (showApplyToAll != value)
                {
                    showApplyToAll = value;
                    ResizeForm();
                }
                chkApplyToAll.Visible = showApplyToAll;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [apply to all].
        /// </summary>
        /// <value><c>true</c> if [apply to all]; otherwise, <c>false</c>.</value>
        public bool ApplyToAll
        {
            get { return chkApplyToAll.Checked; }
            set { chkApplyToAll.Checked = value; }
        }

        /// <summary>
        /// Resizes the form.
        /// </summary>
        private void ResizeForm()
        {
            AnchorStyles anchor = btnOk.Anchor;
            try
            {
                SuspendLayout();
                // Anchors are cleared while resizing so bottom-anchored buttons are not pushed by
                // the size change, then restored in finally even if the resize throws.
                foreach (Button button in buttons)
                {
                    button.Anchor = AnchorStyles.None;
                }
                if (showApplyToAll)
                {
                    // Adds exactly one checkbox height below the minimum size, keeping the current
                    // width.
                    Size = new Size(ClientSize.Width, MinimumSize.Height + chkApplyToAll.Height);
                }
                else
                {
                    Size = MinimumSize;
                }
            }
            finally
            {
                foreach (Button button in buttons)
                {
                    button.Anchor = anchor;
                }
                ResumeLayout(false);
                PerformLayout();
            }
        }

        /// <summary>
        /// Handles the Paint event of the pnlContainer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
        private void pnlContainer_Paint(object sender, PaintEventArgs e)
        {
            PointF p = new PointF(Origin*2, Origin);

            if (iconMessage != null)
            {
                if (iconMessage.Width > 40 || iconMessage.Height > 40)
                {
                    Rectangle r = new Rectangle(Origin, Origin, 40, 40);
                    e.Graphics.DrawIcon(iconMessage, r);
                    p.X += 40;
                }
                else
                {
                    e.Graphics.DrawIcon(iconMessage, Origin, Origin);
                    p.X += iconMessage.Width;
                }
            }
            // With a link label present, the label draws the text itself; drawing it here too
            // would show it twice.
            if (label != null)
                return;

            Brush b = new SolidBrush(SystemColors.ControlText);
            RectangleF r2 = new RectangleF(p, sizeF);
            e.Graphics.DrawString(messageText, Font, b, r2, stringFormat);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.chkApplyToAll = new System.Windows.Forms.CheckBox();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.usrBottomBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.btnOk);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 92);
            this.usrBottomBar.Size = new System.Drawing.Size(398, 47);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnOk.Location = new System.Drawing.Point(150, 12);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 27);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Visible = false;
            // 
            // chkApplyToAll
            // 
            this.chkApplyToAll.AutoSize = true;
            this.chkApplyToAll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.chkApplyToAll.Location = new System.Drawing.Point(1, 75);
            this.chkApplyToAll.Name = "chkApplyToAll";
            this.chkApplyToAll.Size = new System.Drawing.Size(398, 17);
            this.chkApplyToAll.TabIndex = 100;
            this.chkApplyToAll.Text = "Apply choice to all";
            this.chkApplyToAll.UseVisualStyleBackColor = true;
            // 
            // pnlContainer
            // 
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(1, 48);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(398, 27);
            this.pnlContainer.TabIndex = 3;
            this.pnlContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlContainer_Paint);
            // 
            // MessageBoxEx
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(400, 140);
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.chkApplyToAll);
            this.MinimumSize = new System.Drawing.Size(400, 140);
            this.Name = "MessageBoxEx";
            this.Text = "MessageBoxEx";
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.chkApplyToAll, 0);
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
