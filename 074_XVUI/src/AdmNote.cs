/*
 * Dialog for viewing and editing an estimate's notes in an RTF editor control. Initialize must be
 * called before use. It loads the stored notes converted to plain text and makes the editor
 * read-only when asked, or when the estimate is an assignment whose notes editing is not
 * available. A read-only editor hides OK and relabels Cancel. OK copies the editor text back into
 * the estimate. Print builds a copy of the estimate holding the current text and prints a notes
 * report only when a profile code exists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixrerio.Data.Res; 
using Ixrerio.Busi.EstimateData;  // otherwise only objects from Ixrerio.Busi are available

using Ixrerio.UI.Global;
using Ixrerio.MP.Global.Model;
using Ixrerio.Data.XV;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables; 

namespace XV.UI
{
	public class AdmNote : FormBase
	{
        private EstData _estData;
        private System.Windows.Forms.Button _print;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.Button _ok;
        private RtfEditorCtrl _note;

		private System.ComponentModel.Container components = null;

        public AdmNote()
		{
			InitializeComponent();
            ReplaceLanguage();

            
            // Keeps the editor's font family but sets its size to 10.
            _note.RtfEditor.Font = new Font(_note.RtfEditor.Font.FontFamily.Name, 10);
		}

        public void Initialize( EstData estData, bool readOnly)
        {
            _estData = estData;
            _note.RtfEditor.Text = RtfParser.PlainTextFromRtf(_estData.Info.Notes);
            _note.ReadOnly = readOnly;
            // Lock down the 'Notes' if selected Project is an Assignment & user is not permitted to edit Notes.
            if ( _estData.Info.IsAsgn && !estData.Xm8State.IsAvailable( AvailableEnum.EstimateNotes))
            {
                _note.ReadOnly = true;
            }
            // No edit, no Save.
            if (_note.ReadOnly)
            {
                _ok.Visible = false;
                _cancel.Text = RS.PROJ_UI_CLOSE;
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdmNote));
            this._print = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this._ok = new System.Windows.Forms.Button();
            this._note = new Core.UI.Extended.RtfEditorCtrl();
            this.SuspendLayout();
            // 
            // _print
            // 
            this._print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._print.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._print.Location = new System.Drawing.Point(452, 286);
            this._print.Name = "_print";
            this._print.Size = new System.Drawing.Size(75, 23);
            this._print.TabIndex = 11;
            this._print.Text = "Print...";
            this._print.Click += new System.EventHandler(this._print_Click);
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.Location = new System.Drawing.Point(364, 286);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(75, 23);
            this._cancel.TabIndex = 10;
            this._cancel.Text = "Cancel";
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.Location = new System.Drawing.Point(276, 286);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(75, 23);
            this._ok.TabIndex = 9;
            this._ok.Text = "OK";
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _note
            // 
            this._note.AcceptsTab = true;
            this._note.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._note.EditorCtrlFlags = new Core.UI.Extended.EditFlags[] {
        Core.UI.Extended.EditFlags.MODIFY_MODE,
        Core.UI.Extended.EditFlags.SPELL_CHECKER};
            this._note.Location = new System.Drawing.Point(16, 10);
            this._note.MaxCodeLength = 32767;
            this._note.Name = "_note";
            this._note.OriginalString = null;
            this._note.SaveButtonVisible = false;
            this._note.SaveExitButtonVisible = false;
            this._note.Size = new System.Drawing.Size(512, 269);
            this._note.TabIndex = 8;
            // 
            // AdmNote
            // 
            this.AcceptButton = this._ok;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(544, 318);
            this.Controls.Add(this._print);
            this.Controls.Add(this._cancel);
            this.Controls.Add(this._ok);
            this.Controls.Add(this._note);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 240);
            this.Name = "AdmNote";
            this.Text = "Project Notes";
            this.ResumeLayout(false);

        }
		#endregion

        private void _ok_Click(object sender, System.EventArgs e) 
        {
            // The notes are written only here. Cancel closes through its DialogResult without
            // touching the estimate.
            _estData.Info.Notes = _note.RtfEditor.Text;
            Close();
        }

        private void _print_Click(object sender, System.EventArgs e)
        {
            // Guards against Print being clicked before Initialize has supplied the estimate.
            if (_estData != null)
            {
                // This does not modify the source estimate, just takes snapshot.
                EstData printingProject = EstimateInfoDialogModel.GetProjectCopyWithNewNotes(_estData, _note.RtfEditor.Text);

                // Get Profile Code, if Question has been answered.
                string profileCode = _estData.Xm8State.ProfileCode;
                // If Profile unknown, don't try to print.
                if (!string.IsNullOrEmpty(profileCode))
                {
                    EstimateInfoDialogView.PrintNotesReport(printingProject, EstimateInfoDialogModel.GetProjectNotesName(profileCode), this, null);
                }
            }
        }
	}
}
