/*
 * Shows a modal Yes/No prompt whose captions and message come from localized resources. Callers
 * construct it, call Initialize to replace the designer captions, then call Show, which blocks
 * until the prompt is dismissed and returns the stored result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data.Res;
using Core.Sys;

namespace PatcherUI
{
    public class MessageDialog : Form
    {
        public DialogResult DialogButtonPressed { get { return _dialogRes; } set { _dialogRes = value; } }
        private System.ComponentModel.IContainer components;
        private Label _displayMessage;
        private Button _yesBtn;
        private Button _noBtn;
        private Panel _messagePanel;
        /// <summary>
        /// Stays at DialogResult.None when the window is closed from the title bar, because only
        /// the two button handlers set it.
        /// </summary>
        private DialogResult _dialogRes;

        public MessageDialog()
        {
            InitializeComponent();
        }

        #region Initialize
        public void Initialize()
        {
            _yesBtn.Text = SysString.GetYesNoDisplay(true);
            _noBtn.Text = SysString.GetYesNoDisplay(false);
            _displayMessage.Text = RS.CLOSING_DOESNT_CANCEL;
        }

        #endregion Initialize

        #region Show
        /// <summary>
        /// Enter clicks Yes and Esc clicks No through AcceptButton and CancelButton, so closing the
        /// prompt from the keyboard still records a choice.
        /// </summary>
        public DialogResult Show(IWin32Window currWindow, string titleText)
        {
            this.Text = titleText;
            ShowDialog(currWindow);
            return DialogButtonPressed;
        }

        #endregion Show

        #region Yes Button
        private void _yesBtn_Click(object sender, EventArgs e)
        {
            DialogButtonPressed = DialogResult.Yes;
            this.Close();
        }

        #endregion Yes Button

        #region No Button
        private void _noBtn_Click(object sender, EventArgs e)
        {
            DialogButtonPressed = DialogResult.No;
            this.Close();
        }

        #endregion No Button

        #region Dispose Controls

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">if true, dispose of managed and unmanaged resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion Dispose Controls

        private void InitializeComponent()
        {
            this._yesBtn = new System.Windows.Forms.Button();
            this._noBtn = new System.Windows.Forms.Button();
            this._displayMessage = new System.Windows.Forms.Label();
            this._messagePanel = new System.Windows.Forms.Panel();
            this._messagePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _yesBtn
            // 
            this._yesBtn.Location = new System.Drawing.Point(344, 99);
            this._yesBtn.Name = "_yesBtn";
            this._yesBtn.Size = new System.Drawing.Size(75, 23);
            this._yesBtn.TabIndex = 1;
            this._yesBtn.Text = "Yes";
            this._yesBtn.UseVisualStyleBackColor = true;
            this._yesBtn.Click += new System.EventHandler(this._yesBtn_Click);
            // 
            // _noBtn
            // 
            this._noBtn.Location = new System.Drawing.Point(425, 99);
            this._noBtn.Name = "_noBtn";
            this._noBtn.Size = new System.Drawing.Size(75, 23);
            this._noBtn.TabIndex = 2;
            this._noBtn.Text = "No";
            this._noBtn.UseVisualStyleBackColor = true;
            this._noBtn.Click += new System.EventHandler(this._noBtn_Click);
            // 
            // _displayMessage
            // 
            this._displayMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._displayMessage.Location = new System.Drawing.Point(30, 9);
            this._displayMessage.Name = "_displayMessage";
            this._displayMessage.Size = new System.Drawing.Size(439, 68);
            this._displayMessage.TabIndex = 0;
            this._displayMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _messagePanel
            // 
            this._messagePanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._messagePanel.Controls.Add(this._displayMessage);
            this._messagePanel.Location = new System.Drawing.Point(0, 0);
            this._messagePanel.Name = "_messagePanel";
            this._messagePanel.Size = new System.Drawing.Size(509, 86);
            this._messagePanel.TabIndex = 0;
            // 
            // MessageDialog
            // 
            this.AcceptButton = this._yesBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._noBtn;
            this.ClientSize = new System.Drawing.Size(508, 134);
            this.Controls.Add(this._messagePanel);
            this.Controls.Add(this._noBtn);
            this.Controls.Add(this._yesBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._messagePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
