// Stand-in, written for this project: the list box of the ComboBox drop-down (ListBoxControl),
// its scroll bar, the drop shadows of popups, the MemoEx and Color popups and the editor manager's
// item list, written from how the project's editor code uses them. The controls stay real Windows
// Forms controls. Not the vendor's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Persistent;

namespace DevExpress.XtraEditors.Controls {
	public delegate void RefreshFocusEventHandler(EventArgs e);

	// Shows the items of a ComboBox; a click or Enter picks an item and Escape closes without one.
	[ToolboxItem(false)]
	public class ListBoxControl : ListBox {
		protected bool pauseRefresh;
		DevExpress.XtraEditors.ComboBox editor;
		public event CloseUpEventHandler CloseUp;
		public event RefreshFocusEventHandler RefreshFocus;

		public ListBoxControl() {
			IntegralHeight = false;
			BorderStyle = BorderStyle.None;
		}
		// The combo box whose items are listed.
		public DevExpress.XtraEditors.ComboBox Editor {
			get { return editor; }
			set {
				editor = value;
				RefreshProperties();
			}
		}
		protected PersistentComboBox Properties { get { return editor == null ? null : editor.Properties; } }
		// Loads the items and the font of the combo box.
		protected virtual void RefreshProperties() {
			if(pauseRefresh || Properties == null) return;
			BeginUpdate();
			try {
				Items.Clear();
				foreach(object item in Properties.Items) Items.Add(item);
				if(Properties.Style != null && Properties.Style.Font != null) Font = Properties.Style.Font;
			} finally {
				EndUpdate();
			}
			RecalcSize();
			RefreshSelection();
		}
		// The width the widest item needs.
		protected virtual int CalcMinWidth() {
			int w = 0;
			using(Graphics g = CreateGraphics()) {
				foreach(object item in Items) w = Math.Max(w, (int)g.MeasureString(GetItemText(item), Font).Width + 6);
			}
			if(Items.Count > RowsCount) w += SystemInformation.VerticalScrollBarWidth;
			return w;
		}
		// The number of rows shown at once.
		public virtual int RowsCount {
			get {
				int rows = Properties == null ? 7 : Properties.DropDownRows;
				return Math.Max(1, Math.Min(rows, Items.Count));
			}
		}
		// Sizes the list to its row count and widest item.
		public void RecalcSize() {
			Height = RowsCount * Math.Max(1, ItemHeight) + 2;
			int minWidth = CalcMinWidth();
			if(Width < minWidth) Width = minWidth;
		}
		// Selects the item the combo box shows.
		public void RefreshSelection() {
			if(editor == null) return;
			int index = editor.SelectedIndex;
			if(index >= 0 && index < Items.Count) SelectedIndex = index;
			else if(Items.Count > 0) ClearSelected();
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(e.Button != MouseButtons.Left) return;
			int index = IndexFromPoint(e.X, e.Y);
			if(index < 0) return;
			SelectedIndex = index;
			RaiseCloseUp(true);
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			if(e.KeyCode == Keys.Enter) { RaiseCloseUp(true); e.Handled = true; return; }
			if(e.KeyCode == Keys.Escape) { RaiseCloseUp(false); e.Handled = true; return; }
			base.OnKeyDown(e);
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			if(RefreshFocus != null) RefreshFocus(e);
		}
		void RaiseCloseUp(bool accept) {
			if(CloseUp != null) CloseUp(this, new CloseUpEventArgs(SelectedItem, accept));
		}
	}

	[ToolboxItem(false)]
	public class XtraVScrollBar : VScrollBar {
		QueryXPThemeSupportEventArgs themeArgs = new QueryXPThemeSupportEventArgs();
		public event QueryXPThemeSupportEventHandler QueryXPThemeSupport;
		// The theme setting the owner gives the bar.
		public DevExpress.Utils.XPThemeSupport RaiseQueryXPThemeSupport() {
			themeArgs.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Default;
			if(QueryXPThemeSupport != null) QueryXPThemeSupport(this, themeArgs);
			return themeArgs.XPThemeSupport;
		}
	}

	// Drop shadows of popup windows. Layered shadow windows are not made here, so popups show no
	// shadow; the lists stay empty.
	public static class Shadow {
		public const int DefaultShadowSize = 4;
		public static void CreateShadows(ArrayList shadows, int size, bool show, Control owner, Rectangle editorBounds) {
			if(!show) HideShadows(shadows);
		}
		public static void HideShadows(ArrayList shadows) {
			foreach(Control c in shadows) c.Visible = false;
		}
		public static void DestroyShadows(ArrayList shadows) {
			foreach(Control c in shadows) c.Dispose();
			shadows.Clear();
		}
	}

