/*
 * Offers a drop-down of paths that shows only the part after the last backslash. When an item is
 * chosen, its full path is handed to the owning DBConn form as its Product, and the selector
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarroNia
{
    /// <summary>
    /// Summary description for Selector.
    /// </summary>
    public class Selector : GarroNia.SupportForm
    {
        private ComboBox _cbSelection;
        private Label _labelMsg;

        public Selector(Form parent, IEnumerable<string> options)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            Owner = parent;

            foreach (string str in options)
            {
                int lastSlash = str.LastIndexOf("\\");
                // For "C:\Data\Sales" the list shows "Sales"; a path with no backslash gives -1 +
                // 1 = 0, so the whole string is shown.
                _cbSelection.Items.Add(new DBItem(str, str.Substring(lastSlash + 1)));
            }
        }

        private void _cbSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            (Owner as DBConn).Product = ((DBItem)_cbSelection.SelectedItem).FullPath;
            Close();
        }

        private void InitializeComponent()
        {
            this._labelMsg = new System.Windows.Forms.Label();
            this._cbSelection = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _labelMsg
            // 
            this._labelMsg.Location = new System.Drawing.Point(15, 16);
            this._labelMsg.Name = "_labelMsg";
            this._labelMsg.Size = new System.Drawing.Size(240, 16);
            this._labelMsg.TabIndex = 0;
            this._labelMsg.Text = "Please make a selection from the list provided:";
            // 
            // _cbSelection
            // 
            this._cbSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSelection.Location = new System.Drawing.Point(15, 40);
            this._cbSelection.Name = "_cbSelection";
            this._cbSelection.Size = new System.Drawing.Size(240, 21);
            this._cbSelection.TabIndex = 1;
            this._cbSelection.SelectedIndexChanged += new System.EventHandler(this._cbSelection_SelectedIndexChanged);
            // 
            // Selector
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(270, 76);
            this.Controls.Add(this._cbSelection);
            this.Controls.Add(this._labelMsg);
            this.Name = "Selector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Selector";
            this.Load += new System.EventHandler(this.Selector_Load);
            this.ResumeLayout(false);

        }

        private void Selector_Load(object sender, EventArgs e)
        {
            // With a single option, selecting it here raises SelectedIndexChanged, so the form
            // passes that path to the owner and closes without user input.
            if (_cbSelection.Items.Count == 1)
            {
               _cbSelection.SelectedIndex = 0;
            }
        }
    }

    public class DBItem
    {
        public readonly string FullPath;
        private readonly string Install;
        public override string ToString()
        {
            return Install;
        }

        public DBItem(string fullPath, string install)
        {
            FullPath = fullPath;
            Install = install;
        }
    }
}
