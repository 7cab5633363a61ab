/*
 * Asks for a new key code through a masked text box of five groups of four characters, with OK
 * enabled only once the mask is complete. The caller reads NewKeyCode after the dialog closes, and
 * OK and Cancel set the dialog result through their DialogResult properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarroNia
{
    public class KeyCode : SupportForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        public KeyCode()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private Button _okBtn;
        private Button _cancelBtn;
        private Label _descLbl;
        private MaskedTextBox _keyCodeTxt;

        /// <summary>
        /// Text excludes prompts and literals, and the "&gt;" in the mask uppercases input, so a
        /// completed entry returns 20 uppercase characters without the dashes.
        /// </summary>
        public string NewKeyCode { get { return _keyCodeTxt.Text; } }

        void _keyCodeTxt_TextChanged(object sender, EventArgs e)
        {
            // MaskCompleted is true only when every required position is filled; inner
            // unfilled positions would still count toward the length of Text.
            _okBtn.Enabled = _keyCodeTxt.MaskCompleted;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this._okBtn = new System.Windows.Forms.Button();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._descLbl = new System.Windows.Forms.Label();
            this._keyCodeTxt = new System.Windows.Forms.MaskedTextBox();
            this.SuspendLayout();
            // 
            // _okBtn
            // 
            this._okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okBtn.Enabled = false;
            this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._okBtn.Location = new System.Drawing.Point(122, 84);
            this._okBtn.Name = "_okBtn";
            this._okBtn.Size = new System.Drawing.Size(75, 23);
            this._okBtn.TabIndex = 2;
            this._okBtn.Text = "OK";
            this._okBtn.UseVisualStyleBackColor = true;
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelBtn.Location = new System.Drawing.Point(203, 84);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(75, 23);
            this._cancelBtn.TabIndex = 3;
            this._cancelBtn.Text = "Cancel";
            this._cancelBtn.UseVisualStyleBackColor = true;
            // 
            // _descLbl
            // 
            this._descLbl.Location = new System.Drawing.Point(13, 13);
            this._descLbl.Name = "_descLbl";
            this._descLbl.Size = new System.Drawing.Size(265, 36);
            this._descLbl.TabIndex = 0;
            this._descLbl.Text = "Enter the new 20 character key code.  Key codes contain numbers and the " +
                "letters A through F.";
            // 
            // _keyCodeTxt
            // 
            this._keyCodeTxt.AllowPromptAsInput = false;
            this._keyCodeTxt.AsciiOnly = true;
            this._keyCodeTxt.BeepOnError = true;
            this._keyCodeTxt.Location = new System.Drawing.Point(16, 52);
            this._keyCodeTxt.Mask = ">AAAA-AAAA-AAAA-AAAA-AAAA";
            this._keyCodeTxt.Name = "_keyCodeTxt";
            this._keyCodeTxt.ResetOnPrompt = false;
            this._keyCodeTxt.ResetOnSpace = false;
            this._keyCodeTxt.Size = new System.Drawing.Size(262, 20);
            this._keyCodeTxt.TabIndex = 1;
            this._keyCodeTxt.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this._keyCodeTxt.TextChanged += new System.EventHandler(this._keyCodeTxt_TextChanged);
            // 
            // KeyCode
            // 
            this.AcceptButton = this._okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelBtn;
            this.ClientSize = new System.Drawing.Size(290, 119);
            this.Controls.Add(this._keyCodeTxt);
            this.Controls.Add(this._descLbl);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this._okBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "KeyCode";
            this.Text = "New Key Code";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
