/*
 * A fixed-size dialog with no minimize or maximize box, centered on its parent, showing its
 * resource icon.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace GarroNia
{
	public class SupportForm : Form
	{
        //
        // SupportForm constructor.
        //
        public SupportForm()		
		{
			InitializeComponent();
		}

        private void InitializeComponent()
		{
			var resources = new System.Resources.ResourceManager(typeof(SupportForm));
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(290, 270);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SupportForm";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "SupportForm";
		}
	}
}
