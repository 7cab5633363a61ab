/*
 * A modal search dialog. The caller sets SearchString and CaseSensitive, then shows the form, and
 * OnLoad copies those values into the text box and check box. The Search button copies the values
 * back and closes the form. It returns OK only for non-empty text; otherwise, and on Escape, it
 * returns Cancel.
 */
using System;
using System.Windows.Forms;

namespace Core.UI.Reporting
{
	public class FrmSearch : FormBase
	{
		private System.Windows.Forms.TextBox _txtSearchString;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button _btnSearch;
		private string _searchString = "";
		private bool _caseSensitive;
		private System.Windows.Forms.CheckBox _chkCase;

		public FrmSearch()
		{			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			base.ReplaceLanguage();
			
			// set defaults for search panel
			this.DialogResult = DialogResult.Cancel;
			// Without KeyPreview, Escape pressed while the text box has focus would never reach
			// FrmSearch_KeyDown.
			this.KeyPreview = true;		// catches key preview event
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this._txtSearchString = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._btnSearch = new System.Windows.Forms.Button();
			this._chkCase = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _txtSearchString
			// 
			this._txtSearchString.Location = new System.Drawing.Point(85, 20);
			this._txtSearchString.Name = "_txtSearchString";
			this._txtSearchString.Size = new System.Drawing.Size(208, 20);
			this._txtSearchString.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(25, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Search for";
			// 
			// _btnSearch
			// 
			this._btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnSearch.Location = new System.Drawing.Point(301, 19);
			this._btnSearch.Name = "_btnSearch";
			this._btnSearch.Size = new System.Drawing.Size(75, 23);
			this._btnSearch.TabIndex = 3;
			this._btnSearch.Text = "&Search";
			this._btnSearch.Click += new System.EventHandler(this._btnSearch_Click);
			// 
			// _chkCase
			// 
			this._chkCase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkCase.Location = new System.Drawing.Point(84, 41);
			this._chkCase.Name = "_chkCase";
			this._chkCase.Size = new System.Drawing.Size(209, 31);
			this._chkCase.TabIndex = 2;
			this._chkCase.Text = "Case sensitive search";
			// 
			// FrmSearch
			// 
			this.AcceptButton = this._btnSearch;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 72);
			this.Controls.Add(this._chkCase);
			this.Controls.Add(this._btnSearch);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._txtSearchString);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmSearch";
			this.Text = "Search . . .";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmSearch_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void _btnSearch_Click(object sender, System.EventArgs e)
		{
			this._searchString = this._txtSearchString.Text;
			this._caseSensitive = this._chkCase.Checked;
			// The fields are updated even when an empty string leads to Cancel, so SearchString
			// then reads as empty.
			if( this._searchString.Length > 0 )
				this.DialogResult = DialogResult.OK;
			else
				this.DialogResult = DialogResult.Cancel;

			this.Close();
		}

		/// <summary>
		/// The text to search for within the page
		/// </summary>
		public string SearchString
		{
			get{ return this._searchString; }
			set{ this._searchString = value; }
		}

		/// <summary>
		/// True if the search is case sensitive.  False otherwise.
		/// </summary>
		public bool CaseSensitive
		{
			get{ return this._caseSensitive; }
			set{ this._caseSensitive = value; }
		}

		protected override void OnLoad( System.EventArgs e )
		{
			// Runs after the caller has set the properties, so the dialog opens showing the
			// previous search.
			base.OnLoad (e);

			// set the controls
			this._txtSearchString.Text = this._searchString;
			this._chkCase.Checked = this._caseSensitive;
		}
		
		private void FrmSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}
	}
}
