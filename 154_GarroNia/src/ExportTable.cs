/*
 * Dialog for picking a database table and an output folder, exposed through SelectedTable and
 * OutputPath. On load it lists the connection's tables and defaults the path to a GarroNia folder
 * under temp, creating that folder if missing. OK is enabled only while a table is selected and
 * the path exists.
 */
namespace GarroNia {
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class ExportTable : SupportForm {
        readonly DBConnection _connection;

        private ComboBox _cbSelectTable;
        private Label _label1;
        private Label label1;
        private Button _cancelBtn;
        private Button _okBtn;
        private Button _browseBtn;
        private TextBox _pathTbx;

        public ExportTable(DBConnection connection) {
            InitializeComponent();

            _connection = connection;
        }

        /// <summary>
        /// Valid only after a selection is made. With none, SelectedItem is null and this call
        /// throws.
        /// </summary>
        public string SelectedTable {
            get {
                return this._cbSelectTable.SelectedItem.ToString();
                
            }
        }

        public string OutputPath {
            get {
                return this._pathTbx.Text;
            }
        }

        private void InitializeComponent() {
            this._browseBtn = new Button();
            this._pathTbx = new TextBox();
            this._cbSelectTable = new ComboBox();
            this._label1 = new Label();
            this.label1 = new Label();
            this._cancelBtn = new Button();
            this._okBtn = new Button();
            this.SuspendLayout();
            // 
            // _browseBtn
            // 
            this._browseBtn.FlatStyle = FlatStyle.System;
            this._browseBtn.Location = new Point(393, 48);
            this._browseBtn.Name = "_browseBtn";
            this._browseBtn.Size = new Size(60, 20);
            this._browseBtn.TabIndex = 4;
            this._browseBtn.Text = "Browse...";
            this._browseBtn.Click += new EventHandler(this._browseBtn_Click);
            // 
            // _pathTbx
            // 
            this._pathTbx.Location = new Point(88, 48);
            this._pathTbx.Name = "_pathTbx";
            this._pathTbx.Size = new Size(304, 20);
            this._pathTbx.TabIndex = 3;
            this._pathTbx.Text = "";
            this._pathTbx.TextChanged += new EventHandler(this._cbSelectTable_SelectedIndexChanged);
            // 
            // _cbSelectTable
            // 
            this._cbSelectTable.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbSelectTable.Location = new Point(88, 16);
            this._cbSelectTable.Name = "_cbSelectTable";
            this._cbSelectTable.Size = new Size(224, 21);
            this._cbSelectTable.TabIndex = 1;
            this._cbSelectTable.SelectedIndexChanged += new EventHandler(this._cbSelectTable_SelectedIndexChanged);
            // 
            // _label1
            // 
            this._label1.AutoSize = true;
            this._label1.FlatStyle = FlatStyle.System;
            this._label1.Location = new Point(8, 16);
            this._label1.Name = "_label1";
            this._label1.Size = new Size(70, 16);
            this._label1.TabIndex = 0;
            this._label1.Text = "Select Table:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = FlatStyle.System;
            this.label1.Location = new Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new Size(68, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Output Path:";
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._cancelBtn.DialogResult = DialogResult.Cancel;
            this._cancelBtn.FlatStyle = FlatStyle.System;
            this._cancelBtn.Location = new Point(379, 92);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.TabIndex = 6;
            this._cancelBtn.Text = "Cancel";
            // 
            // _okBtn
            // 
            this._okBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._okBtn.DialogResult = DialogResult.OK;
            this._okBtn.Enabled = false;
            this._okBtn.FlatStyle = FlatStyle.System;
            this._okBtn.Location = new Point(295, 92);
            this._okBtn.Name = "_okBtn";
            this._okBtn.TabIndex = 5;
            this._okBtn.Text = "OK";
            // 
            // ExportTable
            // 
            this.AcceptButton = this._okBtn;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.CancelButton = this._cancelBtn;
            this.ClientSize = new Size(462, 122);
            this.Controls.Add(this._okBtn);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._pathTbx);
            this.Controls.Add(this._label1);
            this.Controls.Add(this._browseBtn);
            this.Controls.Add(this._cbSelectTable);
            this.Name = "ExportTable";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ExportTable";
            this.Load += new EventHandler(this.ExportTable_Load);
            this.ResumeLayout(false);
        }

        private void ExportTable_Load(object sender, EventArgs e) {
            // Clearing first keeps a repeated Load from listing the tables twice; a null table
            // list leaves the combo empty.
            this._cbSelectTable.Items.Clear();

            var tables = this._connection.GetAllTables();
            if (tables != null)
                this._cbSelectTable.Items.AddRange(tables);

            this._pathTbx.Text = Path.Combine(Path.GetTempPath(), "GarroNia");
            if (!Directory.Exists(this._pathTbx.Text)) {
                Directory.CreateDirectory(this._pathTbx.Text);
            }
        }

        private void _browseBtn_Click(object sender, EventArgs e) {
            string dirName;
            if (!Misc.GetDirName(this, this._pathTbx.Text, "Choose output folder", out dirName))
                return;

            this._pathTbx.Text = dirName;
        }

        /// <summary>
        /// Both the combo's selection change and the path box's text change call this, so either
        /// edit rechecks both conditions.
        /// </summary>
        private void _cbSelectTable_SelectedIndexChanged(object sender, EventArgs e) {
            this._okBtn.Enabled = (this._cbSelectTable.SelectedIndex >= 0) && Directory.Exists(this._pathTbx.Text);
        }
    }
}
