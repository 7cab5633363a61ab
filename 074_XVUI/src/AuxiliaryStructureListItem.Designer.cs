using System;

namespace XV.UI
{
    partial class AuxiliaryStructureListItem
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
            this.components = new System.ComponentModel.Container();
            this._lblHeader = new System.Windows.Forms.Label();
            this._cbxQuestions = new System.Windows.Forms.ComboBox();
            this._ep = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ep)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblHeader
            // 
            this._lblHeader.Location = new System.Drawing.Point(3, 3);
            this._lblHeader.Name = "_lblHeader";
            this._lblHeader.Size = new System.Drawing.Size(85, 34);
            this._lblHeader.TabIndex = 0;
            this._lblHeader.Text = "_____________";
            // 
            // _cbxQuestions
            // 
            this._cbxQuestions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxQuestions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbxQuestions.FormattingEnabled = true;
            this._cbxQuestions.Location = new System.Drawing.Point(103, 3);
            this._cbxQuestions.Name = "_cbxQuestions";
            this._cbxQuestions.Size = new System.Drawing.Size(290, 21);
            this._cbxQuestions.TabIndex = 1;
            this._cbxQuestions.SelectedIndexChanged += new System.EventHandler(this._cbxQuestions_SelectedIndexChanged);
            // 
            // _ep
            // 
            this._ep.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._ep.ContainerControl = this;
            // 
            // AuxiliaryStructureListItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._cbxQuestions);
            this.Controls.Add(this._lblHeader);
            this.Name = "AuxiliaryStructureListItem";
            this.Size = new System.Drawing.Size(450, 37);
            ((System.ComponentModel.ISupportInitialize)(this._ep)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label _lblHeader;
        private System.Windows.Forms.ComboBox _cbxQuestions;
        private System.Windows.Forms.ErrorProvider _ep;


    }
}