	// The drop-down of a MemoExEdit: a multi-line text box over the popup's content area; OK
	// stores its text as the editor's value.
	public class MemoExPopup : BlobPopup {
		TextBox memo;
		public MemoExPopup(PopupBase be) : base(be) { }
		PersistentMemoExEdit MemoProperties { get { return editor.Properties as PersistentMemoExEdit; } }
		protected override void InitializeComponent() {
			base.InitializeComponent();
			memo = new TextBox();
			memo.Multiline = true;
			memo.BorderStyle = BorderStyle.None;
			PersistentMemoExEdit p = MemoProperties;
			if(p != null) {
				memo.WordWrap = p.WordWrap;
				memo.AcceptsReturn = p.AcceptsReturn;
				memo.AcceptsTab = p.AcceptsTabs;
				memo.ScrollBars = p.ScrollBars;
			}
			memo.TextChanged += new EventHandler(OnMemoTextChanged);
			memo.KeyDown += new KeyEventHandler(OnMemoKeyDown);
			Controls.Add(memo);
			LayoutChanged();
		}
		void OnMemoTextChanged(object sender, EventArgs e) { btnOk.Enabled = !editor.Properties.ReadOnly; }
		void OnMemoKeyDown(object sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Escape) { OnClickCancel(sender, e); e.Handled = true; }
			else if(e.KeyCode == Keys.Enter && e.Control) { OnClickOk(sender, e); e.Handled = true; }
		}
		public override void ShowPopup() {
			object value = editor.EditValue;
			memo.Text = value == null || value is DBNull ? string.Empty : value.ToString();
			memo.ReadOnly = editor.Properties.ReadOnly;
			base.ShowPopup();
			memo.Focus();
		}
		protected override void LayoutChanged() {
			base.LayoutChanged();
			if(memo != null) memo.Bounds = ImageRect;
		}
		protected override void PaintImageRect(Graphics g) { }
		protected override void OnClickOk(object sender, EventArgs e) {
			editor.EditValueCore = memo.Text;
			base.OnClickOk(sender, e);
		}
	}

	// The drop-down of a ColorEdit: a palette of the custom colours and lists of the web and the
	// system colours; picking a colour stores it as the editor's value.
	public class ColorPopup : PopupBaseControl {
		TabControl tabs;
		Panel customPanel;
		ColorListBox webList, systemList;
		Color picked = Color.Empty;
		const int Cell = 18, Columns = 8, Rows = 2;
		public ColorPopup(PopupBase be) : base(be) { }
		PersistentColorEdit ColorProperties { get { return editor.Properties as PersistentColorEdit; } }
		protected override void InitializeComponent() {
			base.InitializeComponent();
			tabs = new TabControl(this);
			tabs.AddTab(Localizer.Active.GetLocalizedString(StringId.ColorTabCustom));
			tabs.AddTab(Localizer.Active.GetLocalizedString(StringId.ColorTabWeb));
			tabs.AddTab(Localizer.Active.GetLocalizedString(StringId.ColorTabSystem));
			tabs.TabChanged += new TabChangedEventHandler(OnTabChanged);
			customPanel = new Panel();
			customPanel.Paint += new PaintEventHandler(OnCustomPaint);
			customPanel.MouseUp += new MouseEventHandler(OnCustomMouseUp);
			webList = CreateList();
			foreach(KnownColor kc in Enum.GetValues(typeof(KnownColor))) {
				Color c = Color.FromKnownColor(kc);
				if(!c.IsSystemColor) webList.Items.Add(new ColorListBoxItem(c, c.Name));
			}
			systemList = CreateList();
			foreach(KnownColor kc in Enum.GetValues(typeof(KnownColor))) {
				Color c = Color.FromKnownColor(kc);
				if(c.IsSystemColor) systemList.Items.Add(new ColorListBoxItem(c, c.Name));
			}
			Controls.Add(customPanel);
			Controls.Add(webList);
			Controls.Add(systemList);
			Size = new Size(Columns * Cell + 20, 200);
			LayoutParts();
		}
		ColorListBox CreateList() {
			ColorListBox list = new ColorListBox();
			list.Visible = false;
			list.MouseUp += new MouseEventHandler(OnListMouseUp);
			list.KeyDown += new KeyEventHandler(OnListKeyDown);
			return list;
		}
		void LayoutParts() {
			if(tabs == null) return;
			Rectangle r = ClientRectangle;
			r.Inflate(-BorderWidth, -BorderWidth);
			tabs.ClientRect = r;
			Rectangle page = new Rectangle(r.X + 3, r.Y + tabs.MinSize.Height + 4, Math.Max(0, r.Width - 6), Math.Max(0, r.Height - tabs.MinSize.Height - 7));
			customPanel.Bounds = page;
			webList.Bounds = page;
			systemList.Bounds = page;
			ShowPage();
		}
		void ShowPage() {
			int index = 0;
			for(int i = 0; i < 3; i++) if(tabs.ActiveTab == TabAt(i)) index = i;
			customPanel.Visible = index == 0;
			webList.Visible = index == 1;
			systemList.Visible = index == 2;
			Invalidate();
		}
		TabPageInfo TabAt(int i) {
			StringId[] ids = { StringId.ColorTabCustom, StringId.ColorTabWeb, StringId.ColorTabSystem };
			return tabs[Localizer.Active.GetLocalizedString(ids[i])];
		}
		void OnTabChanged(TabPageInfo oldTab, TabPageInfo newTab) { ShowPage(); }
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			LayoutParts();
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			if(tabs != null) tabs.Draw(e.Graphics);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			TabPageInfo tab = tabs == null ? null : tabs.CalcHitTest(new Point(e.X, e.Y));
			if(tab != null) tabs.ActiveTab = tab;
		}
		Color[] CustomColors { get { return ColorProperties == null || ColorProperties.CustomColors == null ? new Color[0] : ColorProperties.CustomColors; } }
		Rectangle CellRect(int i) { return new Rectangle(2 + (i % Columns) * Cell, 2 + (i / Columns) * Cell, Cell - 2, Cell - 2); }
		void OnCustomPaint(object sender, PaintEventArgs e) {
			Color[] colors = CustomColors;
			for(int i = 0; i < colors.Length && i < Columns * Rows; i++) {
				Rectangle r = CellRect(i);
				using(SolidBrush b = new SolidBrush(colors[i])) e.Graphics.FillRectangle(b, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
			}
		}
		void OnCustomMouseUp(object sender, MouseEventArgs e) {
			Color[] colors = CustomColors;
			for(int i = 0; i < colors.Length && i < Columns * Rows; i++) {
				if(!CellRect(i).Contains(e.X, e.Y)) continue;
				Pick(colors[i]);
				return;
			}
		}
		void OnListMouseUp(object sender, MouseEventArgs e) {
			ColorListBox list = (ColorListBox)sender;
			int index = list.IndexFromPoint(e.X, e.Y);
			if(index >= 0) Pick(((ColorListBoxItem)list.Items[index]).Color);
		}
		void OnListKeyDown(object sender, KeyEventArgs e) {
			ColorListBox list = (ColorListBox)sender;
			if(e.KeyCode == Keys.Enter && list.SelectedIndex >= 0) Pick(((ColorListBoxItem)list.Items[list.SelectedIndex]).Color);
			else if(e.KeyCode == Keys.Escape) RaiseCloseUp(false);
		}
		void Pick(Color color) {
			picked = color;
			RaiseCloseUp(true);
		}
		protected override void StoreResult() {
			if(picked.IsEmpty) return;
			((ColorEdit)editor).Color = picked;
			picked = Color.Empty;
		}
		// Repaints the custom palette after the editor's custom colours changed.
		public void RefreshCustomColors() {
			if(customPanel != null) customPanel.Invalidate();
		}
	}
}

namespace DevExpress.XtraEditors.Manager {
	// The registered editors; once ReadOnly is set, no more can be added.
	public class PersistentManagerItems : CollectionBase {
		bool readOnly;
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; } }
		public PersistentManagerItem this[int index] { get { return (PersistentManagerItem)List[index]; } }
		public int Add(PersistentManagerItem item) {
			if(readOnly) throw new NotSupportedException("The editor list is read-only.");
			return List.Add(item);
		}
		protected override void OnRemove(int index, object value) {
			if(readOnly) throw new NotSupportedException("The editor list is read-only.");
		}
	}
}
