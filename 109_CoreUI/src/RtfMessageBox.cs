/*
 * A dialog that shows a message as RTF, with an optional icon and either a single OK button or a
 * Yes/No question. It falls back to plain text when the string is not valid RTF. A caller
 * constructs it, calls one Initialize overload to fill and lay it out, then shows it. AdjustSize
 * grows the form from its fixed starting layout to fit the text, up to 1024 by 768 pixels.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Core.Data.Res;
using Core.UI.Properties;

namespace Core.UI
{
    public class RtfMessageBox : FormBase
    {
        private Button _buttonNo;
        private Button _buttonYes;
        private RichTextBox _richTextBox;
        private Label _labelQuestion;
        private PictureBox _pictureBox;

        public RtfMessageBox()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the controls it receives already exist.
            LanguageReplacer.Replace(this);
        }

        public void Initialize(string title, string message, MessageBoxIcon icon)
        {
            Initialize(title, message, string.Empty, MessageBoxDefaultButton.Button1, icon);
        }

        /// <summary>
        /// Plain mode shows no buttons, question or icon, so the title-bar close box is the only
        /// way to dismiss the form.
        /// </summary>
        public void Initialize(string title, string message)
        {
            ControlBox = true;
            MinimizeBox = false;
            MaximizeBox = false;

            _buttonNo.Hide();
            _buttonYes.Hide();
            _labelQuestion.Hide();
            _pictureBox.Hide();

            Text = title;
            try
            {
                // Invalid RTF makes the setter throw, and the raw string is then shown as plain
                // text.
                _richTextBox.Rtf = message;
            }
            catch
            {
                _richTextBox.Text = message;
            }

            // The text box takes over the icon and button space. With the starting layout, its
            // left edge moves from 50 to 12 and it widens by 38, and its bottom extends from 53 to
            // the Yes button's bottom of 108.
            var deltaLeft = _richTextBox.Left - _pictureBox.Left;
            _richTextBox.Left -= deltaLeft;
            _richTextBox.Width += deltaLeft;
            var deltaBottom = _buttonYes.Bottom - _richTextBox.Bottom;
            _richTextBox.Height += deltaBottom;

            AdjustSize();
        }

        public void Initialize(string title, string message, string question, MessageBoxDefaultButton defaultButton, MessageBoxIcon icon)
        {
            Text = title;
            try
            {
                _richTextBox.Rtf = message;
            }
            catch
            {
                _richTextBox.Text = message;
            }

            _labelQuestion.Text = question ?? string.Empty;

            AdjustSize();

            // An empty question hides the label and the Yes button and relabels No as OK.
            // Otherwise Button2 makes No the default, any other value makes Yes the default, and
            // No also answers Escape.
            switch (_labelQuestion.Text.Length)
            {
                case 0:
                    _labelQuestion.Hide();
                    _buttonYes.Hide();
                    _buttonNo.Text = RS.CMD_UI_OK;
                    AcceptButton = _buttonNo;
                    break;

                default:
                    _buttonYes.Text = RS.CMD_UI_YES;
                    _buttonNo.Text = RS.CMD_UI_NO;
                    AcceptButton = defaultButton == MessageBoxDefaultButton.Button2 ? _buttonNo : _buttonYes;
                    CancelButton = _buttonNo;
                    break;
            }

            // Error and Stop share Hand's value and Exclamation shares Warning's, while Question
            // and None keep the info image set at construction.
            switch (icon)
            {
                // Yes the MessageBoxIcon.Information enum has the same values as MessageBoxIcon.Asterisk?!
                case MessageBoxIcon.Asterisk:
                    _pictureBox.Image = Resources.info;
                    break;

                case MessageBoxIcon.Hand:
                    _pictureBox.Image = Resources.error;
                    break;

                case MessageBoxIcon.Warning:
                    _pictureBox.Image = Resources.warning;
                    break;
            }
        }

        private void AdjustSize()
        {
            // The preferred size is measured within a square as wide as the wider of the question
            // label and the text box, and the form only grows, never shrinks.
            var dim = Math.Max(_labelQuestion.Width, _richTextBox.Width);
            var mySize = _richTextBox.GetPreferredSize(new Size(dim, dim));

            var okVScroll = false;
            var deltaH = mySize.Height - _richTextBox.Height;
            if (deltaH > 0)
            {
                // Example: a form 700 pixels high whose text needs 100 more, plus 6 for default
                // margins, would reach 806. It is capped at 768, and the width later gains room
                // for a vertical scroll bar.
                var theH = Height + deltaH + _richTextBox.Margin.Vertical;
                if (theH > 768)
                {
                    okVScroll = true;
                    theH = 768;
                }
                Height = Math.Min(theH, 768);
            }

            var deltaW = mySize.Width - _richTextBox.Width;
            if (deltaW > 0)
            {
                var theW = Width + deltaW + _richTextBox.Margin.Horizontal + (okVScroll ? SystemInformation.VerticalScrollBarWidth : 0);
                Width = Math.Min(theW, 1024);
            }
        }

        public void AdjustTextBoxBorderStyle(BorderStyle borderStyle)
        {
            _richTextBox.BorderStyle = borderStyle;
        }

        private void _buttonYes_Click(object sender, EventArgs e)
        {
            DialogResult = _buttonNo.Text == RS.CMD_UI_OK ? DialogResult.OK : DialogResult.Yes;
            Close();
        }

        private void _buttonNo_Click(object sender, EventArgs e)
        {
            // This runs after the button's designer-set Cancel result is applied, and it replaces
            // that result with OK or No.
            DialogResult = _buttonNo.Text == RS.CMD_UI_OK ? DialogResult.OK : DialogResult.No;
            Close();
        }

        private void _richTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // The link text is passed unchanged to Process.Start.
            Process.Start(e.LinkText);
        }

        /// <summary>
        /// Builds the controls at fixed positions and sizes, which are the starting values that
        /// Initialize and AdjustSize measure from.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(RtfMessageBox));
            _buttonNo = new Button();
            _buttonYes = new Button();
            _richTextBox = new RichTextBox();
            _labelQuestion = new Label();
            _pictureBox = new PictureBox();
            ((ISupportInitialize)_pictureBox).BeginInit();
            SuspendLayout();

            // _buttonNo
            _buttonNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _buttonNo.DialogResult = DialogResult.Cancel;
            _buttonNo.FlatStyle = FlatStyle.System;
            _buttonNo.Location = new Point(232, 85);
            _buttonNo.Name = "_buttonNo";
            _buttonNo.Size = new Size(75, 23);
            _buttonNo.TabIndex = 0;
            _buttonNo.Text = "&No";
            _buttonNo.UseVisualStyleBackColor = true;
            _buttonNo.Click += _buttonNo_Click;

            // _buttonYes
            _buttonYes.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _buttonYes.FlatStyle = FlatStyle.System;
            _buttonYes.Location = new Point(151, 85);
            _buttonYes.Name = "_buttonYes";
            _buttonYes.Size = new Size(75, 23);
            _buttonYes.TabIndex = 1;
            _buttonYes.Text = "&Yes";
            _buttonYes.UseVisualStyleBackColor = true;
            _buttonYes.Click += _buttonYes_Click;

            // _richTextBox
            _richTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _richTextBox.BackColor = SystemColors.Control;
            _richTextBox.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            _richTextBox.Location = new Point(50, 12);
            _richTextBox.Name = "_richTextBox";
            _richTextBox.ReadOnly = true;
            _richTextBox.Size = new Size(257, 41);
            _richTextBox.TabIndex = 0;
            _richTextBox.Text = "Message";
            _richTextBox.LinkClicked += _richTextBox_LinkClicked;

            // _labelQuestion
            _labelQuestion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _labelQuestion.AutoSize = true;
            _labelQuestion.FlatStyle = FlatStyle.System;
            _labelQuestion.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            _labelQuestion.Location = new Point(50, 56);
            _labelQuestion.Name = "_labelQuestion";
            _labelQuestion.Size = new Size(61, 16);
            _labelQuestion.TabIndex = 2;
            _labelQuestion.Text = "Question";

            // _pictureBox
            _pictureBox.Image = Resources.info;
            _pictureBox.InitialImage = null;
            _pictureBox.Location = new Point(12, 12);
            _pictureBox.Name = "_pictureBox";
            _pictureBox.Size = new Size(32, 32);
            _pictureBox.TabIndex = 3;
            _pictureBox.TabStop = false;

            // RtfMessageBox
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(319, 120);
            ControlBox = false;
            Controls.Add(_pictureBox);
            Controls.Add(_labelQuestion);
            Controls.Add(_richTextBox);
            Controls.Add(_buttonYes);
            Controls.Add(_buttonNo);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(188, 124);
            Name = "RtfMessageBox";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Message";
            ((ISupportInitialize)_pictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
