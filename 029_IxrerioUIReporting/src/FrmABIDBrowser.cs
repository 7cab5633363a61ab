/*
 * A tool window that looks up members of the ABID enum in three ways: by a piece of the member
 * name, by a piece of its number, or by exact numbers taken from a data-path string. Each search
 * button builds a fresh two-column table from Enum.GetNames and Enum.GetValues, which are paired
 * by index, and binds it to the grid. Entering a search box clears it, resets the other two boxes,
 * and makes its button the AcceptButton so Enter runs that search. Setting InitialDataPath before
 * the form is shown runs one data-path search on Shown.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Ixrerio.UI.WinForms;
using Core.Data;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;

namespace Ixrerio.UI.Reporting
{
	public class FrmABIDBrowser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox			_txtSearch ;
		private System.Windows.Forms.Button				_btnSearch;
		private System.Windows.Forms.DataGrid			dataGrid1;
		/// <summary>
		/// Replaced by a new table on every search, so no rows carry over between searches.
		/// </summary>
		private System.Data.DataTable					_table;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button _btnIDSearch;
		private System.Windows.Forms.TextBox _txtIDSearch;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button _btnDPSearch;
		private System.Windows.Forms.TextBox _txtDPSearch;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// An empty value means no search runs when the form is shown.
		/// </summary>
		private string _initialDataPath = "";

		public FrmABIDBrowser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this._txtSearch = new System.Windows.Forms.TextBox();
			this._btnSearch = new System.Windows.Forms.Button();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._btnIDSearch = new System.Windows.Forms.Button();
			this._txtIDSearch = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this._btnDPSearch = new System.Windows.Forms.Button();
			this._txtDPSearch = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// _txtSearch
			// 
			this._txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txtSearch.Location = new System.Drawing.Point(104, 8);
			this._txtSearch.Name = "_txtSearch";
			this._txtSearch.Size = new System.Drawing.Size(240, 20);
			this._txtSearch.TabIndex = 1;
			this._txtSearch.Text = "Search For...";
			this._txtSearch.Enter += new System.EventHandler(this._txtSearch_Enter);
			// 
			// _btnSearch
			// 
			this._btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnSearch.Location = new System.Drawing.Point(352, 8);
			this._btnSearch.Name = "_btnSearch";
			this._btnSearch.Size = new System.Drawing.Size(75, 23);
			this._btnSearch.TabIndex = 2;
			this._btnSearch.Text = "&Search";
			this._btnSearch.Click += new System.EventHandler(this._btnSearch_Click);
			// 
			// dataGrid1
			// 
			this.dataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(8, 120);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.PreferredColumnWidth = 200;
			this.dataGrid1.Size = new System.Drawing.Size(424, 288);
			this.dataGrid1.TabIndex = 9;
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Text Search";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(8, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "&ID Search";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _btnIDSearch
			// 
			this._btnIDSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnIDSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnIDSearch.Location = new System.Drawing.Point(352, 48);
			this._btnIDSearch.Name = "_btnIDSearch";
			this._btnIDSearch.Size = new System.Drawing.Size(75, 23);
			this._btnIDSearch.TabIndex = 5;
			this._btnIDSearch.Text = "S&earch";
			this._btnIDSearch.Click += new System.EventHandler(this._btnIDSearch_Click);
			// 
			// _txtIDSearch
			// 
			this._txtIDSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txtIDSearch.Location = new System.Drawing.Point(104, 48);
			this._txtIDSearch.Name = "_txtIDSearch";
			this._txtIDSearch.Size = new System.Drawing.Size(240, 20);
			this._txtIDSearch.TabIndex = 4;
			this._txtIDSearch.Text = "Search For...";
			this._txtIDSearch.Enter += new System.EventHandler(this._txtIDSearch_Enter);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(8, 90);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "&DataPath Search";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _btnDPSearch
			// 
			this._btnDPSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnDPSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDPSearch.Location = new System.Drawing.Point(352, 88);
			this._btnDPSearch.Name = "_btnDPSearch";
			this._btnDPSearch.Size = new System.Drawing.Size(75, 23);
			this._btnDPSearch.TabIndex = 8;
			this._btnDPSearch.Text = "Se&arch";
			this._btnDPSearch.Click += new System.EventHandler(this._btnDPSearch_Click);
			// 
			// _txtDPSearch
			// 
			this._txtDPSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txtDPSearch.Location = new System.Drawing.Point(104, 88);
			this._txtDPSearch.Name = "_txtDPSearch";
			this._txtDPSearch.Size = new System.Drawing.Size(240, 20);
			this._txtDPSearch.TabIndex = 7;
			this._txtDPSearch.Text = "Search For...";
			this._txtDPSearch.Enter += new System.EventHandler(this._txtDPSearch_Enter);
			// 
			// FrmABIDBrowser
			// 
			this.AcceptButton = this._btnSearch;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 414);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._btnDPSearch);
			this.Controls.Add(this._txtDPSearch);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._btnIDSearch);
			this.Controls.Add(this._txtIDSearch);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this._btnSearch);
			this.Controls.Add(this._txtSearch);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "FrmSearch";
			this.Text = "ABID Browser";
			this.Shown += new System.EventHandler(this.FrmSearch_Shown);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region Events
		private void _txtSearch_Enter(object sender, System.EventArgs e)
		{
			_txtSearch.Text = "";
			_txtIDSearch.Text = "Search for...";
			_txtDPSearch.Text = "Search for...";
			// Pressing Enter now runs the name search rather than one of the other two.
			AcceptButton = _btnSearch;
		}


		private void _btnSearch_Click(object sender, System.EventArgs e)
		{
			string[] 	arrABIDToken = Enum.GetNames(typeof(ABID));

			Array abidValueArray = Enum.GetValues(typeof(ABID));
			int[] arrABIDValue = new int[arrABIDToken.Length];
			int counter = 0;

			// Each boxed enum value is unboxed to int, in the same order as the names, so index i
			// of both arrays refers to one member.
			foreach (int abidValue in abidValueArray)
			{
				arrABIDValue[counter] = abidValue;
				counter++;
			}

			_table = new DataTable("RESULTS");
			DataColumn tokenColumn = new DataColumn("Token", typeof(String));
			DataColumn IDColumn = new DataColumn("ID", typeof(String));
			_table.Columns.Add(tokenColumn);
			_table.Columns.Add(IDColumn);


			for (int i = 0; i < arrABIDToken.Length; i++)
			{
				// The query is uppercased before a case-sensitive substring test, so "addr"
				// matches any token containing "ADDR". An empty query matches every member.
				if (arrABIDToken[i].IndexOf(_txtSearch.Text.ToUpper()) >= 0)
				{
					DataRow row = _table.NewRow();
					DataColumn column1 = _table.Columns[0];
					DataColumn column2 = _table.Columns[1];
					row[column1] = arrABIDToken[i];
					row[column2] = arrABIDValue[i].ToString();
					_table.Rows.Add(row);
				}

			}

			dataGrid1.DataSource = _table;

			dataGrid1.Refresh();

		}

		private void _btnIDSearch_Click(object sender, System.EventArgs e)
		{
			string[] 	arrABIDToken = Enum.GetNames(typeof(ABID));

			Array abidValueArray = Enum.GetValues(typeof(ABID));
			int[] arrABIDValue = new int[arrABIDToken.Length];
			int counter = 0;

			foreach (int abidValue in abidValueArray)
			{
				arrABIDValue[counter] = abidValue;
				counter++;
			}

			_table = new DataTable("RESULTS");
			DataColumn tokenColumn = new DataColumn("Token", typeof(String));
			DataColumn IDColumn = new DataColumn("ID", typeof(String));
			// ID is added before Token here, so the grid shows the number first.
			_table.Columns.Add(IDColumn);
			_table.Columns.Add(tokenColumn);

			for (int i = 0; i < arrABIDToken.Length; i++)
			{
				// A substring test on the number's text, so "12" matches 12, 112 and 1205. ToUpper
				// leaves digits unchanged.
				if (arrABIDValue[i].ToString().IndexOf(_txtIDSearch.Text.ToUpper()) >= 0)
				{
					DataRow row = _table.NewRow();
					DataColumn column1 = _table.Columns[0];
					DataColumn column2 = _table.Columns[1];
					row[column1] = arrABIDValue[i].ToString();
					row[column2] = arrABIDToken[i];
					_table.Rows.Add(row);
				}

			}

			dataGrid1.DataSource = _table;

			dataGrid1.Refresh();
		}

		private void _txtIDSearch_Enter(object sender, System.EventArgs e)
		{
			_txtIDSearch.Text = "";
			_txtSearch.Text = "Search for...";
			_txtDPSearch.Text = "Search for...";
			AcceptButton = _btnIDSearch;
		}

		private void _btnDPSearch_Click(object sender, System.EventArgs e)
		{
			// Closing brackets become separators and opening brackets and wildcards are dropped.
			// For example, "(12)[34]" becomes "12,34," and splits into "12", "34" and "".
			string txt = _txtDPSearch.Text.Replace("(", "");
			txt = txt.Replace(')', ',');
			txt = txt.Replace("[", "");
			txt = txt.Replace(']', ',');
			txt = txt.Replace("*", "");
			txt = txt.Replace("?", "");
			string[] strDP = txt.Split(',');
            
			string[] 	arrABIDToken = Enum.GetNames(typeof(ABID));

			Array abidValueArray = Enum.GetValues(typeof(ABID));
			int[] arrABIDValue = new int[arrABIDToken.Length];
			int counter = 0;

			foreach (int abidValue in abidValueArray)
			{
				arrABIDValue[counter] = abidValue;
				counter++;
			}

			_table = new DataTable("RESULTS");
			DataColumn tokenColumn = new DataColumn("Token", typeof(String));
			DataColumn IDColumn = new DataColumn("ID", typeof(String));
			_table.Columns.Add(IDColumn);
			_table.Columns.Add(tokenColumn);

			for (int i = 0; i < strDP.Length; i++)
			{
                string currDP = strDP[i];
			    // Skips the empty piece left by a trailing separator.
			    if( currDP.Length > 0 )
			    {
			        // Only a piece equal to the one just before it is skipped. "12,12" yields one
			        // row for 12, but "12,34,12" yields two.
			        if( ( i > 0 && currDP != strDP[i-1] ) || ( i == 0 ) )
			        {
    				    for (int j = 0; j < arrABIDToken.Length; j++)
    				    {
    					    // An exact text match, so "012" does not find 12.
    					    if (arrABIDValue[j].ToString() == currDP)
    					    {
    						    DataRow row = _table.NewRow();
    						    DataColumn column1 = _table.Columns[0];
    						    DataColumn column2 = _table.Columns[1];
    						    row[column1] = arrABIDValue[j].ToString();
    						    row[column2] = arrABIDToken[j];
    						    _table.Rows.Add(row);
    					    }
    				    }
			        }
			    }

			}

			dataGrid1.DataSource = _table;

			dataGrid1.Refresh();
		}

		private void _txtDPSearch_Enter(object sender, System.EventArgs e)
		{
			_txtIDSearch.Text = "Search for...";
			_txtSearch.Text = "Search for...";
			_txtDPSearch.Text = "";
			AcceptButton = _btnDPSearch;
		}

		#endregion

		public string InitialDataPath
		{
			get
			{
				return _initialDataPath;
			}
			set
			{
				_initialDataPath = value;
			}
		}

		private void FrmSearch_Shown(object sender, System.EventArgs e)
		{
			if (_initialDataPath.Length > 0)
			{
				// Focus comes before the text is set because the box's Enter handler clears it and
				// makes the data-path button the AcceptButton.
				_txtDPSearch.Focus();
				_txtDPSearch.Text = _initialDataPath;
				this._btnDPSearch_Click(sender, e);
				// Cleared after use, so reading the property afterwards returns an empty string.
				_initialDataPath = "";
			}
		}
	}
}
