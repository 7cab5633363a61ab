/*
 * Builds a cleanup dialog that lists the header files found in the Inbox or Outbox folder under
 * the connection's location beside the matching smart_objects database rows, and lets the user
 * delete either side. InitData clears both lists and reloads them from disk and from the database.
 * Every delete handler calls it again in a finally block, so the view is rebuilt even after a
 * failure. FileSystemObject wraps one header and removes it together with the data files its lines
 * name, while DBRowObject holds one table row for display. All SQL, including the deletes, goes
 * through SelectTableData, which opens and closes the shared connection around each statement.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GarroNia
{
    public class InboxCleanupForm : SupportForm
    {
        public enum BoxType { Inbox, Outbox };

        /// <summary>
        /// Wraps one .hdr file; the list box shows Name through ToString, and the full path is kept
        /// for reading and deleting.
        /// </summary>
        private class FileSystemObject
        {
            readonly string _name;
            readonly string _fileFullName;

            public FileSystemObject(string fullFileName)
            {
                _fileFullName = fullFileName;
                _name = GetNameFromFileName(fullFileName);
            }

            /// <summary>
            /// Cuts the name at the first occurrence of the extension, so "msg.hdr" gives "msg"; a
            /// file with no extension has an empty Extension, which is found at index 0 and gives
            /// an empty name.
            /// </summary>
            static string GetNameFromFileName(string fullFileName)
            {
                FileInfo fileInfo = new FileInfo(fullFileName);
                return fileInfo.Name.Substring(0, fileInfo.Name.IndexOf(fileInfo.Extension));
            }

            public override string ToString()
            {
                return _name;
            }

            public string Name
            {
                get { return _name; }
            }

            /// <summary>
            /// Reads the whole file line by line into an array; used both for the preview text box
            /// and for finding the data files to delete.
            /// </summary>
            public string[] GetFileLines()
            {
                ArrayList lines = new ArrayList();
                StreamReader sr = new StreamReader(_fileFullName);
                string line = sr.ReadLine();
                while (line != null)
                {
                    lines.Add(line);
                    line = sr.ReadLine();
                }
                sr.Close();
                return (string[])lines.ToArray(typeof(string));
            }

            /// <summary>
            /// Deletes each data file named by a header line, then the header itself, so the header
            /// is removed only after every listed line has been handled.
            /// </summary>
            public void DeleteFiles()
            {
                FileInfo fileInfo = new FileInfo(_fileFullName);
                DirectoryInfo dirInfo = fileInfo.Directory;

                string[] lines = GetFileLines();
                foreach (string line in lines)
                {
                    // A matching line holds the name between the four-letter prefix and the first
                    // comma, e.g. "File data1.bin, 512" gives "data1.bin". A line without a comma
                    // gives IndexOf -1, the Substring throws, and neither the later files nor the
                    // header are deleted.
                    if (line.ToLower().StartsWith("file"))
                    {
                        int commaIndex = line.IndexOf(',');
                        string dataFileName = line.Substring(4, commaIndex - 4).Trim();

                        if (dirInfo != null)
                        {
                            // Names in the header are taken as relative to the header's own
                            // folder. Names that resolve outside that folder are skipped.
                            string baseDirName = dirInfo.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                            string dataFileFullName = Path.GetFullPath(Path.Combine(dirInfo.FullName, dataFileName));
                            if (dataFileFullName.StartsWith(baseDirName, StringComparison.OrdinalIgnoreCase) && File.Exists(dataFileFullName))
                            {
                                File.Delete(dataFileFullName);
                            }
                        }
                    }
                }
                File.Delete(_fileFullName);
            }
        }

        /// <summary>
        /// Holds one smart_objects row; ToString is the text shown in the row list box and Stamp is
        /// the key used in every per-row query.
        /// </summary>
        class DBRowObject
        {
            readonly string _stamp;
            readonly int _type;
            readonly string _dateTime;
            readonly int _size;

            public DBRowObject(string stamp, int type, string dateTime, int size)
            {
                _stamp = stamp;
                _type = type;
                _dateTime = dateTime;
                _size = size;
            }

            public override string ToString()
            {
                return string.Format("{0}:Size={1}, Type={2}, DateTime={3}",
                    _stamp, ConvertSizeToKBString(_size), _type, _dateTime);
            }

            public string Stamp
            {
                get { return _stamp; }
            }

            /// <summary>
            /// Formats a byte count with fewer decimals as it grows: 5000 gives "4.88 KB", 50000
            /// gives "48.8 KB", and 200000 uses integer division and gives "195 KB".
            /// </summary>
            static string ConvertSizeToKBString(int size)
            {
                if (size < 10235)
                {
                    return string.Format("{0:F2} KB", (1.0 * size) / 1024);
                }
                if (size < 102349)
                {
                    return string.Format("{0:F1} KB", (1.0 * size) / 1024);
                }
                return string.Format("{0:D} KB", size / 1024);
            }
        }

        /// <summary>
        /// The inbox query also picks up rows in any box whose directory contains the second
        /// argument; the outbox query below matches only on box.
        /// </summary>
        private const string DB_ROW_SELECT_STATEMENT = "select stamp, type, datetime, size_ from smart_objects where (box='{0}' OR directory LIKE '%{1}%')";
        private const string DB_ROW_SELECT_BOX_STATEMENT = "select stamp, type, datetime, size_ from smart_objects where (box='{0}')";
        private const string DB_STAMP_FORMAT = "stamp='{0}'";
        public const string DB_DELETE_FORMAT = "delete from smart_objects where {0}";
        private const string DB_DELETE_FILES_FORMAT = "delete from smart_object_files where {0}";
        public const string DB_DELETE_ORPHANED_FILES = "delete from smart_object_files where stamp not in (select stamp from smart_objects)";
        private const string DB_FILES_SELECT_STATEMENT_FORMAT = "select filename, size_ from smart_object_files where {0}";
        /// <summary>
        /// Reads the integer that follows "Slot=" in the properties column, up to the next tab or
        /// the end; the appended char(9) guarantees a tab is found. For properties
        /// "A=1&lt;tab&gt;Slot=12&lt;tab&gt;B=2" the text after "Slot=" is "12&lt;tab&gt;B=2", the
        /// first tab is at position 3, and the substring of length 2 casts to 12. Only rows with
        /// box 'I' are read, and the caller fills in the stamp clause.
        /// </summary>
        public const string DB_INBOX_SLOTS_FORMAT = "select cast(substring(properties, charindex('Slot=', properties) + 5, charindex(char(9), right(properties, len(properties) - charindex('Slot=', properties) + 1 - 5) + char(9)) - 1) as int) from smart_objects where {0} and [properties] like '%Slot=%' and [box] = 'I'";
        /// <summary>
        /// Takes the slot query above as its id list, so only inventory rows whose id equals a
        /// parsed slot and whose status is 3 are deleted.
        /// </summary>
        public const string DB_FILES_DELETE_INVENTORY_ITEM = "delete from inventory where [status] = 3 and id in ({0})";

        /// <summary>
        /// Backing lists for the two list boxes; InitData empties and refills them on every reload.
        /// </summary>
        readonly ArrayList _fileSystemObjects = new ArrayList();
        readonly ArrayList _dbObjects = new ArrayList();

        readonly BoxType _boxType;
        readonly DBConnection _conn;

        private System.Windows.Forms.GroupBox _groupBoxDir;
        private System.Windows.Forms.GroupBox _groupBoxTable;
        private System.Windows.Forms.ListBox _lbFiles;
        private System.Windows.Forms.TextBox _tbHdrContent;
        private System.Windows.Forms.Button _btnDeleteFiles;
        private System.Windows.Forms.ListBox _lbDBRows;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox _lbDBFiles;
        private System.Windows.Forms.Button _btnDeleteDBEntries;
        private Button _btnOK;
        private Button _btnCancel;

        /// <summary>
        /// Runs only the designer setup: _conn stays null and InitData is not called, so this
        /// instance shows no data.
        /// </summary>
        private InboxCleanupForm()
        {
            InitializeComponent();
        }

        public InboxCleanupForm(DBConnection conn, BoxType boxType, string text)
        {
            InitializeComponent();

            _conn = conn;
            _boxType = boxType;

            // The renames run before the custom title check, so a non-empty text argument still
            // wins over "Outbox Cleanup".
            if (_boxType == BoxType.Outbox)
            {
                Text = "Outbox Cleanup";
                _groupBoxDir.Text = _groupBoxDir.Text.Replace("Inbox", "Outbox");
                _groupBoxTable.Text = _groupBoxTable.Text.Replace("Inbox", "Outbox");
            }

            if (!string.IsNullOrEmpty(text))
            {
                Text = text;
            }

            InitData();
        }

        /// <summary>
        /// Resets every list, preview and delete button before reloading, so stale selections
        /// cannot survive a delete. A missing folder or an invalid connection disables its whole
        /// group box instead of showing an empty list.
        /// </summary>
        void InitData()
        {
            _fileSystemObjects.Clear();
            _dbObjects.Clear();
            _lbFiles.Items.Clear();
            _tbHdrContent.Text = "";
            _lbDBRows.Items.Clear();
            _lbDBFiles.Items.Clear();
            _btnDeleteFiles.Enabled = false;
            _btnDeleteDBEntries.Enabled = false;

            AcceptButton = _btnOK;

            string inboxDir = Path.Combine(_conn.Location, _boxType == BoxType.Inbox ? @"XCentral\Inbox" : @"XCentral\Outbox");
            if (Directory.Exists(inboxDir))
            {
                string[] hdrfiles = Directory.GetFiles(inboxDir, "*.hdr");
                for (int i = 0; i < hdrfiles.Length; i++)
                {
                    _fileSystemObjects.Add(new FileSystemObject(hdrfiles[i]));
                }
                LoadFilesListBox();
            }
            else
            {
                _groupBoxDir.Enabled = false;
            }

            if (_conn.IsValid)
            {
                string selectStatement;

                if (_boxType == BoxType.Inbox)
                {
                    selectStatement = string.Format(DB_ROW_SELECT_STATEMENT, "I", "INBOX");
                }
                else
                {
                    selectStatement = string.Format(DB_ROW_SELECT_BOX_STATEMENT, "O");
                }

                // A null result means the query failed and was already reported, so the row list
                // is left empty.
                DataTable dbrows = SelectTableData(selectStatement);

                if (dbrows != null)
                {
                    foreach (DataRow row in dbrows.Rows)
                    {
                        // select stamp, type, datetime, size_
                        string stamp = row[0] as string;
                        // The direct int casts throw if type or size_ is NULL, which stops the
                        // load partway through.
                        int type = (int)row[1];
                        string dateTime = row[2] as string;
                        int size = (int)row[3];
                        DBRowObject dbrowObject = new DBRowObject(stamp, type, dateTime, size);
                        _dbObjects.Add(dbrowObject);
                    }
                    LoadDBRowsListBox();
                }
            }
            else
            {
                _groupBoxTable.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the connection outside the try, so a failure to open propagates to the caller
        /// rather than being logged. Every statement is run through an adapter Fill; for the delete
        /// statements this executes the delete and returns an empty table. On an error it logs the
        /// statement, message and stack, shows a message box and returns null, and once opened the
        /// connection is closed in every case.
        /// </summary>
        DataTable SelectTableData(string selectStatement)
        {
            _conn.Connection.Open();
            DataTable dt;
            try
            {
                using (SqlCommand cmd = new SqlCommand(selectStatement, _conn.Connection))
                {
                    dt = new DataTable("Data");
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(dt);
                    }
                    return dt;
                }
            }
            catch (Exception ex)
            {
                NodeDetails[] sessionItemDetails = {
                    new NodeDetails("selectStatement", selectStatement),
                    new NodeDetails("error", ex.Message),
                    new NodeDetails("stack", ex.StackTrace)
                };
                SessionLog.AddSessionAction("Select Statement Failed", sessionItemDetails);
                MessageBox.Show(string.Format("Unable to retrieve data from the database: {0}", ex.Message));
                return null;
            }
            finally
            {
                _conn.Connection.Close();
            }
        }

        /// <summary>
        /// Doubles each single quote so a stamp can sit inside the quoted literal of
        /// DB_STAMP_FORMAT; e.g. a'b becomes a''b.
        /// </summary>
        static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Appends without clearing, so it relies on InitData having cleared the box first.
        /// </summary>
        void LoadFilesListBox()
        {
            _lbFiles.Items.AddRange(_fileSystemObjects.ToArray());
        }

        void LoadDBRowsListBox()
        {
            _lbDBRows.Items.AddRange(_dbObjects.ToArray());
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this._groupBoxDir = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this._btnDeleteFiles = new System.Windows.Forms.Button();
            this._tbHdrContent = new System.Windows.Forms.TextBox();
            this._lbFiles = new System.Windows.Forms.ListBox();
            this._groupBoxTable = new System.Windows.Forms.GroupBox();
            this._btnDeleteDBEntries = new System.Windows.Forms.Button();
            this._lbDBFiles = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this._lbDBRows = new System.Windows.Forms.ListBox();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._groupBoxDir.SuspendLayout();
            this._groupBoxTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBoxDir
            // 
            this._groupBoxDir.Controls.Add(this.label1);
            this._groupBoxDir.Controls.Add(this._btnDeleteFiles);
            this._groupBoxDir.Controls.Add(this._tbHdrContent);
            this._groupBoxDir.Controls.Add(this._lbFiles);
            this._groupBoxDir.Location = new System.Drawing.Point(8, 4);
            this._groupBoxDir.Name = "_groupBoxDir";
            this._groupBoxDir.Size = new System.Drawing.Size(340, 444);
            this._groupBoxDir.TabIndex = 0;
            this._groupBoxDir.TabStop = false;
            this._groupBoxDir.Text = "Inbox Directory";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 241);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "File Header Content";
            // 
            // _btnDeleteFiles
            // 
            this._btnDeleteFiles.Enabled = false;
            this._btnDeleteFiles.Location = new System.Drawing.Point(224, 212);
            this._btnDeleteFiles.Name = "_btnDeleteFiles";
            this._btnDeleteFiles.Size = new System.Drawing.Size(104, 23);
            this._btnDeleteFiles.TabIndex = 2;
            this._btnDeleteFiles.Text = "Delete Files";
            this._btnDeleteFiles.Click += new System.EventHandler(this._btnDeleteFiles_Click);
            // 
            // _tbHdrContent
            // 
            this._tbHdrContent.Location = new System.Drawing.Point(4, 260);
            this._tbHdrContent.Multiline = true;
            this._tbHdrContent.Name = "_tbHdrContent";
            this._tbHdrContent.ReadOnly = true;
            this._tbHdrContent.Size = new System.Drawing.Size(324, 173);
            this._tbHdrContent.TabIndex = 1;
            this._tbHdrContent.TabStop = false;
            this._tbHdrContent.WordWrap = false;
            // 
            // _lbFiles
            // 
            this._lbFiles.HorizontalScrollbar = true;
            this._lbFiles.Location = new System.Drawing.Point(9, 19);
            this._lbFiles.Name = "_lbFiles";
            this._lbFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this._lbFiles.Size = new System.Drawing.Size(319, 186);
            this._lbFiles.TabIndex = 0;
            this._lbFiles.SelectedIndexChanged += new System.EventHandler(this._lbFiles_SelectedIndexChanged);
            // 
            // _groupBoxTable
            // 
            this._groupBoxTable.Controls.Add(this._btnDeleteDBEntries);
            this._groupBoxTable.Controls.Add(this._lbDBFiles);
            this._groupBoxTable.Controls.Add(this.label2);
            this._groupBoxTable.Controls.Add(this._lbDBRows);
            this._groupBoxTable.Location = new System.Drawing.Point(352, 4);
            this._groupBoxTable.Name = "_groupBoxTable";
            this._groupBoxTable.Size = new System.Drawing.Size(372, 444);
            this._groupBoxTable.TabIndex = 1;
            this._groupBoxTable.TabStop = false;
            this._groupBoxTable.Text = "Inbox Tables";
            // 
            // _btnDeleteDBEntries
            // 
            this._btnDeleteDBEntries.Enabled = false;
            this._btnDeleteDBEntries.Location = new System.Drawing.Point(262, 212);
            this._btnDeleteDBEntries.Name = "_btnDeleteDBEntries";
            this._btnDeleteDBEntries.Size = new System.Drawing.Size(104, 23);
            this._btnDeleteDBEntries.TabIndex = 6;
            this._btnDeleteDBEntries.Text = "Delete DB Entries";
            this._btnDeleteDBEntries.Click += new System.EventHandler(this._btnDeleteDBEntries_Click);
            // 
            // _lbDBFiles
            // 
            this._lbDBFiles.HorizontalScrollbar = true;
            this._lbDBFiles.Location = new System.Drawing.Point(8, 260);
            this._lbDBFiles.Name = "_lbDBFiles";
            this._lbDBFiles.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this._lbDBFiles.Size = new System.Drawing.Size(358, 173);
            this._lbDBFiles.TabIndex = 5;
            this._lbDBFiles.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 241);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Files List";
            // 
            // _lbDBRows
            // 
            this._lbDBRows.HorizontalScrollbar = true;
            this._lbDBRows.Location = new System.Drawing.Point(8, 20);
            this._lbDBRows.Name = "_lbDBRows";
            this._lbDBRows.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this._lbDBRows.Size = new System.Drawing.Size(358, 186);
            this._lbDBRows.TabIndex = 0;
            this._lbDBRows.SelectedIndexChanged += new System.EventHandler(this._lbDBRows_SelectedIndexChanged);
            // 
            // _btnOK
            // 
            this._btnOK.Location = new System.Drawing.Point(272, 456);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(356, 456);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // InboxCleanupForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(736, 488);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._groupBoxTable);
            this.Controls.Add(this._groupBoxDir);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "InboxCleanupForm";
            this.Text = "Inbox Cleanup";
            this._groupBoxDir.ResumeLayout(false);
            this._groupBoxDir.PerformLayout();
            this._groupBoxTable.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Previews only SelectedItem, the first selected header, even when several are selected;
        /// Enter then triggers the delete button instead of OK.
        /// </summary>
        private void _lbFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lbFiles.SelectedItem != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                FileSystemObject fso = _lbFiles.SelectedItem as FileSystemObject;
                if (fso != null)
                {
                    _tbHdrContent.Lines = fso.GetFileLines();
                }
                _btnDeleteFiles.Enabled = true;
                AcceptButton = _btnDeleteFiles;
                Cursor.Current = Cursors.Default;
            }
            else
            {
                _tbHdrContent.Text = "";
                _btnDeleteFiles.Enabled = false;
                AcceptButton = _btnOK;
            }
        }

        /// <summary>
        /// Deletes every selected header with its data files and logs each one. An exception from
        /// one header stops the loop, but the finally block still reloads the lists.
        /// </summary>
        private void _btnDeleteFiles_Click(object sender, EventArgs e)
        {
            UseWaitCursor = true;
            try
            {
                ListBox.SelectedObjectCollection coll = _lbFiles.SelectedItems;
                foreach (FileSystemObject fso in coll)
                {
                    fso.DeleteFiles();
                    SessionLog.AddSessionAction(string.Format("SmartObject {0} deleted from {1}", fso.Name,
                        _boxType == BoxType.Inbox ? "Inbox" : "Outbox"));
                }
            }
            finally
            {
                InitData();
                UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Runs one file query per selected row and accumulates the results, so the file list shows
        /// the files of all selected rows together.
        /// </summary>
        private void _lbDBRows_SelectedIndexChanged(object sender, EventArgs e)
        {
            _lbDBFiles.Items.Clear();

            if (_lbDBRows.SelectedIndices.Count > 0)
            {
                foreach (DBRowObject dbro in _lbDBRows.SelectedItems)
                {
                    string stampClause = string.Format(DB_STAMP_FORMAT, EscapeSqlLiteral(dbro.Stamp));
                    DataTable files = SelectTableData(
                                            string.Format(DB_FILES_SELECT_STATEMENT_FORMAT, stampClause));
                    if (files != null)
                    {
                        foreach (DataRow row in files.Rows)
                        {
                            string fileName = row[0] as string;
                            int size = (int)row[1];
                            _lbDBFiles.Items.Add(string.Format("{0} ({1} bytes)", fileName, size));
                        }
                    }
                }

                AcceptButton = _btnDeleteDBEntries;
                _btnDeleteDBEntries.Enabled = true;
            }
            else
            {
                AcceptButton = _btnOK;
                _btnDeleteDBEntries.Enabled = false;
            }
        }

        /// <summary>
        /// For each selected row the inventory delete runs first, because its slot subquery reads
        /// the smart_objects row that the last statement removes; the file rows go next, then the
        /// object row itself. Failed statements are reported by SelectTableData and the loop
        /// continues.
        /// </summary>
        private void _btnDeleteDBEntries_Click(object sender, EventArgs e)
        {
            UseWaitCursor = true;
            try
            {
                ListBox.SelectedObjectCollection coll = _lbDBRows.SelectedItems;
                foreach (DBRowObject dbro in coll)
                {
                    string stampClause = string.Format(DB_STAMP_FORMAT, EscapeSqlLiteral(dbro.Stamp));
                    string inboxSlotClause = string.Format(DB_INBOX_SLOTS_FORMAT, stampClause);
                    SelectTableData(string.Format(DB_FILES_DELETE_INVENTORY_ITEM, inboxSlotClause));

                    SelectTableData(string.Format(DB_DELETE_FILES_FORMAT, stampClause));
                    SelectTableData(string.Format(DB_DELETE_FORMAT, stampClause));
                    SessionLog.AddSessionAction(
                        string.Format("SmartObject with stamp {0} deleted from table",
                            dbro.Stamp));
                }
            }
            finally
            {
                InitData();
                UseWaitCursor = false;
            }
        }

        void _btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
