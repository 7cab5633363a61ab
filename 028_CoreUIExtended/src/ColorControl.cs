/*
 * Hosts a ColorUI that fills the control, re-raises its ColorSelected event, and pairs the child's
 * Start and End calls through the SelectedColor setter and getter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Core.UI.Extended
{
	public class ColorControl : UserControl, IColorControl
	{
        // Fields

        public event EventHandler ColorSelected;
        private ColorUI _colorUI;

        // Constructor

        public ColorControl()
        {
            InitializeComponent();
        }

        // Properties

        public Color SelectedColor
        {
            get
            {
                // Reading has a side effect: the color is captured before End is called on the
                // child.
                var color = _colorUI.SelectedColor;
                _colorUI.End();
                return color;
            }
            set
            {
                _colorUI.Start(null, value);
            }
        }

        // Event Handlers

        private void ColorUI_ColorSelected(object sender, EventArgs e)
        {
            // Handlers get this control as sender, not the inner ColorUI.
            if (ColorSelected != null) ColorSelected(this, EventArgs.Empty);
        }

        // Implementation

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this._colorUI = new ColorUI();
            this._colorUI.Dock = DockStyle.Fill;
            this._colorUI.Location = new Point(0, 0);
            this._colorUI.Name = "_colorUI";
            this._colorUI.SelectedColor = Color.Empty;
            this._colorUI.Size = new Size(202, 202);
            this._colorUI.TabIndex = 0;
            this._colorUI.ColorSelected += new System.EventHandler(this.ColorUI_ColorSelected);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(_colorUI);
            this.Name = "ColorControl";
            this.Size = new System.Drawing.Size(202, 202);
            this.ResumeLayout(false);
        }
    }
}
