/*
 * Lays out, draws and hit-tests a row of tabs painted onto an owner control. RecalcPageInfo
 * measures each name with the owner's graphics, places the tabs left to right inside ClientRect,
 * and enlarges the active one. Setting ClientRect, Font or ActiveTab to a new value redoes that
 * layout, and changing ActiveTab also raises TabChanged with the old and new tabs. Draw then
 * paints the tabs and a frame whose top line breaks under the active tab.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.Drawing;
	using System.Collections;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	public class TabPageInfo {
		public string tabName;
		public Rectangle tabRect;
		public bool active;
		/// <summary>
		/// Cleared on the side of a tab that touches the active tab, whose enlarged rectangle
		/// covers that edge.
		/// </summary>
		public bool canDrawLeftEdge;
		public bool canDrawRightEdge;
		public TabPageInfo() {
			tabName = String.Empty;
			tabRect = Rectangle.Empty;
			active = false;
			canDrawLeftEdge = true;;
			canDrawRightEdge = true;
		}
	}
	internal class TabControl {
		ArrayList tabs;
		Font font;
		Rectangle rect;
		TabPageInfo activeTab;
		System.Windows.Forms.Control ownerContainer;
		public event TabChangedEventHandler TabChanged;
		internal TabControl(System.Windows.Forms.Control container) {
			tabs = new ArrayList();
			font = new Font("Microsoft Sans Serif", 8);
			rect = Rectangle.Empty;
			activeTab = null;
			TabChanged = null;
			ownerContainer = container;
		}
		internal void AddTab(string tabName) {
			TabPageInfo tpInfo = new TabPageInfo();
			tpInfo.tabName = tabName;
			tabs.Add(tpInfo);
			// Every add points the field at the first tab without going through the setter, so no
			// layout, active flag or TabChanged follows, and rectangles stay empty until a layout
			// runs.
			activeTab = tabs[0] as TabPageInfo;
		}
		internal TabPageInfo this[string tabName] {
			get {
				foreach(TabPageInfo tpInfo in tabs)
					if(tpInfo.tabName == tabName) return tpInfo;
				return null;
			}
		}
		#region HitTest
		internal TabPageInfo CalcHitTest(Point pt) {
			foreach(TabPageInfo tpInfo in tabs) {
				Rectangle rect = tpInfo.tabRect;
				// Narrows the side hidden under the active tab by 3 px, so a point in the overlap
				// falls to the active tab.
				if(!tpInfo.canDrawLeftEdge) {
					rect.X += 3;
					rect.Width -= 3;
				}
				if(!tpInfo.canDrawRightEdge) {
					rect.Width -= 3;
				}
				if(rect.Contains(pt)) return tpInfo;
			}
			return null;
		}
		#endregion
		# region Draw Methods
		internal void DrawTab(Graphics g, TabPageInfo tp, Pen forePen, Pen backPen) {
			if(tp.canDrawLeftEdge) {
				g.DrawLine(forePen, new Point(tp.tabRect.Left, tp.tabRect.Bottom),
					new Point(tp.tabRect.Left, tp.tabRect.Top+4));
				g.DrawArc(forePen, tp.tabRect.Left, tp.tabRect.Top, 6, 6, 180, 90);
			}
			if(tp.canDrawRightEdge) {
				g.DrawLine(SystemPens.ControlDark, new Point(tp.tabRect.Right-2, tp.tabRect.Bottom),
					new Point(tp.tabRect.Right-2, tp.tabRect.Top+2));
				g.DrawLine(SystemPens.WindowFrame, new Point(tp.tabRect.Right-1, tp.tabRect.Bottom),
					new Point(tp.tabRect.Right-1, tp.tabRect.Top+3));
				g.DrawLine(SystemPens.WindowFrame, new Point(tp.tabRect.Right-2, tp.tabRect.Top+1),
					new Point(tp.tabRect.Right-1, tp.tabRect.Top+2));
			}
			g.DrawLine(forePen, new Point(tp.tabRect.Left+2, tp.tabRect.Top),
				new Point(tp.tabRect.Right-3, tp.tabRect.Top));
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			XPaint.Graphics.DrawString(g, tp.tabName, Font, Brushes.Black, Rectangle.Inflate(tp.tabRect, -3, -3), sf);
		}
		internal void DrawTabs(Graphics g) {
			Pen forePen = SystemPens.ControlLightLight;
			Pen backPen = SystemPens.ControlDarkDark;
			foreach(TabPageInfo tp in tabs)
				DrawTab(g, tp, forePen, backPen);
			// Line to edge of TabControl ~
			Rectangle rect = Rectangle.Inflate(this.rect, -1, -1);
			// These lines rely on the active tab that AddTab sets. The baseline is drawn on both
			// sides of the active tab but not under it, followed by the left, bottom and right
			// sides of the page frame.
			if(tabs.Count > 0) {
				g.DrawLine(forePen, new Point(rect.Left, ActiveTab.tabRect.Bottom),
					new Point(ActiveTab.tabRect.Left, ActiveTab.tabRect.Bottom));
				g.DrawLine(forePen, new Point(ActiveTab.tabRect.Right, ActiveTab.tabRect.Bottom),
					new Point(rect.Right-1, ActiveTab.tabRect.Bottom));
				g.DrawLine(forePen, new Point(rect.Left, ActiveTab.tabRect.Bottom), new Point(rect.Left, rect.Bottom-1));
				g.DrawLine(backPen, new Point(rect.Left+1, rect.Bottom-1),
					new Point(rect.Right-1, rect.Bottom-1));
				g.DrawLine(backPen, new Point(rect.Right-1, ActiveTab.tabRect.Bottom+1),
					new Point(rect.Right-1, rect.Bottom-1));
			}
		}
		internal void Draw(Graphics g) {
			DrawTabs(g);
		}
		#endregion
		internal void RecalcPageInfo() {
			using(Graphics g = ownerContainer.CreateGraphics()) {
				SizeF sz = SizeF.Empty;
				Rectangle rect = Rectangle.Inflate(this.rect, -1, -1);
				int left = rect.Left + 2;
				int top = rect.Top + 2;
				int activeIndex = -1;
				for(int i = 0; i < tabs.Count; i++) {
					TabPageInfo tp = tabs[i] as TabPageInfo;
					sz = g.MeasureString(tp.tabName, Font);
					// Each tab is its text size plus 8 px: a name measuring 40 by 13 gives 48 by
					// 21, and the next tab starts 48 px further right.
					tp.tabRect = new Rectangle(left, top, (int)sz.Width + 8, (int)sz.Height + 8);
					tp.canDrawLeftEdge = true;
					tp.canDrawRightEdge = true;
					left += (int)sz.Width + 8;
					if(tp == activeTab) {
						activeIndex = i;
						// The active tab grows 2 px to each side and 2 px upward while its bottom
						// stays level with the others, so 48 by 21 becomes 52 by 23. Its neighbors
						// lose the edge it overlaps.
						tp.tabRect.Inflate(2, 2);
						tp.tabRect.Height -= 2;
						if(i > 0)(tabs[i-1] as TabPageInfo).canDrawRightEdge = false;
					}
					if(i > 0 && i - 1 == activeIndex) tp.canDrawLeftEdge = false;
				}
			}
		}
		#region Control's methods without event's codes
		#region Next/Prev
		internal void Next() {
			if(tabs.Count < 2 || ActiveTab == null) return;
			int activeIndex = tabs.IndexOf(ActiveTab);
			// Wraps around: with 3 tabs, Next from index 2 goes to 0, and Prev from 0 goes to 2.
			activeIndex = (activeIndex + 1) % tabs.Count;
			ActiveTab = tabs[activeIndex] as TabPageInfo;
		}
		internal void Prev() {
			if(tabs.Count < 2 || ActiveTab == null) return;
			int activeIndex = tabs.IndexOf(ActiveTab);
			activeIndex = (tabs.Count + activeIndex - 1) % tabs.Count;
			ActiveTab = tabs[activeIndex] as TabPageInfo;
		}
		# endregion
		#endregion
		protected virtual void DoTabChanged(TabPageInfo tpiOld, TabPageInfo tpiNew) {
			if(TabChanged != null) TabChanged(tpiOld, tpiNew);
		}
		# region Properties
		internal Rectangle ClientRect {
			get { return rect; }
			set {
				if(rect != value) {
					rect = value;
					RecalcPageInfo();
				}
			}
		}
		internal Font Font {
			get { return font; }
			set {
				if(font != value) {
					font = value;
					RecalcPageInfo();
				}
			}
		}
		internal TabPageInfo ActiveTab {
			get { return activeTab; }
			set {
				// Clears the old active flag, sets the new one, redoes the layout and only then
				// notifies, so handlers see the new layout.
				if(activeTab != value) {
					if(activeTab != null) activeTab.active = false;
					TabPageInfo oldTab = activeTab;
					activeTab = value;
					if(activeTab != null) activeTab.active = true;
					RecalcPageInfo();
					DoTabChanged(oldTab, activeTab);
				}
			}
		}
		internal Size MinSize {
			get {
				// Spans from the first tab's left edge to the last tab's right edge, using the
				// last computed layout; the height is the first tab's.
				if(tabs.Count == 0) return Size.Empty;
				TabPageInfo tabBeg = (TabPageInfo)tabs[0];
				return new Size(((TabPageInfo)tabs[tabs.Count - 1]).tabRect.Right - tabBeg.tabRect.Left,
					tabBeg.tabRect.Height);
			}
		}
		#endregion
	}
}
