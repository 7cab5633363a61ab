/*
 * A record navigation bar: a toolbar of first, previous, next, last, end-edit and cancel-edit
 * buttons beside a label that shows the position through CaptionFormat, acting on a
 * BindingManagerBase. The manager's PositionChanged event reruns lbRecordCaption, which rewrites
 * the label and enables buttons by position. A click first raises DBNavigatorButtonClick; unless a
 * handler sets Handled, the bar acts by the button's image index and then raises DBNavigatorClick.
 * Tooltips and the default caption follow the active Localizer through a static ActiveChanged
 * subscription that Dispose removes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls {
	public class DBNavigatorBar : Control {
		#region Members
		/// <summary>
		/// Refreshed on each localization change, but captionFormat copies it only once, in the
		/// constructor.
		/// </summary>
		private string defaultCaptionFormat;
		private string captionFormat;
		private BindingManagerBase bindingManager;
		private MyLabel lbRecord;
        private System.Windows.Forms.ToolBar tlbNavigator;

		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		public event System.EventHandler RefreshButtonsStatus;
		
		public event DBNavigatorButtonClickEventHandler DBNavigatorButtonClick;
		public event EventHandler DBNavigatorClick;

		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Localizer.ActiveChanged is static, so the handler must be removed or the control
				// stays referenced.
				Localizer.ActiveChanged -= new EventHandler(LocalizatorChanged);
			}
			base.Dispose(disposing);
		}
        protected virtual void LocalizatorChanged(object sender, EventArgs e) {
			defaultCaptionFormat = Localizer.Active.GetLocalizedString(StringId.DbNavigatorDefaultCaptionFormat);
			if(toolBarButton5 != null)
				toolBarButton5.ToolTipText = Localizer.Active.GetLocalizedString(StringId.OK);
			if(toolBarButton4 != null)
				toolBarButton4.ToolTipText = Localizer.Active.GetLocalizedString(StringId.DbNavigatorLastRecordButtonCaption);
			if(toolBarButton6 != null)
				toolBarButton6.ToolTipText = Localizer.Active.GetLocalizedString(StringId.Cancel);
			if(toolBarButton1 != null)
				toolBarButton1.ToolTipText = Localizer.Active.GetLocalizedString(StringId.DbNavigatorFirstRecordButtonCaption);
			if(toolBarButton3 != null)
				toolBarButton3.ToolTipText = Localizer.Active.GetLocalizedString(StringId.DbNavigatorNextButtonCaption);
			if(toolBarButton2 != null)
				toolBarButton2.ToolTipText = Localizer.Active.GetLocalizedString(StringId.DbNavigatorPreviousButtonCaption);
		}
		public DBNavigatorBar() : this(null) {
		}
		
		public DBNavigatorBar(BindingManagerBase bm) {
			// InitializeComponent must run before LocalizatorChanged so the buttons exist to
			// receive tooltips. With a null manager the setter skips its caption update, so the
			// explicit lbRecordCaption call sets the empty text and disables every button.
			Localizer.ActiveChanged += new EventHandler(LocalizatorChanged);
			InitializeComponent();
			LocalizatorChanged(null, EventArgs.Empty);
			captionFormat = defaultCaptionFormat;
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, false);
			BindingManager = bm;
			lbRecordCaption();
		}


		private void PositionChanged(object sender, EventArgs e) {
			lbRecordCaption();
		}

		
		public void RefreshCaption() {
			lbRecordCaption();
		}

		
		public void AddButton(System.Drawing.Image img) {
			AddButton(img, null);
		}

		/// <summary>
		/// A null image adds nothing. The new button's ImageIndex is the last image slot, and the
		/// click switch has cases only for indexes 0 to 5.
		/// </summary>
		public void AddButton(System.Drawing.Image img, String s) {
			if(img == null) return;
			ToolBarButton btn = new ToolBarButton();
			imageList1.Images.Add(img);
			btn.ImageIndex = imageList1.Images.Count - 1; 
			if(s != null) btn.ToolTipText = s;
			tlbNavigator.Buttons.Add(btn);
		}


		internal bool ShouldserializeCaptionFormat() {
			// Reports the caption format as worth serializing only when it differs from the
			// localized default.
			return (CaptionFormat != defaultCaptionFormat);
		}

		public String CaptionFormat {
			get {
				return captionFormat; 
			}
			set {
				captionFormat = value;
				try {
					this.lbRecordCaption();
				}
				catch {}
			}
		}

		
		[System.ComponentModel.DefaultValue(null),
		Browsable(false)]
		public BindingManagerBase BindingManager {
			get {
				return bindingManager;
			}
			set {
				// Assigning the same manager again is ignored, which keeps PositionChanged from
				// being subscribed twice.
				if(bindingManager != value) {
					if(bindingManager != null)
						bindingManager.PositionChanged -= new EventHandler(PositionChanged);
					bindingManager = value;
					try {
						lbRecordCaption();
					}
					catch {}
					if(bindingManager != null)
						bindingManager.PositionChanged += new EventHandler(PositionChanged);
				}

			}
		}




		#region Control -- View + Layout
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DBNavigatorBar));
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.lbRecord = new DevExpress.XtraEditors.Controls.MyLabel();
			this.tlbNavigator = new System.Windows.Forms.ToolBar();
			this.SuspendLayout();
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 4;
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 3;
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 5;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			// 
			// lbRecord
			// 
			this.lbRecord.BackColor = System.Drawing.SystemColors.Window;
			this.lbRecord.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbRecord.Location = new System.Drawing.Point(112, 0);
			this.lbRecord.Name = "lbRecord";
			this.lbRecord.Size = new System.Drawing.Size(96, 16);
			this.lbRecord.TabIndex = 4;
			this.lbRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tlbNavigator
			// 
			this.tlbNavigator.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tlbNavigator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tlbNavigator.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButton1,
            this.toolBarButton2,
            this.toolBarButton3,
            this.toolBarButton4,
            this.toolBarButton5,
            this.toolBarButton6});
			this.tlbNavigator.Divider = false;
			this.tlbNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlbNavigator.DropDownArrows = true;
			this.tlbNavigator.ImageList = this.imageList1;
			this.tlbNavigator.Name = "tlbNavigator";
			this.tlbNavigator.ShowToolTips = true;
			this.tlbNavigator.Size = new System.Drawing.Size(248, 38);
			this.tlbNavigator.TabIndex = 3;
			this.tlbNavigator.Wrappable = false;
			this.tlbNavigator.Resize += new System.EventHandler(this.tlbNavigator_Resize);
			this.tlbNavigator.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbNavigator_ButtonClick);
			// 
			// DBNavigatorBar
			// 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbRecord,
            this.tlbNavigator});
			this.Size = new System.Drawing.Size(248, 24);
			this.Resize += new System.EventHandler(this.DBNavigatorBar_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		#region Control  -- Controller

		private void lbRecordCaption() {
			if (bindingManager != null) {
				// Positions are shown 1-based: Position 0 with Count 5 and the format "{0} of {1}"
				// gives "1 of 5", with first and previous disabled and next and last enabled.
				int temp = bindingManager.Position + 1;
				try {
					lbRecord.Text = String.Format(CaptionFormat, temp.ToString(), bindingManager.Count.ToString());
				}
				catch {}			
				tlbNavigator.Buttons[0].Enabled = bindingManager.Position != 0;
				tlbNavigator.Buttons[3].Enabled = bindingManager.Position != bindingManager.Count - 1;
				tlbNavigator.Buttons[1].Enabled = tlbNavigator.Buttons[0].Enabled;
				tlbNavigator.Buttons[2].Enabled = tlbNavigator.Buttons[3].Enabled;
				// Buttons from index 4 on, the edit buttons and any added ones, are always enabled
				// while a manager is set.
				for(int i = 4; i < tlbNavigator.Buttons.Count; i++) tlbNavigator.Buttons[i].Enabled = true;

			}
			else {
				lbRecord.Text = Localizer.Active.GetLocalizedString(StringId.DbNavigatorEmptyRecord);
				for(int i = 0; i < tlbNavigator.Buttons.Count; i++) tlbNavigator.Buttons[i].Enabled = false;
			}
			// Raised after every recompute, so subscribers can change button states after this
			// method has set them.
			if(RefreshButtonsStatus != null) RefreshButtonsStatus(this, new EventArgs());
		}


		private void RaiseDBNavigatorButtonClickHeader(ToolBarButton btn, DBNavigatorButtonClickEventArgs e) {
			if(DBNavigatorButtonClick != null) DBNavigatorButtonClick(btn, e);
		}

		private void tlbNavigator_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
			DBNavigatorButtonClickEventArgs button = new DBNavigatorButtonClickEventArgs();
			RaiseDBNavigatorButtonClickHeader(e.Button, button);
			// A handler that sets Handled suppresses both the built-in action and
			// DBNavigatorClick.
			if(button.Handled) return;
			if (bindingManager != null) lbRecord.Focus();
			switch (e.Button.ImageIndex) {
				case 1://back
					bindingManager.Position--;
					break;
				case 2://next
					bindingManager.Position++;
					break;
				case 3://last
					bindingManager.Position = bindingManager.Count;
					break;
				case 4:
					bindingManager.EndCurrentEdit();
					break;
				case 5:
					bindingManager.CancelCurrentEdit();
					break;
				case 0: //first
					bindingManager.Position = 0;
					break;
			}
			if(DBNavigatorClick != null) DBNavigatorClick(this, EventArgs.Empty);
		}
		#endregion

		private void lbRecord_SetSize() {
			int pd = 3;
			this.Height = tlbNavigator.Height;
			// The label starts after all buttons, plus 1 px per button and 3 px padding: 6 buttons
			// 23 px wide give 6*23 + 6 + 3 = 147.
			lbRecord.Left = tlbNavigator.ButtonSize.Width * tlbNavigator.Buttons.Count + tlbNavigator.Buttons.Count + pd;
			lbRecord.Width = Width - lbRecord.Left - pd;
			lbRecord.Top = tlbNavigator.Top + pd;
			lbRecord.Height = tlbNavigator.Height - pd * 2;
		}

		private void DBNavigatorBar_Resize(object sender, EventArgs e) {
			lbRecord_SetSize();
		}

		private void tlbNavigator_Resize(object sender, System.EventArgs e) {
			lbRecord_SetSize();
		}
	}

	[ToolboxItem(false)]
	internal class MyLabel : Label {
		protected override void OnPaint(PaintEventArgs e) {
			// Draws the text on one line, centered vertically and ending in an ellipsis if it is
			// too long.
			StringFormat f = new StringFormat();
			f.LineAlignment = StringAlignment.Center;
			f.Trimming = StringTrimming.EllipsisCharacter;
			f.FormatFlags |= StringFormatFlags.NoWrap;
			e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), ClientRectangle, f);
		}
	}

}
