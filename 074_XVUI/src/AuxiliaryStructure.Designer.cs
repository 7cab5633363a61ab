namespace XV.UI
{
    partial class AuxiliaryStructure
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (_countItems.Count > 0)
            {
                foreach (AuxiliaryStructureCountItem item in _countItems)
                {
                    item.AuxiliaryStructureCountItemChanged -= AuxiliaryStructureChangedResponse;
                    this.Controls.Remove(item);
                    item.Dispose();
                }
            }
            _countItems.Clear();

            if (_listItems.Count > 0)
            {
                foreach (AuxiliaryStructureListItem item in _listItems)
                {
                    item.AuxiliaryStructureListItemChanged -= AuxiliaryStructureChangedResponse;
                }
            }
            _listItems.Clear();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblAuxiliaryStructure = new System.Windows.Forms.Label();
            this._cbxAuxiliaryStructure = new System.Windows.Forms.ComboBox();
            this._lblAddRemove = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // _lblAuxiliaryStructure
            // 
            this._lblAuxiliaryStructure.AutoSize = true;
            this._lblAuxiliaryStructure.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAuxiliaryStructure.Location = new System.Drawing.Point(21, 16);
            this._lblAuxiliaryStructure.Name = "_lblAuxiliaryStructure";
            this._lblAuxiliaryStructure.Size = new System.Drawing.Size(96, 13);
            this._lblAuxiliaryStructure.TabIndex = 0;
            this._lblAuxiliaryStructure.Text = "Auxiliary Structure";
            // 
            // _cbxAuxiliaryStructure
            // 
            this._cbxAuxiliaryStructure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxAuxiliaryStructure.FormattingEnabled = true;
            this._cbxAuxiliaryStructure.Location = new System.Drawing.Point(133, 16);
            this._cbxAuxiliaryStructure.Name = "_cbxAuxiliaryStructure";
            this._cbxAuxiliaryStructure.Size = new System.Drawing.Size(320, 21);
            this._cbxAuxiliaryStructure.TabIndex = 1;
            this._cbxAuxiliaryStructure.SelectedIndexChanged += new System.EventHandler(this._cbxAuxiliaryStructure_SelectedIndexChanged);
            // 
            // _lblAddRemove
            // 
            this._lblAddRemove.AutoSize = true;
            this._lblAddRemove.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAddRemove.Location = new System.Drawing.Point(473, 18);
            this._lblAddRemove.Name = "_lblAddRemove";
            this._lblAddRemove.Size = new System.Drawing.Size(26, 13);
            this._lblAddRemove.TabIndex = 2;
            this._lblAddRemove.TabStop = true;
            this._lblAddRemove.Text = "Add";
            this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);
            // 
            // AuxiliaryStructure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lblAddRemove);
            this.Controls.Add(this._cbxAuxiliaryStructure);
            this.Controls.Add(this._lblAuxiliaryStructure);
            this.Name = "AuxiliaryStructure";
            this.Size = new System.Drawing.Size(549, 315);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label _lblAuxiliaryStructure;
        private System.Windows.Forms.ComboBox _cbxAuxiliaryStructure;
        private System.Windows.Forms.LinkLabel _lblAddRemove;

    }
}
