/*
 * A dialog for adding or editing a note template, made of an upper-cased code field of at most 20
 * characters and a rich-text note editor. OK is enabled only while both the code and the note's
 * RTF are non-empty, and the two text-changed handlers recheck this on each edit. Initialize must
 * run before the note editor is used, since it sets up the editor and hooks its change event.
 * AddOrUpdateNote stores the entered values as instance data keyed by the code; the form itself
 * never calls it.
 */
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Core.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Core.UI.Extended {
    public class AddEditNoteTemplate : CoreForm {
        private System.ComponentModel.IContainer components;
        private Label _lblCode;
        private TextBox _tbCode;
        private Label _lblNote;
        private RtfEditorCtrl _rtfEditorNote;
        private ThemableButton _btnOK;
        private ThemableButton _btnCancel;

        public AddEditNoteTemplate() {
            InitializeComponent();
            ReplaceLanguage();
        }
        //#################################################################################
        public override void Initialize(ICoreState xm8State) {
            base.Initialize(xm8State);
            // Two flag entries, the default value and SPELL_CHECKER, are handed to the editor's
            // Initialize.
            var flags = new[] {
                default(EditFlags),
                EditFlags.SPELL_CHECKER
            };
            // The editor's own save buttons are hidden, so the dialog's OK and Cancel are the only
            // ways to finish.
            _rtfEditorNote.SaveButtonVisible = false;
            _rtfEditorNote.SaveExitButtonVisible = false;
            _rtfEditorNote.Initialize(xm8State, flags);
            // Until this hook is attached, edits to the note do not update OK; only code edits do.
            _rtfEditorNote.RtfEditor.TextChanged += RtfEditor_TextChanged;
        }
        //#################################################################################
        public string Code {
            get { return _tbCode.Text; }
            set { _tbCode.Text = value; }
        }
        //#################################################################################
        public string NoteRtf {
            get { return _rtfEditorNote.RtfContent; }
            set { _rtfEditorNote.RtfContent = value; }
        }
        //#################################################################################
        public string NoteText {
            get { return _rtfEditorNote.RtfEditor.Text; }
        }

        //#################################################################################
        private void RtfEditor_TextChanged(object sender, EventArgs e) {
            // Must keep the same rule as the code-field handler, or OK could be enabled by one
            // field and disabled by the other.
            _btnOK.Enabled = _tbCode.Text.Length > 0 && _rtfEditorNote.RtfContent.Length > 0;
        }
        //#################################################################################
        private void _tbCode_TextChanged(object sender, EventArgs e) {
            _btnOK.Enabled = _tbCode.Text.Length > 0 && _rtfEditorNote.RtfContent.Length > 0;
        }

        //#################################################################################
        static string FormatForGrid(string text) => text?.Replace("\n", "  ");
        //#################################################################################
        public void AddOrUpdateNote() {
            // Text holds the plain note with each newline turned into two spaces, so "a\nb"
            // becomes "a  b"; a null note stays null.
            var noteTemplateDoc = new NoteTemplateDoc {
                Code = this.Code,
                NoteRtf = this.NoteRtf,
                Text = FormatForGrid(NoteText),
            };
            // The code is passed as the record key; a false return shows a serious error and
            // nothing is retried.
            if(!CoreState.CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.NoteTemplate, noteTemplateDoc.Code, null, noteTemplateDoc)) {
                MessageBox.SeriousError(this, RS.SAVE_NOTE_TEMPLATES_FAILED, null);
            }
        }
        //#################################################################################
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //#################################################################################
        private void InitializeComponent() {
            _lblCode = new Label();
            _tbCode = new TextBox();
            _lblNote = new Label();
            _rtfEditorNote = new RtfEditorCtrl();
            _btnOK = new ThemableButton();
            _btnCancel = new ThemableButton();
            SuspendLayout();
            //
            // _lblCode
            //
            _lblCode.AutoSize = true;
            _lblCode.FlatStyle = FlatStyle.System;
            _lblCode.Location = new Point(12, 9);
            _lblCode.Name = "_lblCode";
            _lblCode.Size = new Size(32, 13);
            _lblCode.TabIndex = 0;
            _lblCode.Text = "Code";
            //
            // _tbCode
            //
            _tbCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _tbCode.CharacterCasing = CharacterCasing.Upper;
            _tbCode.Location = new Point(61, 6);
            _tbCode.MaxLength = 20;
            _tbCode.Name = "_tbCode";
            _tbCode.Size = new Size(419, 20);
            _tbCode.TabIndex = 1;
            _tbCode.TextChanged += _tbCode_TextChanged;
            //
            // _lblNote
            //
            _lblNote.AutoSize = true;
            _lblNote.FlatStyle = FlatStyle.System;
            _lblNote.Location = new Point(12, 38);
            _lblNote.Name = "_lblNote";
            _lblNote.Size = new Size(30, 13);
            _lblNote.TabIndex = 2;
            _lblNote.Text = "Note";
            //
            // _rtfEditorNote
            //
            _rtfEditorNote.AcceptsTab = true;
            _rtfEditorNote.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _rtfEditorNote.EditorCtrlFlags = new EditFlags[0];
            _rtfEditorNote.Location = new Point(12, 54);
            _rtfEditorNote.MaxCodeLength = 32767;
            _rtfEditorNote.Name = "_rtfEditorNote";
            _rtfEditorNote.OriginalString = null;
            _rtfEditorNote.Size = new Size(468, 270);
            _rtfEditorNote.TabIndex = 3;
            //
            // _btnOK
            //
            _btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnOK.DialogResult = DialogResult.OK;
            _btnOK.FlatStyle = FlatStyle.System;
            _btnOK.Location = new Point(324, 331);
            _btnOK.Name = "_btnOK";
            _btnOK.Size = new Size(75, 23);
            _btnOK.TabIndex = 4;
            _btnOK.Text = "OK";
            _btnOK.UseVisualStyleBackColor = true;
            //
            // _btnCancel
            //
            _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.FlatStyle = FlatStyle.System;
            _btnCancel.Location = new Point(405, 331);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(75, 23);
            _btnCancel.TabIndex = 5;
            _btnCancel.Text = "Cancel";
            _btnCancel.UseVisualStyleBackColor = true;
            //
            // AddEditNoteTemplate
            //
            AcceptButton = _btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _btnCancel;
            ClientSize = new Size(492, 366);
            Controls.Add(_btnCancel);
            Controls.Add(_btnOK);
            Controls.Add(_rtfEditorNote);
            Controls.Add(_lblNote);
            Controls.Add(_tbCode);
            Controls.Add(_lblCode);
            MinimizeBox = false;
            MinimumSize = new Size(400, 300);
            Name = "AddEditNoteTemplate";
            Text = "Note Template";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
