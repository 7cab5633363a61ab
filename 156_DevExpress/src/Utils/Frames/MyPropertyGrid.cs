/*
 * A PropertyGrid subclass, hidden from the toolbox, that makes the grid's protected toolbar
 * members public so other code can switch the events button and flat toolbar drawing; it also owns
 * a components container that it disposes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace DevExpress.Utils.Frames {
	[ToolboxItem(false)]
	public class MyPropertyGrid : PropertyGrid {
		private System.ComponentModel.Container components = null;

		public MyPropertyGrid() {
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		protected virtual void ShowContextMenu() {
			if(Site == null) return;
			IMenuCommandService ms = (IMenuCommandService)Site.GetService(typeof(IMenuCommandService));
		}
		protected override void WndProc(ref Message msg) {
			base.WndProc(ref msg);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			// 
			// MyPropertyGrid
			// 
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		/// <summary>
		/// Passes straight to the protected ShowEventsButton, so outside code can show or hide the
		/// events tab button.
		/// </summary>
		public void ShowEvents(bool show) {
			ShowEventsButton(show);
		}
		public bool DrawFlat {
			get { return DrawFlatToolbar; }
			set { DrawFlatToolbar = value; }
		}
	}
}
