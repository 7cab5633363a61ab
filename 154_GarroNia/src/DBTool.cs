/*
 * Loads a chosen database table into a grid, runs typed SQL against it, and lets the user edit
 * rows inside a transaction. Picking a table or running a SELECT fills a new DataTable through a
 * SqlDataAdapter and attaches a SqlCommandBuilder, so later grid edits can be written back. Edit
 * Table opens the shared connection and starts a serializable transaction. Save Changes updates
 * and commits, Cancel rolls back and rejects local changes, and both paths end in EndChanges,
 * which closes the connection. While editing, row events are written to SessionLog with before and
 * after values joined by pipes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace GarroNia {
	public class DBTool: SupportForm {
		
		DBConnection _connection;
		SupportTools _supportTools;
		
		/// <summary>
		/// Pipe-joined values of the current grid row, captured on cell changes during editing and
		/// logged as the original data of a changed row; empty while the cursor is on a new row
		/// with no data yet.
		/// </summary>
		string _origRowVals = string.Empty;
		/// <summary>
		/// True from BeginEditing until EndChanges; it decides whether Edit commits and whether
		/// switching tables or closing must cancel or prompt.
		/// </summary>
		bool _editing;

		SqlDataAdapter _adapter;
		SqlTransaction _transaction;

		Button _btnExecute;
		SqlCommandBuilder _builder;
		ComboBox _cbSelectTable;
		SqlCommand _command;
		DataGrid _dataGrid;
		DataTable _tableData;
		TextBox _tbQuery;
		Panel _topPanel;
		/// <summary>
		/// Set after the first non-star SELECT warning, so the warning shows once per form.
		/// </summary>
		bool _warned = false;
		/// <summary>
		/// When true, statements not starting with select run through ExecuteNonQuery; otherwise
		/// they are refused.
		/// </summary>
		public bool _superUser = false;

		Label _selLbl;
		Button _backupBtn;
		Button _editBtn;
		Button _cancelBtn;

		public DBTool(DBConnection connection, SupportTools supportTools) {
			InitializeComponent();

			_connection = connection;
			_supportTools = supportTools;

			_tableData = new DataTable("Data");
		}

		private void _btnExecute_Click(object sender, System.EventArgs e) {

			string		sqlErrorString;

			string	query = _tbQuery.Text;

			if (query.Length == 0)
			{
				MessageBox.Show("Please enter a query");
				return;
			}

			// The test is case-insensitive but does not trim, so only text beginning exactly with
			// "select" takes this branch.
			if (query.ToLower().StartsWith("select"))
			{
				if (!query.ToLower().StartsWith("select *") && !_warned)
				{
					MessageBox.Show("By limiting the column selection, adding and deleting rows may not function", "Use SELECT *");
					_warned = true;
				}

				try
				{
					_command = new SqlCommand(query, _connection.Connection);
					_command.Connection.Open();

					_tableData = new DataTable("Data");
					// The command builder created below derives its write commands from this
					// adapter's select, so the selected columns limit what grid edits can save.
					_adapter = new SqlDataAdapter(_command);

					int result = _adapter.Fill(_tableData);

					_dataGrid.DataSource = _tableData;

					_builder = new SqlCommandBuilder(_adapter);
					// Brackets quote the identifiers in the generated commands.
					_builder.QuotePrefix = "[";
					_builder.QuoteSuffix = "]";

				}
				catch(SqlException sqlEx)
				{
					sqlErrorString = "";
					// Errors are numbered from 1, e.g. two errors give "1: first\n2: second\n".
					for (int i = 0; i < sqlEx.Errors.Count; i++)
					{
						sqlErrorString += (i + 1).ToString() + ": " + sqlEx.Errors[i].Message + "\n";
					}
					MessageBox.Show(sqlErrorString, "SQL Errors Encountered");
				}
				finally
				{
					// The connection is left closed after each fill; BeginEditing opens it again
					// for the transaction.
					if(_connection.Connection.State == ConnectionState.Open)
					{
						_connection.Connection.Close();
					}
				}

			}
			else
			{
				if (_superUser)
				{
					_command = new SqlCommand(_tbQuery.Text, _connection.Connection);
					_command.Connection.Open();

					try
					{
						_command.ExecuteNonQuery();
						// The statement returns no rows, so the grid is cleared.
						_dataGrid.DataSource = null;
					}
					catch (SqlException sqlEx)
					{
						sqlErrorString = "";

						for (int i = 0; i < sqlEx.Errors.Count; i++)
						{
							sqlErrorString += (i + 1).ToString() + ": " + sqlEx.Errors[i].Message + "\n";
						}
						MessageBox.Show(sqlErrorString, "SQL Errors Encountered");
					}
					finally
					{
						if (_connection.Connection.State == ConnectionState.Open)
						{
							_connection.Connection.Close();
						}
					}
				}
				else
				{
					MessageBox.Show("Only select queries may be entered.  All editing must be done in the grid.", "Query Error");
				}
			}
		}

		private void _cbSelectTable_SelectedIndexChanged(object sender, System.EventArgs e) {

			bool		enableBtns;

			// SelectedIndex is -1 when nothing is chosen, which keeps Edit and Backup disabled.
			enableBtns = _cbSelectTable.SelectedIndex >= 0;
			_editBtn.Enabled = enableBtns;
			_backupBtn.Enabled = enableBtns;

			// Pending edits on the previous table are rolled back before _tableData is replaced.
			if (_editing)
			{
				CancelChanges();
			}

			ResetData();
		}

		private void _dataGrid_CurrentCellChanged(object sender, System.EventArgs e) {
			if (_editing)
			{
				int		index;

				index = _dataGrid.CurrentRowIndex;
				// An index equal to Rows.Count is the grid's append row, which has no DataRow yet.
				if (index >= _tableData.Rows.Count)
				{
					//	This happens when a new row has been added, but
					//	no data has yet been entered
					_origRowVals = string.Empty;
					return;
				}

				_origRowVals = GetStringFromDataRow(_tableData.Rows[index]);
			}
		}

		/// <summary>
		/// Joins each column value with '|' and drops the trailing pipe, e.g. 5 and "abc" give
		/// "5|abc"; a row with no columns gives an empty string.
		/// </summary>
		private static string GetStringFromDataRow(DataRow row) {

			string		dataString;
			object[]	items;

			dataString = string.Empty;
			items = row.ItemArray;
			for (int i = 0; i < items.Length; i++)
			{
				dataString += items[i] + "|";
			}

			//	Strip the final pipe character
			if (dataString.Length > 0)
			{
				dataString = dataString.Remove(dataString.Length - 1, 1);
			}

			return dataString;
		}

		private void _tbQuery_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// Key 13 is Enter; Execute is disabled while editing, so Enter does nothing then.
			if (e.KeyChar == 13 && _btnExecute.Enabled)
			{
				//	Carriage return.  They want to execute the sql command
				_btnExecute_Click(null, null);
			}
		}


		/// <summary>
		/// The grid starts read-only and Edit, Cancel and Backup start disabled until a table is
		/// chosen or editing begins.
		/// </summary>
		private void InitializeComponent() {
			_topPanel = new Panel();
			_editBtn = new Button();
			_cancelBtn = new Button();
			_backupBtn = new Button();
			_btnExecute = new Button();
			_tbQuery = new TextBox();
			_cbSelectTable = new ComboBox();
			_selLbl = new Label();
			_dataGrid = new DataGrid();
			_topPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(_dataGrid)).BeginInit();
			SuspendLayout();
			// 
			// _topPanel
			// 
			_topPanel.Controls.Add(_editBtn);
			_topPanel.Controls.Add(_cancelBtn);
			_topPanel.Controls.Add(_backupBtn);
			_topPanel.Controls.Add(_btnExecute);
			_topPanel.Controls.Add(_tbQuery);
			_topPanel.Controls.Add(_cbSelectTable);
			_topPanel.Controls.Add(_selLbl);
			_topPanel.Dock = DockStyle.Top;
			_topPanel.Location = new System.Drawing.Point(0, 0);
			_topPanel.Name = "_topPanel";
			_topPanel.Size = new System.Drawing.Size(492, 72);
			_topPanel.TabIndex = 0;
			// 
			// _editBtn
			// 
			_editBtn.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
			_editBtn.Enabled = false;
			_editBtn.FlatStyle = FlatStyle.System;
			_editBtn.Location = new System.Drawing.Point(396, 8);
			_editBtn.Name = "_editBtn";
			_editBtn.Size = new System.Drawing.Size(88, 23);
			_editBtn.TabIndex = 5;
			_editBtn.Text = "Edit Table";
			_editBtn.Click += new System.EventHandler(_editBtn_Click);
			// 
			// _cancelBtn
			// 
			_cancelBtn.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
			_cancelBtn.Enabled = false;
			_cancelBtn.FlatStyle = FlatStyle.System;
			_cancelBtn.Location = new System.Drawing.Point(396, 40);
			_cancelBtn.Name = "_cancelBtn";
			_cancelBtn.Size = new System.Drawing.Size(88, 23);
			_cancelBtn.TabIndex = 6;
			_cancelBtn.Text = "Cancel Changes";
			_cancelBtn.Click += new System.EventHandler(_cancelBtn_Click);
			// 
			// _backupBtn
			// 
			_backupBtn.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
			_backupBtn.Enabled = false;
			_backupBtn.FlatStyle = FlatStyle.System;
			_backupBtn.Location = new System.Drawing.Point(300, 7);
			_backupBtn.Name = "_backupBtn";
			_backupBtn.Size = new System.Drawing.Size(88, 23);
			_backupBtn.TabIndex = 2;
			_backupBtn.Text = "Backup Table";
			_backupBtn.Click += new System.EventHandler(_backupBtn_Click);
			// 
			// _btnExecute
			// 
			_btnExecute.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
			_btnExecute.FlatStyle = FlatStyle.System;
			_btnExecute.Location = new System.Drawing.Point(300, 41);
			_btnExecute.Name = "_btnExecute";
			_btnExecute.Size = new System.Drawing.Size(88, 23);
			_btnExecute.TabIndex = 4;
			_btnExecute.Text = "Execute";
			_btnExecute.Click += new System.EventHandler(_btnExecute_Click);
			// 
			// _tbQuery
			// 
			_tbQuery.Anchor = (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			_tbQuery.Location = new System.Drawing.Point(8, 42);
			_tbQuery.Name = "_tbQuery";
			_tbQuery.Size = new System.Drawing.Size(285, 20);
			_tbQuery.TabIndex = 3;
			_tbQuery.Text = "Query";
			_tbQuery.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_tbQuery_KeyPress);
			// 
			// _cbSelectTable
			// 
			_cbSelectTable.DropDownStyle = ComboBoxStyle.DropDownList;
			_cbSelectTable.Location = new System.Drawing.Point(80, 8);
			_cbSelectTable.Name = "_cbSelectTable";
			_cbSelectTable.Size = new System.Drawing.Size(211, 21);
			_cbSelectTable.TabIndex = 1;
			_cbSelectTable.SelectedIndexChanged += new System.EventHandler(_cbSelectTable_SelectedIndexChanged);
			// 
			// _selLbl
			// 
			_selLbl.Location = new System.Drawing.Point(8, 8);
			_selLbl.Name = "_selLbl";
			_selLbl.Size = new System.Drawing.Size(72, 16);
			_selLbl.TabIndex = 0;
			_selLbl.Text = "Select Table:";
			// 
			// _dataGrid
			// 
			_dataGrid.DataMember = "";
			_dataGrid.Dock = DockStyle.Fill;
			_dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			_dataGrid.Location = new System.Drawing.Point(0, 72);
			_dataGrid.Name = "_dataGrid";
			_dataGrid.ReadOnly = true;
			_dataGrid.Size = new System.Drawing.Size(492, 346);
			_dataGrid.TabIndex = 6;
			_dataGrid.CurrentCellChanged += new System.EventHandler(_dataGrid_CurrentCellChanged);
			// 
			// DBTool
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(492, 418);
			Controls.Add(_dataGrid);
			Controls.Add(_topPanel);
			MinimumSize = new System.Drawing.Size(500, 280);
			Name = "DBTool";
			Text = "Ixrerio Database Tool";
			Closing += new System.ComponentModel.CancelEventHandler(DBTool_Closing);
			Load += new System.EventHandler(DBTool_Load);
			_topPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(_dataGrid)).EndInit();
			ResumeLayout(false);

		}


		private void ResetData() {
			try {
				string		query = "select * from " + _cbSelectTable.Text;

				// Echoed into the query box so Execute can re-run or modify it.
				_tbQuery.Text = query;

				_command = new SqlCommand(query, _connection.Connection);
				_command.Connection.Open();

				_tableData = new DataTable("Data");
				_adapter = new SqlDataAdapter(_command);

				int result = _adapter.Fill(_tableData);

				_dataGrid.DataSource = _tableData;

				_builder = new SqlCommandBuilder(_adapter);
				_builder.QuotePrefix = "[";
				_builder.QuoteSuffix = "]";

			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString(), "Database Error");
			}
			finally
			{
				if(_connection.Connection.State == ConnectionState.Open)
				{
					_connection.Connection.Close();
				}
			}
		}

		/// <summary>
		/// Shared end of commit and cancel. It needs a live transaction, since it disposes it, and
		/// it unhooks the row handlers so later row events are not logged. The action word is
		/// logged, e.g. "Cancel editing table X".
		/// </summary>
		private void EndChanges(string action) {
			_dataGrid.ReadOnly = true;
			_editing = false;
			_connection.Connection.Close();
			_transaction.Dispose();
			_transaction = null;

			_editBtn.Text = "Edit Table";
			_cancelBtn.Enabled = false;
			_btnExecute.Enabled = true;

			_tableData.RowChanged -= new DataRowChangeEventHandler(_tableData_RowChanged);
			_tableData.RowDeleting -= new DataRowChangeEventHandler(_tableData_RowDeleting);

			SessionLog.AddSessionAction(string.Format("{0} editing table {1}", action, _cbSelectTable.Text.Trim()));
		}

		/// <summary>
		/// On failure editing stays active with the transaction open, so the user can retry or
		/// cancel; DBTool_Closing reads _editing to detect this.
		/// </summary>
		private void CommitChanges() {
			try
			{
				_adapter.Update(_tableData);
				_transaction.Commit();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString(), "Database Error");
				return;
			}
			EndChanges("Commit");
		}

		private void CancelChanges() {
			_transaction.Rollback();
			// RejectChanges restores the DataTable to its last accepted state, matching the
			// database after rollback.
			_tableData.RejectChanges();		//	Undo any added rows
			EndChanges("Cancel");
		}

		/// <summary>
		/// Needs a prior fill, because _builder is only set by ResetData or a SELECT; the
		/// connection stays open until EndChanges.
		/// </summary>
		private void BeginEditing() {

			_dataGrid.ReadOnly = false;
			_dataGrid.CurrentCell = new DataGridCell(-1, -1);

			_connection.Connection.Open();
			_transaction = _connection.Connection.BeginTransaction(IsolationLevel.Serializable);
			// SqlClient rejects commands on a connection with a pending transaction unless they
			// are enlisted in it.
			_builder.DataAdapter.SelectCommand.Transaction = _transaction;

			_editing = true;
			_editBtn.Text = "Save Changes";
			_cancelBtn.Enabled = true;
			_btnExecute.Enabled = false;
			
			//	Add event handlers for table data changes
			_tableData.RowChanged += new DataRowChangeEventHandler(_tableData_RowChanged);
			_tableData.RowDeleting += new DataRowChangeEventHandler(_tableData_RowDeleting);

			SessionLog.AddSessionAction(string.Format("Begin editing table {0}", _cbSelectTable.Text.Trim()));
		}

		/// <summary>
		/// Any action other than Delete or Add, such as Change, is logged as "changed in".
		/// </summary>
		static string GetActionName(DataRowAction action) {

			switch (action)
			{
				case DataRowAction.Delete:	return "deleted from";
				case DataRowAction.Add:		return "added to";
				default:					return "changed in";
			}
		}


		private void DBTool_Load(object sender, System.EventArgs e) {
			
			string[]	names;

			_cbSelectTable.Items.Clear();
			names = _connection.GetAllTables();
			// With no names the list stays empty, so Edit and Backup never become enabled.
			if (names != null)
			{
				_cbSelectTable.Items.AddRange(names);
			}
		}

		private void _backupBtn_Click(object sender, System.EventArgs e) {
			string	tableName = _cbSelectTable.Text.Trim();
			// An empty or blank selection does nothing.
			if (tableName.Length > 0)
			{
				_supportTools.BackupTable(tableName);
			}
		}

		/// <summary>
		/// One button both starts editing and saves, switched by _editing.
		/// </summary>
		private void _editBtn_Click(object sender, System.EventArgs e) {
			if (_editing)
			{
				CommitChanges();
			}
			else
			{
				BeginEditing();
			}
		}

		private void _cancelBtn_Click(object sender, System.EventArgs e) {
			CancelChanges();
		}

		private void DBTool_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if (_editing)
			{
				DialogResult	result;

				// Yes commits, No rolls back, and Cancel keeps the form open.
				result = MessageBox.Show(this, "Do you want to commit your table changes to the database?", "Tables Changes Pending", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					//	Yes, commit the changes
					CommitChanges();
					if (_editing)
					{
						//	The commit failed, keep the form open
						e.Cancel = true;
					}
				}
				else if (result == DialogResult.No)
				{
					//	No, do not commit the changes
					CancelChanges();
				}
				else
				{
					//	Cancel the form close
					e.Cancel = true;
				}
			}
		}

		private void _tableData_RowChanged(object sender, System.Data.DataRowChangeEventArgs e) {

			string		details;

			// Only Add and Change are logged here; deletions are logged in RowDeleting, and other
			// actions such as Commit return without logging.
			switch (e.Action)
			{
				case DataRowAction.Add:
					details = string.Format("New Row Data: {0}", GetStringFromDataRow(e.Row));
					break;

				case DataRowAction.Change:
					details = string.Format("Original Row Data: {0}\r\nNew Row Data: {1}", _origRowVals, GetStringFromDataRow(e.Row));
					break;

				default:
					return;
			}

			SessionLog.AddSessionAction(string.Format("Row {0} table {1}", GetActionName(e.Action), _cbSelectTable.Text.Trim()), details);
		}

		/// <summary>
		/// RowDeleting fires before the row is marked deleted, so its current values can still be
		/// read.
		/// </summary>
		private void _tableData_RowDeleting(object sender, System.Data.DataRowChangeEventArgs e) {

			SessionLog.AddSessionAction(string.Format("Row deleted from table {0}", _cbSelectTable.Text.Trim()),
										string.Format("Original Row Data: {0}", GetStringFromDataRow(e.Row)));
		}
	}
}
