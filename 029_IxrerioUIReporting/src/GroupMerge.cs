/*
 * Modal dialog that resolves a clash for a grouping ID. Initialize must be called before showing
 * it: it sets the message and builds one menu entry per candidate parent ID. ResultID then reports
 * the choice: the original ID after Abort or closing, 0 after Drop, -1 after Create New, or the
 * chosen candidate ID after Merge. Drop, Create New and each merge entry ask for confirmation
 * first, and nothing closes if the user answers No.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Rpt.Data;
using Core.UI;
using Core.Data;

namespace Ixrerio.UI.Reporting
{ 
    public class GroupMerge : FormBase
    {
        private System.Windows.Forms.Button buttonMerge;
        private System.Windows.Forms.Button buttonDrop;
        private System.Windows.Forms.Button buttonCreateNew;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.ContextMenu mergeWithMenu;
        private System.Windows.Forms.Label labelInfo;
        /// <summary>
        /// Candidate IDs; a menu item's position in mergeWithMenu is its index in this list.
        /// </summary>
        private List<int> _toIDs;
        private int _conflictID;
        /// <summary>
        /// Starts equal to _conflictID, so closing without a confirmed choice returns the original
        /// ID.
        /// </summary>
        private int _resultID;
        public GroupMerge() {
            InitializeComponent();
            this.ReplaceLanguage();
        }
        private System.ComponentModel.Container components = null;

        public void Initialize(int fromID, List<int> toIDs) {
            _toIDs = toIDs;
            _resultID = _conflictID = fromID;
            labelInfo.Text = Ixrerio.Data.Res.RS.REP_UI_GM_OPTIONS(fromID.ToString());
            for (int i = 0; i < toIDs.Count; i++) {
                MenuItem m = new MenuItem();
                m.Index = i;
                m.Text = Ixrerio.Data.Res.RS.REP_UI_GM_PARENT_GROUP(toIDs[i].ToString());
                m.Click += new EventHandler(this.mergeMenuItem_Click);
                // Inserting at position i keeps each item's Index equal to i, which
                // mergeMenuItem_Click uses to look up _toIDs.
                this.mergeWithMenu.MenuItems.Add(i, m);
            }
        }

        public int ResultID {
            get {
                return _resultID;
            }
        }

        protected override void Dispose(bool disposing) 
        {
            if( disposing && components != null )
                components.Dispose();
            
            base.Dispose( disposing );
        }


        private void InitializeComponent()
        {
            this.mergeWithMenu = new System.Windows.Forms.ContextMenu();
            this.buttonMerge = new System.Windows.Forms.Button();
            this.buttonDrop = new System.Windows.Forms.Button();
            this.buttonCreateNew = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.labelInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonMerge
            // 
            this.buttonMerge.Location = new System.Drawing.Point(112, 120);
            this.buttonMerge.Name = "buttonMerge";
            this.buttonMerge.TabIndex = 1;
            this.buttonMerge.Text = "Merge";
            this.buttonMerge.Click += new System.EventHandler(this.buttonMerge_Click);
            // 
            // buttonDrop
            // 
            this.buttonDrop.Location = new System.Drawing.Point(16, 120);
            this.buttonDrop.Name = "buttonDrop";
            this.buttonDrop.TabIndex = 2;
            this.buttonDrop.Text = "Drop";
            this.buttonDrop.Click += new System.EventHandler(this.buttonDrop_Click);
            // 
            // buttonCreateNew
            // 
            this.buttonCreateNew.Location = new System.Drawing.Point(208, 120);
            this.buttonCreateNew.Name = "buttonCreateNew";
            this.buttonCreateNew.TabIndex = 3;
            this.buttonCreateNew.Text = "Create New";
            this.buttonCreateNew.Click += new System.EventHandler(this.buttonCreateNew_Click);
            // 
            // buttonAbort
            // 
            this.buttonAbort.Location = new System.Drawing.Point(304, 120);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.TabIndex = 4;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(16, 16);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(384, 80);
            this.labelInfo.TabIndex = 5;
            this.labelInfo.Text = "info";
            // 
            // GroupMerge
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(432, 158);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.buttonCreateNew);
            this.Controls.Add(this.buttonDrop);
            this.Controls.Add(this.buttonMerge);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GroupMerge";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Grouping ID";
            this.ResumeLayout(false);
            this.buttonMerge.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonMerge.BackColor = System.Drawing.Color.Empty;
            this.buttonDrop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonDrop.BackColor = System.Drawing.Color.Empty;
            this.buttonCreateNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCreateNew.BackColor = System.Drawing.Color.Empty;
            this.buttonAbort.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonAbort.BackColor = System.Drawing.Color.Empty;
            this.labelInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelInfo.BackColor = System.Drawing.Color.Empty;
        }

        private void buttonMerge_Click(object sender, EventArgs e) {
            int x = buttonMerge.Location.X;
            // Opens the candidate menu just below the Merge button's bottom-left corner.
            int y = buttonMerge.Location.Y + this.buttonMerge.Height;
            Point topLeft = new Point(x, y);
            this.mergeWithMenu.Show(this, topLeft);
        }

        private void buttonDrop_Click(object sender, EventArgs e) {
            string question = Ixrerio.Data.Res.RS.REP_UI_GM_DROP_GID(_conflictID);
            DialogResult result =
                MessageBoxOld.YesNoQuestion(this, question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes) {
                // 0 signals that the grouping ID is dropped.
                _resultID = 0;
                this.Close();
            }
        }

        private void buttonCreateNew_Click(object sender, EventArgs e) {
            string question = Ixrerio.Data.Res.RS.REP_UI_GM_REPLACE_GID(_conflictID);
            DialogResult result =
                MessageBoxOld.YesNoQuestion(this, question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes) {
                // -1 signals that a new grouping ID should replace the conflicting one.
                _resultID = -1;
                this.Close();
            }
        }

        /// <summary>
        /// Leaves _resultID at the original fromID.
        /// </summary>
        private void buttonAbort_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void mergeMenuItem_Click(object sender, EventArgs e) {
            MenuItem mi = (MenuItem)sender;
            // The clicked item's Index selects the candidate ID both for the question text and for
            // the result.
            string question = Ixrerio.Data.Res.RS.REP_UI_GM_MERGE_PARENT(_toIDs[mi.Index]);
            DialogResult result =
                MessageBoxOld.YesNoQuestion(this, question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes) {
                _resultID = _toIDs[mi.Index];
                this.Close();
            }
        }
    }
}
