/*
 * Runs a modeless find dialog against an RtfEditorCtrl, passing the search text and the
 * whole-word, match-case and direction options to its Find method. Initialize must be called
 * before any button or activation event, because the handlers use _rtfEditorCtrl. Closing the form
 * is turned into hiding, so one instance and its combo history of searched strings survive between
 * uses. The window title shows whether the last search wrapped around.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Data.Res;

namespace Core.UI.Extended
{
	/// <summary>
	/// Form that allows you to take advantage of the Find capabilities of RichTextBoxExt.
	/// </summary>
	public class FindForm : FormBase
	{
		/// <summary>
		/// True while the not-found message is open, so the deactivation it causes does not hide
		/// the editor's selection.
		/// </summary>
		private bool _messageBoxShowing = false;
		private RtfEditorCtrl _rtfEditorCtrl;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _cbSearch;
		private System.Windows.Forms.CheckBox _chkWholeWord;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton _rbUp;
		private System.Windows.Forms.Button _btnFind;
		private System.Windows.Forms.CheckBox _chkCase;
		private System.Windows.Forms.RadioButton _rbDown;
		private System.Windows.Forms.Button _btnCancel;
		/// <summary>
		/// Initializes a new instance of the <see cref="FindForm"/> class.
		/// </summary>
		public FindForm()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		/// <summary>
		/// Initializes the find form.
		/// </summary>
		/// <param name="rtfEditorCtrl">The <see cref="RtfEditorCtrl"/> to do find operations on.</param>
		public void Initialize(RtfEditorCtrl rtfEditorCtrl)
		{
			_rtfEditorCtrl = rtfEditorCtrl;
			// Sets the Find button's enabled state for the current text.
			_cbSearch_TextChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Gets or sets the text to find.
		/// </summary>
		/// <value>The text to find.</value>
		public string TextToFind
		{
			set
			{
				AddToSearchCombo(value);
				_cbSearch.Text = value;
			}
		}

		/// <summary>
		/// Adds the specified text to the search combo if it is not empty and not already in the combo.
		/// </summary>
		/// <param name="text">The text.</param>
		private void AddToSearchCombo(string text)
		{
			// Empty text and duplicates are not added, so the history holds each string once.
			if (!String.IsNullOrEmpty(text) && !_cbSearch.Items.Contains(text))
				_cbSearch.Items.Add(text);
		}

		#region Designer Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindForm));
			this.label1 = new System.Windows.Forms.Label();
			this._cbSearch = new System.Windows.Forms.ComboBox();
			this._chkWholeWord = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._rbDown = new System.Windows.Forms.RadioButton();
			this._rbUp = new System.Windows.Forms.RadioButton();
			this._btnFind = new System.Windows.Forms.Button();
			this._chkCase = new System.Windows.Forms.CheckBox();
			this._btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(10, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Fi&nd what:";
			// 
			// _cbSearch
			// 
			this._cbSearch.Location = new System.Drawing.Point(81, 12);
			this._cbSearch.MaxLength = 40;
			this._cbSearch.Name = "_cbSearch";
			this._cbSearch.Size = new System.Drawing.Size(176, 21);
			this._cbSearch.TabIndex = 1;
			this._cbSearch.TextChanged += new System.EventHandler(this._cbSearch_TextChanged);
			// 
			// _chkWholeWord
			// 
			this._chkWholeWord.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkWholeWord.Location = new System.Drawing.Point(10, 93);
			this._chkWholeWord.Name = "_chkWholeWord";
			this._chkWholeWord.Size = new System.Drawing.Size(328, 24);
			this._chkWholeWord.TabIndex = 2;
			this._chkWholeWord.Text = "Match &whole word only";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._rbDown);
			this.groupBox1.Controls.Add(this._rbUp);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(10, 39);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(170, 48);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Direction";
			// 
			// _rbDown
			// 
			this._rbDown.Checked = true;
			this._rbDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rbDown.Location = new System.Drawing.Point(76, 20);
			this._rbDown.Name = "_rbDown";
			this._rbDown.Size = new System.Drawing.Size(88, 24);
			this._rbDown.TabIndex = 1;
			this._rbDown.TabStop = true;
			this._rbDown.Text = "&Down";
			// 
			// _rbUp
			// 
			this._rbUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rbUp.Location = new System.Drawing.Point(7, 20);
			this._rbUp.Name = "_rbUp";
			this._rbUp.Size = new System.Drawing.Size(56, 24);
			this._rbUp.TabIndex = 0;
			this._rbUp.Text = "&Up";
			// 
			// _btnFind
			// 
			this._btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFind.Location = new System.Drawing.Point(273, 12);
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new System.Drawing.Size(120, 23);
			this._btnFind.TabIndex = 5;
			this._btnFind.Text = "&Find Next";
			this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
			// 
			// _chkCase
			// 
			this._chkCase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkCase.Location = new System.Drawing.Point(10, 113);
			this._chkCase.Name = "_chkCase";
			this._chkCase.Size = new System.Drawing.Size(328, 24);
			this._chkCase.TabIndex = 3;
			this._chkCase.Text = "Match &case";
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(273, 44);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(120, 23);
			this._btnCancel.TabIndex = 6;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// FindForm
			// 
			this.AcceptButton = this._btnFind;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(414, 141);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._chkCase);
			this.Controls.Add(this._btnFind);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._chkWholeWord);
			this.Controls.Add(this._cbSearch);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindForm";
			this.Text = "Find";
			this.Activated += new System.EventHandler(this.FindForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FindForm_Closing);
			this.Deactivate += new System.EventHandler(this.FindForm_Deactivate);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void _btnFind_Click(object sender, System.EventArgs e)
		{
			AddToSearchCombo(_cbSearch.Text);
			bool wrap;
			// Find reports through wrap whether the search went past the end or start of the text.
			bool wasFound = _rtfEditorCtrl.Find(_cbSearch.Text, _chkWholeWord.Checked, _chkCase.Checked, _rbDown.Checked, out wrap);
			if (!wasFound)
			{
				_messageBoxShowing = true;
				// The title is updated only when the message closes, and the flag is cleared in
				// the same callback.
				MessageBox.Info(this, RS._0_CANNOT_BE_FOUND(_cbSearch.Text),
					delegate(DialogResult result, MessageDialog msgDialog)
					{
						_messageBoxShowing = false;
						SetText(wrap);
					});
			}
			else
			{
				_cbSearch.Focus();
				_cbSearch.SelectAll();
				SetText(wrap);
			}
		}

		private void SetText(bool wrap)
		{
			Text = wrap ? RS.FIND_FORM_TITLE_WRAP : RS.FIND_FORM_TITLE;
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			Hide();
			_rtfEditorCtrl.Focus();
		}

		private void FindForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling and hiding keeps the form alive for reuse and returns focus to the
			// editor.
			if (sender == this)
			{
				e.Cancel = true;
				Hide();
				_rtfEditorCtrl.Focus();
			}
		}

		private void FindForm_Deactivate(object sender, System.EventArgs e)
		{
			// Hides the editor's highlight when the user leaves the dialog, except when the
			// not-found message took focus.
			if (_messageBoxShowing == false)
				_rtfEditorCtrl.RtfEditor.HideSelection = true;
		}

		private void FindForm_Activated(object sender, System.EventArgs e)
		{
			// Keeps the found text highlighted while the dialog is active.
			_rtfEditorCtrl.RtfEditor.HideSelection = false;
			_cbSearch.Focus();
		}

		private void _cbSearch_TextChanged(object sender, System.EventArgs e)
		{
			// An empty search string disables Find.
			_btnFind.Enabled = _cbSearch.Text.Length > 0;
		}
	}
}
