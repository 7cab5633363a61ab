// ReSharper disable RedundantNameQualifier

namespace XV.UI
{
    partial class SFDetailControl
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._epBasementUnfinished = new System.Windows.Forms.ErrorProvider( this.components );
            ((System.ComponentModel.ISupportInitialize)(this._epBasementUnfinished)).BeginInit();
            this.SuspendLayout();
            // 
            // _epBasementUnfinished
            // 
            this._epBasementUnfinished.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epBasementUnfinished.ContainerControl = this;
            // 
            // SFDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.Name = "SFDetailControl";
            this.Size = new System.Drawing.Size(617, 440);
            this.SizeChanged += new System.EventHandler(this.SFDetailControl_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this._epBasementUnfinished)).EndInit();
            this.ResumeLayout( false );

        }

        #endregion
    }
}
