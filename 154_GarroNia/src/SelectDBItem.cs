/*
 * Runs a caller-supplied SQL query, shows the result in a read-only grid and lets the user pick
 * whole rows. The constructor builds the controls, then fills the grid through ResetData. Clicking
 * the action button copies the named key columns of each selected row into SelectedRows and closes
 * the dialog, so callers read SelectedRows after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace GarroNia
{
    /// <summary>
    /// Summary description for SelectDBItem.
    /// </summary>
    public class SelectDBItem : GarroNia.SupportForm
    {
        private DataGridView _gridView;

        private Panel _bottomPanel;
        private Button _btnSelect;
        private Button _cancelBtn;

        /// <summary>
        /// Column names, in order, whose values make up each entry of SelectedRows; each name must
        /// match a column returned by the query.
        /// </summary>
        private string[] _keyCols;
        private List<string[]> _selectedRows = new List<string[]>();

        public SelectDBItem(GarroNia.DBConnection connection, string title, string action, string selection, params string[] keyCols)
        {
            InitializeComponent();

            Text = title;
            _btnSelect.Text = action;
            _keyCols = keyCols;

            ResetData(connection, selection);
        }

        private void _btnSelect_Click(object sender, EventArgs e)
        {
            // Cleared first so a repeat click does not add the same rows twice.
            _selectedRows.Clear();
            
            int colCount = _keyCols.Length;
            
            foreach (DataGridViewRow dr in _gridView.SelectedRows)
            {
                string[] keyVals = new string[colCount];
                for (int i = 0; i < colCount; i++)
                {
                    // Cells are looked up by column name, so with key columns ("Id", "Name") a
                    // selected row yields a two-element array in that order.
                    keyVals[i] = dr.Cells[_keyCols[i]].Value.ToString();
                }
                _selectedRows.Add(keyVals);
            }

            Close();
        }

        public List<string[]> SelectedRows
        {
            get
            {
                return _selectedRows;
            }
        }

        private void ResetData(GarroNia.DBConnection connection, string selection)
        {
            try
            {
                SqlCommand sqlCmd = new SqlCommand(selection, connection.Connection);
                // Opened here and closed in the finally block; a query error is shown in a message
                // box and the grid gets no data.
                sqlCmd.Connection.Open();

                DataTable list = new DataTable("Data");
                SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
                da.Fill(list);

                _gridView.DataSource = list;
            }
            catch (Exception e)
            {
                string str = e.ToString();
                MessageBox.Show(str, "Database Error");
            }
            finally
            {
                if (connection.Connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Connection.Close();
                }
            }
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._bottomPanel = new System.Windows.Forms.Panel();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._btnSelect = new System.Windows.Forms.Button();
            this._gridView = new System.Windows.Forms.DataGridView();
            this._bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _bottomPanel
            // 
            this._bottomPanel.Controls.Add(this._cancelBtn);
            this._bottomPanel.Controls.Add(this._btnSelect);
            this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottomPanel.Location = new System.Drawing.Point(0, 532);
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Size = new System.Drawing.Size(792, 42);
            this._bottomPanel.TabIndex = 0;
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelBtn.Location = new System.Drawing.Point(696, 8);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(88, 23);
            this._cancelBtn.TabIndex = 1;
            this._cancelBtn.Text = "Cancel";
            // 
            // _btnSelect
            // 
            this._btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnSelect.Location = new System.Drawing.Point(600, 9);
            this._btnSelect.Name = "_btnSelect";
            this._btnSelect.Size = new System.Drawing.Size(88, 23);
            this._btnSelect.TabIndex = 0;
            this._btnSelect.Text = "Select";
            this._btnSelect.Click += new System.EventHandler(this._btnSelect_Click);
            // 
            // _gridView
            // 
            this._gridView.AllowUserToAddRows = false;
            this._gridView.AllowUserToDeleteRows = false;
            this._gridView.AllowUserToResizeRows = false;
            this._gridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._gridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._gridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this._gridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._gridView.DefaultCellStyle = dataGridViewCellStyle1;
            this._gridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._gridView.Location = new System.Drawing.Point(0, 0);
            this._gridView.Name = "_gridView";
            this._gridView.ReadOnly = true;
            this._gridView.RowHeadersVisible = false;
            this._gridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._gridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._gridView.ShowCellErrors = false;
            this._gridView.ShowCellToolTips = false;
            this._gridView.ShowEditingIcon = false;
            this._gridView.ShowRowErrors = false;
            this._gridView.Size = new System.Drawing.Size(792, 532);
            this._gridView.TabIndex = 1;
            // 
            // SelectDBItem
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cancelBtn;
            this.ClientSize = new System.Drawing.Size(792, 574);
            this.Controls.Add(this._gridView);
            this.Controls.Add(this._bottomPanel);
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "SelectDBItem";
            this.Text = "Select Items";
            this._bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
