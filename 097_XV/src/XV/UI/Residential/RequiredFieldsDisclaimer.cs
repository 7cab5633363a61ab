/*
 * Shows a fixed required-field legend above a read-only, borderless rich text note, and styles
 * that note so one word stands out. The constructor builds the child controls, runs language
 * replacement over them, then calls AdjustFonts. AdjustFonts centers the note and, if it contains
 * the XVRS.ALL text, makes the first match bold and the text around it italic.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixrerio.Data.XVRes;

namespace XV.UI.Residential {
    public class RequiredFieldsDisclaimer : UserControl {
        private Label _lblRequiredFields;
        private RichTextBox _richTextBox1;
        private Container components = null;

        public RequiredFieldsDisclaimer() {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();

            // Runs after InitializeComponent so the child controls exist, and before AdjustFonts
            // so the word search sees the replaced text.
            Core.UI.LanguageReplacer.Replace(this);
            this.AdjustFonts();
        }

        public void AdjustFonts() {
            _richTextBox1.SelectAll();
            _richTextBox1.SelectionAlignment = HorizontalAlignment.Center;
            string allString = XVRS.ALL;
            // Only the first match is styled; if there is none, the note stays centered with its
            // existing font. Example: with the match at index 7 and length 3, characters 0 to 6
            // become italic, 7 to 9 bold, and everything from 10 on italic.
            int allIndex = _richTextBox1.Text.IndexOf(allString, 0, _richTextBox1.Text.Length);
            if (allIndex >= 0) {
                // make the italics
                Font normalItalics = new Font("Tahoma", 8.25f, FontStyle.Italic, 
                    GraphicsUnit.Point, 0, false);
                _richTextBox1.Select(0, allIndex);
                _richTextBox1.SelectionFont = normalItalics;

                Font boldFont = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 
                    0, false);
                _richTextBox1.Select(allIndex, allString.Length);
                _richTextBox1.SelectionFont = boldFont;

                Font normalItalics2 = new Font("Tahoma", 8.25f, FontStyle.Italic, 
                    GraphicsUnit.Point, 0, false);
                _richTextBox1.Select(allIndex + allString.Length, 
                    _richTextBox1.Text.Length);
                _richTextBox1.SelectionFont = normalItalics2;
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose (disposing);
        }

        private void InitializeComponent() {
            this._lblRequiredFields = new System.Windows.Forms.Label();
            this._richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // _lblRequiredFields
            // 
            this._lblRequiredFields.Name = "_lblRequiredFields";
            this._lblRequiredFields.Size = new System.Drawing.Size(799, 16);
            this._lblRequiredFields.TabIndex = 0;
            this._lblRequiredFields.Text = "* = Required field";
            this._lblRequiredFields.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _richTextBox1
            // 
            this._richTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._richTextBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._richTextBox1.Location = new System.Drawing.Point(0, 16);
            this._richTextBox1.Name = "_richTextBox1";
            this._richTextBox1.ReadOnly = true;
            this._richTextBox1.Size = new System.Drawing.Size(799, 16);
            this._richTextBox1.TabIndex = 3;
            this._richTextBox1.Text = "Note: to ensure the greatest accuracy, Fendanex recommends that all questions be reviewed and properly answered";
            // 
            // RequiredFieldsDisclaimer
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this._richTextBox1,
                                                                          this._lblRequiredFields});
            this.Name = "RequiredFieldsDisclaimer";
            this.Size = new System.Drawing.Size(799, 32);
            this.ResumeLayout(false);

            this._lblRequiredFields.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblRequiredFields.BackColor = System.Drawing.Color.Empty;

        }
    }
}
