/*
 * Provides a frame that pairs a property grid with a top control panel and a left panel beside a
 * splitter, plus small argument and init holder types. When the grid's selection changes, the
 * frame looks up the site of the first selected component. If it finds one, it gives the grid a
 * MySite wrapper that forwards only IDesignerHost requests, adds the events tab and shows the
 * events button. Right clicks on the grid are passed on as a menu request, and disposing clears
 * the grid's selection.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DevExpress.Utils.Frames {
	#region RefreshWizardEventArgs
	public class RefreshWizardEventArgs : EventArgs {
		public string Name { get { return name; } set { name = value; } }
		public string Condition { get { return condition; } set { condition = value; } }
		
		protected string name = "";
		protected string condition = "";
		
		public RefreshWizardEventArgs(string _name, string _condition) {
			name = _name;
			condition = _condition;
		}
	}
	#endregion
	
	#region XtraFrameBaseInit
	public class XtraFrameBaseInit {

		public XtraFrameBaseInit() : this(null, "", null){}
		public XtraFrameBaseInit(string s, Bitmap img) : this(null, s, img){}
		public XtraFrameBaseInit(object obj, string s, Bitmap img) {
			editingObject = obj;
			caption = s;
			imgBitmap = img;
		}
		object editingObject;
		public object EditingObject { get { return editingObject; } set { editingObject = value; } }
		string caption;
		public string Caption { get { return caption; } }
		Bitmap imgBitmap;
		public Bitmap ImgBitmap { get { return imgBitmap; } }
	}

	#endregion
	#region XtraPGFrame
	public class XtraPGFrame : XtraFrame {
		private System.Windows.Forms.Splitter splMain;
		public PropertyGrid pgMain;
		public Panel pnlControl;

		public XtraPGFrame() : this(0){}
		/// <summary>
		/// InitializeComponent must run first, because it creates pgMain as a MyPropertyGrid, which
		/// the handler hookup and the cast below need; the false value set here replaces the true
		/// set there.
		/// </summary>
		public XtraPGFrame(int i) : base(i) {
			InitializeComponent();
			pgMain.SelectedObjectsChanged += new EventHandler(OnPropertyGridSelectedObjectChanged);
			pgMain.CommandsVisibleIfAvailable = false;
			((MyPropertyGrid)pgMain).DrawFlat = true;
			HavePG = true;
		}
		
		#region Implementation
		/// <summary>
		/// The old site is cleared first, so a selection with no sited component leaves the grid
		/// with no site and no designer services.
		/// </summary>
		protected virtual void UpdatePropertyGridSite() {
			pgMain.Site = null;
			IServiceProvider sp = GetPropertyGridServiceProvider();
			if(sp != null) {
				pgMain.Site = new MySite(sp, pgMain);
				pgMain.PropertyTabs.AddTabType(typeof(EventsTab));
			}
		}
		/// <summary>
		/// Uses the first of several selected objects, otherwise the single one; it returns null
		/// when nothing is selected or the object is not a Component, and the Site itself may be
		/// null.
		/// </summary>
		protected virtual IServiceProvider GetPropertyGridServiceProvider() {
			object pobj = null;
			if(pgMain.SelectedObjects != null && pgMain.SelectedObjects.Length > 0) pobj = pgMain.SelectedObjects[0];
			else pobj = pgMain.SelectedObject;
			if(pobj is Component) return ((Component)pobj).Site;
			return null;
		}
		protected virtual void OnPropertyGridSelectedObjectChanged(object sender, EventArgs e) {
			UpdatePropertyGridSite();
			((MyPropertyGrid)pgMain).ShowEvents(true);
		}
		
		/// <summary>
		/// Exceptions from assigning the array are swallowed, so callers never see them; a null
		/// array clears the selection instead.
		/// </summary>
		protected virtual void ShowCollectionProperties(object[] obj) {
			if(obj != null) {
				try {
					pgMain.SelectedObjects = obj;
				}
				catch{}
			} else {
				pgMain.SelectedObject = null;
			}
		}
		protected virtual void ShowProperties(object obj) {
			pgMain.SelectedObject = obj;
		}
		
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				pgMain.SelectedObject = null;
			}
			base.Dispose( disposing );
		}

		public class MySite : ISite, IServiceProvider {
			IServiceProvider sp;
			IComponent comp;
			public MySite(IServiceProvider sp, IComponent comp) {
				this.sp = sp;
				this.comp = comp;	
			}
			#region ISite Members

			IComponent ISite.Component {
				get {
					return comp;
				}
			}

			IContainer ISite.Container {
				get {
					return null;
				}
			}

			bool ISite.DesignMode {
				get {
					return false;
				}
			}

			string ISite.Name {
				get {
					return null;
				}
				set {
				}
			}

			#endregion

			#region IServiceProvider Members

			/// <summary>
			/// Only IDesignerHost requests reach the wrapped provider; every other service type
			/// gets null.
			/// </summary>
			object IServiceProvider.GetService(Type t) {
				if(t.Equals(typeof(IDesignerHost))) return sp.GetService(t);
				return null;
			}

			#endregion
		}
		#endregion
		#region Control
		private void InitializeComponent() {
			this.pgMain = new MyPropertyGrid();
			this.pnlControl = new Panel();
			this.splMain = new Splitter();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlMain.Location = new System.Drawing.Point(0, 56);
			this.pnlMain.Size = new System.Drawing.Size(160, 220);
			// 
			// pgMain
			// 
			this.pgMain.CommandsVisibleIfAvailable = true;
			this.pgMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pgMain.HelpVisible = false;
			this.pgMain.LargeButtons = false;
			this.pgMain.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgMain.Location = new System.Drawing.Point(163, 56);
			this.pgMain.Name = "pgMain";
			this.pgMain.Size = new System.Drawing.Size(237, 220);
			this.pgMain.TabIndex = 2;
			this.pgMain.Text = "PropertyGrid";
			// 
			// this.pgMain.ViewBackColor
			// 
			this.pgMain.ViewBackColor = System.Drawing.SystemColors.Window;
			// 
			// this.pgMain.ViewForeColor
			// 
			this.pgMain.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.pgMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pgMain_MouseDown);
			// 
			// pnlControl
			// 
			this.pnlControl.Dock = DockStyle.Top;
			this.pnlControl.Location = new System.Drawing.Point(0, 24);
			this.pnlControl.Name = "pnlControl";
			this.pnlControl.Size = new System.Drawing.Size(400, 32);
			this.pnlControl.TabIndex = 0;
			// 
			// splMain
			// 
			this.splMain.Location = new System.Drawing.Point(160, 56);
			this.splMain.MinExtra = 170;
			this.splMain.MinSize = 150;
			this.splMain.Name = "splMain";
			this.splMain.Size = new System.Drawing.Size(3, 220);
			this.splMain.TabIndex = 3;
			this.splMain.TabStop = false;
			// 
			// XtraPGFrame
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.pgMain, this.splMain, this.pnlMain, this.pnlControl, this.lbCaption});
			this.Name = "XtraPGFrame";
			this.ResumeLayout(false);
		}
		#endregion

		public void pgMain_MouseDown(object sender, MouseEventArgs e) {
			if(e.Button == MouseButtons.Right) RaiseShowPGMenu(sender, e);
		}
	}
	#endregion
}
