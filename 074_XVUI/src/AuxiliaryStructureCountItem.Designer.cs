namespace XV.UI
{
    partial class AuxiliaryStructureCountItem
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
            this._spinner = new Core.UI.AsymSpinner2();
            this._lblHeader = new System.Windows.Forms.Label();
            this._ep = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ep)).BeginInit();
            this.SuspendLayout();
            // 
            // _spinner
            // 
            this._spinner.Location = new System.Drawing.Point(102, 0);
            this._spinner.MaxLength = 7;
            this._spinner.MaxValue = 9999999;
            this._spinner.Name = "_spinner";
            this._spinner.Size = new System.Drawing.Size(112, 23);
            this._spinner.TabIndex = 0;
            this._spinner.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spinner_Spinner2ValueChanged);
            // 
            // _lblHeader
            // 
            this._lblHeader.AutoSize = true;
            this._lblHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHeader.Location = new System.Drawing.Point(0, 3);
            this._lblHeader.Name = "_lblHeader";
            this._lblHeader.Size = new System.Drawing.Size(73, 13);
            this._lblHeader.TabIndex = 1;
            this._lblHeader.Text = "___________";
            // 
            // _ep
            // 
            this._ep.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._ep.ContainerControl = this;
            // 
            // AuxiliaryStructureCountItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lblHeader);
            this.Controls.Add(this._spinner);
            this.Name = "AuxiliaryStructureCountItem";
            this.Size = new System.Drawing.Size(450, 23);
            ((System.ComponentModel.ISupportInitialize)(this._ep)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Core.UI.AsymSpinner2 _spinner;
        private System.Windows.Forms.Label _lblHeader;
        private System.Windows.Forms.ErrorProvider _ep;


    }
}
