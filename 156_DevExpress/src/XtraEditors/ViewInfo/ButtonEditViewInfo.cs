/*
 * Lays out and tracks the side buttons of a button editor. CalcCore clones the buttons from the
 * PersistentButtonEdit settings, places left buttons from the left edge of the edit area and right
 * buttons from the right, and shrinks EditRect to the gap between them. Through AddButton and
 * SetButtonState it also marks the button under the mouse as hot or pressed. Compare checks this
 * layout against another view info and adds the areas that need repainting to UpdateRegion, while
 * Assign deep-copies another view info into this one. ShowButtons, set by DetailLevelChanged,
 * decides whether any buttons are laid out.
 */
using DevExpress.XtraEditors.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.ViewInfo {
	public class ButtonEditViewInfo : TextEditViewInfo {
		/// <summary>
		/// Position in Buttons of a button forced into the pushed state whatever the mouse is
		/// doing. SetButtonState treats a match as pressed, and -1 means no button is forced.
		/// </summary>
		public virtual int ManualPressedButton { get { return manualPressedButton; } set { manualPressedButton = value; } }
		private int manualPressedButton = -1;
		/// <summary>
		/// LeftIndent and RightIndent are one-pixel strips between the edit area and the innermost
		/// button on each side. They stay Empty when there is no such button or the strip falls
		/// outside Bounds.
		/// </summary>
		public Rectangle LeftIndent;
		public Rectangle RightIndent;
		/// <summary>
		/// Both fields hold the RealId of the pressed or hot button, as set by SetButtonState, and
		/// -1 means none.
		/// </summary>
		public int PressedButtonIndex, ActiveButtonIndex;		
		public bool ShowButtons;
		/// <summary>
		/// Clones of the settings buttons laid out for this view. The array has one slot per
		/// settings button, but only buttons that fit inside Bounds are stored, so trailing slots
		/// can be null. The field is null when buttons are hidden.
		/// </summary>
		public EditorButton[] Buttons;
		protected int buttonsWidth = 0;
		public ButtonEditViewInfo(Persistent.PersistentBaseEdit persist) : base(persist) {
			PressedButtonIndex = -1;
			ActiveButtonIndex = -1;
			Buttons = null;
			ShowButtons = false;
			DetailLevel = DetailLevel.Minimum;
		}
		/// <summary>
		/// Moves the indent strips and every stored button with the base geometry, so the cached
		/// layout stays valid without running CalcCore again.
		/// </summary>
		protected override void OffsetCore(int x, int y) {
			base.OffsetCore(x, y);
			LeftIndent.Offset(x, y); RightIndent.Offset(x, y);
			for(int n = 0; Buttons != null && n < Buttons.Length; n++) if(Buttons[n] != null) Buttons[n].Offset(x, y);
		}
		/// <summary>
		/// Only Minimum and Full change ShowButtons; any other level leaves it as it was.
		/// </summary>
		protected override void DetailLevelChanged() {
			switch(DetailLevel) {
				case DetailLevel.Minimum:
					ShowButtons = false;
					break;
				case DetailLevel.Full:
					ShowButtons = true;
					break;
			}
		}
		/// <summary>
		/// Checks only the first slot, because AddButton fills slots from index 0. A null first
		/// slot therefore means no button fitted.
		/// </summary>
		protected bool HasButtons {
			get { return (Buttons != null && Buttons.Length > 0 && Buttons[0] != null);  }
		}
		/// <summary>
		/// If no layout exists yet, it first lays out against a 200x50 area. It then adds each
		/// button's width and one pixel per side that has a button, matching the indent strips, and
		/// takes the taller of the text and button heights. Example: a text fit of 60x18 with one
		/// right button 17 wide and a minimum height of 20 gives 78x20.
		/// </summary>
		protected override Size CalcBestFitCore(Graphics g) {
			if(!calculated) Calc(MouseButtons.None, Point.Empty, new Rectangle(0, 0, 200, 50));
			Size ret = base.CalcBestFitCore(g);
			if(HasButtons) {
				bool hasLeft = false, hasRight = false;
				Size s = Size.Empty;
				for(int n = 0; Buttons != null && n < Buttons.Length; n++) {
					if(Buttons[n] != null) {
						s = Buttons[n].CalcMinSize();
						ret.Height = Math.Max(ret.Height, s.Height);
						ret.Width += Buttons[n].Bounds.Width;
						if(Buttons[n].IsLeft) hasLeft = true;
						else hasRight = true;
					}
				}
				ret.Width += (hasLeft ? 1 : 0) + (hasRight ? 1 : 0);
			}
			return ret;
		}		
		public override string ToString() {
			return base.ToString() + " PressedButtonIndex: " + PressedButtonIndex.ToString() + " ActiveButtonIndex: " + ActiveButtonIndex.ToString();
		}
		/// <summary>
		/// Returns true when both arrays are null and false when only one is null or the lengths
		/// differ. Otherwise it keeps looping after a mismatch so that the old and new bounds of
		/// every changed button go into UpdateRegion. A null slot on this side counts as equal.
		/// </summary>
		protected virtual bool CompareButtons(EditorButton[] buttonsForCompare) {
			bool ret = true;
			if(Buttons == null || buttonsForCompare == null || Buttons.Length != buttonsForCompare.Length) {
				if(Buttons == null && buttonsForCompare == null) return true;
				return false;
			}
			for(int n = 0; n < Buttons.Length; n++) {
				if(Buttons[n] != null && !Buttons[n].CompareAppearance(buttonsForCompare[n])) {
					if(this.UpdateRegion != null) {
						this.UpdateRegion.Union(Buttons[n].Bounds);
						if(buttonsForCompare[n] != null) 
							this.UpdateRegion.Union(buttonsForCompare[n].Bounds);
					}
					ret = false;
				}
			}
			return ret;
		}
		/// <summary>
		/// Grows the rectangle by one pixel on each side; for example, (10,5,20,10) becomes
		/// (9,4,22,12).
		/// </summary>
		protected Rectangle ExpandRectangle(Rectangle r) {
			r.Inflate(1, 1);
			return r;
		}
		/// <summary>
		/// Returns false if anything that affects painting differs. The bounds checks skip -1 and
		/// out-of-range indices, so only real buttons add their rectangles to UpdateRegion.
		/// </summary>
		public override  bool Compare(BaseEditViewInfo viewInfo) {
			bool ret = base.Compare(viewInfo);
			ButtonEditViewInfo vi = viewInfo as ButtonEditViewInfo;
			if(vi !=null) {
				if(Buttons != null && vi.Buttons != null) {
					#region Pressed button
					EditorButton eb;
					if(PressedButtonIndex != vi.PressedButtonIndex) {
						if(UpdateRegion != null) {
							eb = vi.PressedButtonIndex >= 0 && vi.PressedButtonIndex < vi.Buttons.Length ? vi.Buttons[vi.PressedButtonIndex] : null;
							if(eb != null)
								UpdateRegion.Union(eb.Bounds);
							eb = PressedButtonIndex >= 0 && PressedButtonIndex < Buttons.Length ? Buttons[PressedButtonIndex] : null;
							if(eb != null)
								UpdateRegion.Union(eb.Bounds);
						}
						ret = false;
					}
					if(ActiveButtonIndex != vi.ActiveButtonIndex) {
						if(UpdateRegion != null) {
							eb = vi.ActiveButtonIndex >= 0 && vi.ActiveButtonIndex < vi.Buttons.Length ? vi.Buttons[vi.ActiveButtonIndex] : null;
							if(eb != null)
								UpdateRegion.Union(eb.Bounds);
							eb = ActiveButtonIndex >= 0 && ActiveButtonIndex < Buttons.Length ? Buttons[ActiveButtonIndex] : null;
							if(eb != null)
								UpdateRegion.Union(eb.Bounds);
						}
						ret = false;
					}
					#endregion Pressed button
				}
				else {
					// Reached when at least one array is null, so reference inequality means
					// exactly one side has buttons. In that case the whole control is repainted.
					if(Buttons != vi.Buttons) {
						if(UpdateRegion != null) {
							UpdateRegion.Union(Bounds);
						}
						ret = false;
					}
				}
				if(ShowButtons != vi.ShowButtons || DetailLevel != vi.DetailLevel) {
					if(UpdateRegion != null) {
						UpdateRegion.Union(Bounds);
					}
					ret = false;
				}
				// Only the currently forced button's rectangle is queued; the one forced before is
				// picked up by CompareButtons if its appearance changed.
				if(ManualPressedButton != vi.ManualPressedButton) {
					if(UpdateRegion != null && ManualPressedButton >= 0 && Buttons != null && ManualPressedButton < Buttons.Length && Buttons[ManualPressedButton] != null) 
						UpdateRegion.Union(Buttons[ManualPressedButton].Bounds);
					ret = false;
				}
				if(!CompareButtons(vi.Buttons)) 
					ret = false;
			}
			return ret;
		}
		/// <summary>
		/// Clones each button, because CalcCore and SetButtonState change Bounds and State in place
		/// and sharing instances with the source would change both views. An empty source array
		/// becomes null.
		/// </summary>
		public override void Assign(BaseEditViewInfo viewInfo) {
			base.Assign(viewInfo);
			ButtonEditViewInfo vi = viewInfo as ButtonEditViewInfo;
			if(vi!=null) {
				PressedButtonIndex = vi.PressedButtonIndex;
				ActiveButtonIndex = vi.ActiveButtonIndex;
				if(vi.Buttons != null && vi.Buttons.Length > 0) {
					Buttons = new EditorButton[vi.Buttons.Length];
					for(int n = 0; n < vi.Buttons.Length; n++) {
						Buttons[n] = (vi.Buttons[n] != null) ? (((ICloneable)vi.Buttons[n]).Clone() as EditorButton) : null;
					}
				}
				else Buttons = null;
				ShowButtons = vi.ShowButtons;
				DetailLevel = vi.DetailLevel;
				ManualPressedButton = vi.ManualPressedButton;
			}
		}		
		/// <summary>
		/// A point outside Bounds hits nothing, and the edit area takes priority over the buttons.
		/// A button hit returns that button's position in Buttons, cast to ObjectType.
		/// </summary>
		public override DevExpress.XtraEditors.Controls.ObjectType HitTestInfo(int x, int y) {
			if(!Bounds.Contains(x, y)) return ObjectType.None;
			if(EditRect.Contains(x, y)) return ObjectType.Editor;
			if(Buttons != null)
				for(int n = 0; n < Buttons.Length; n++)
					if(Buttons[n] != null && Buttons[n].Bounds.Contains(x, y))
						return (ObjectType)n;
			return ObjectType.None;
		}
		/// <summary>
		/// Returns 0 when the settings are not a PersistentButtonEdit or have no button collection.
		/// </summary>
		protected virtual int GetButtonsNumber() {
			var p = this.Persistent as DevExpress.XtraEditors.Persistent.PersistentButtonEdit;
			return (p != null && p.Buttons != null) ? p.Buttons.Count : 0;
		}
		/// <summary>
		/// Both indexes are reset on every pass so that hover or press state from an earlier pass
		/// does not survive.
		/// </summary>
		protected override void CalcCore(MouseButtons pressedButtons, Point mousePosition, Rectangle bounds, bool calcBrushes) {
			DevExpress.XtraEditors.Persistent.PersistentButtonEdit opt = this.Persistent as DevExpress.XtraEditors.Persistent.PersistentButtonEdit;
			base.CalcCore(pressedButtons, mousePosition, bounds, calcBrushes);
			EditorButton eb;
			ActiveButtonIndex = -1;
			PressedButtonIndex = -1;
			bool hasLeftButton = false, hasRightButton = false;
			LeftIndent = Rectangle.Empty; RightIndent = Rectangle.Empty;
			if(ShowButtons && GetButtonsNumber() > 0) {
				int left, rleft;
				left = rleft = EditRect.Left;
				int right, rright;
				right = rright = EditRect.Right;
				Buttons = new EditorButton[GetButtonsNumber()];
				// The first pass sums the widths, leaving right at EditRect.Right minus the total
				// width of the right buttons. Left is then reset, so both groups are placed from
				// their outer edges. Example: with EditRect from 0 to 100 and two right buttons 17
				// wide, right becomes 66 and the buttons land at x=66 and x=83.
				for(int n = 0; n < opt.Buttons.Count; n++) {
					eb = ((ICloneable)opt.Buttons[n]).Clone() as EditorButton;
					eb.UseXPPaint = this.UseXPPaint;
					if(eb.IsLeft) left += eb.Bounds.Width;
					else right -= eb.Bounds.Width;
				}
				left = EditRect.Left;
				int buttonOrderNum = 0;
				for(int n = 0; n < opt.Buttons.Count; n++) {
					eb = ((ICloneable)opt.Buttons[n]).Clone() as EditorButton;
					eb.UseXPPaint = this.UseXPPaint;
					eb.BeginUpdates();
					eb.Bounds = new Rectangle(eb.IsLeft ? left : right, EditRect.Y, eb.Bounds.Width, EditRect.Height);
							
					// A button is disabled when the editor settings are disabled.
					eb.Enabled = opt.Enabled & eb.Enabled;
					if(eb.IsLeft) left += eb.Bounds.Width;
					else 
						right += eb.Bounds.Width;
					// A button not fully inside Bounds is dropped, so a narrow editor shows fewer
					// buttons.
					if(Bounds.Contains(eb.Bounds)) {							
						buttonOrderNum = AddButton(eb, mousePosition, pressedButtons, n, buttonOrderNum);
						if(eb.IsLeft) {
							// rleft ends at the right edge of the innermost left button and rright
							// at the left edge of the innermost right button. An expanded button,
							// already inflated by SetButtonState, gets no indent strip.
							if(eb.Bounds.Right > rleft) {
								hasLeftButton = !eb.IsExpanded;
								rleft = eb.Bounds.Right;
							}
						}
						else {
							if(eb.Bounds.Left < rright) {
								rright = eb.Bounds.Left;
								hasRightButton = !eb.IsExpanded;
							}
						}
						eb.EndUpdates();
					}
				}
				// Each strip sits just inside the innermost button, and the text edge moves one
				// pixel further inward. Continuing the example, rright goes from 66 to 65,
				// RightIndent is at x=65 and EditRect becomes 0 to 65.
				if(hasLeftButton) {
					LeftIndent = new Rectangle(rleft, EditRect.Top, 1, EditRect.Height);
					if(!Bounds.Contains(LeftIndent)) LeftIndent = Rectangle.Empty;
					rleft++;
				}
				if(hasRightButton) {
					rright--;
					RightIndent = new Rectangle(rright, EditRect.Top, 1, EditRect.Height);				
					if(!Bounds.Contains(RightIndent)) RightIndent = Rectangle.Empty;
				}
				EditRect = new Rectangle(rleft, EditRect.Top, rright - rleft, EditRect.Height);
				// A negative width or an edit area outside Bounds collapses to Empty.
				if(EditRect.Width < 0 || !Bounds.Contains(EditRect)) EditRect = Rectangle.Empty;
				// When nothing is hot or pressed, the settings flag is set and there is exactly
				// one button, the first enabled UltraFlat button is hot-tracked if the mouse is
				// inside, AlwaysHotTrack is set or the editor has focus. Passing the button's own
				// location makes the mouse test in SetButtonState succeed, and MouseButtons.None
				// keeps it hot rather than pressed.
				if(ActiveButtonIndex == -1 && PressedButtonIndex == -1 && Buttons.Length == 1 && ((this.Persistent as DevExpress.XtraEditors.Persistent.PersistentButtonEdit)).highLightSingleButton)
					if(Bounds.Contains(mousePosition) || AlwaysHotTrack || Focused)
						for(int n = 0; n < Buttons.Length; n++)
							if(Buttons[n] != null && Buttons[n].Enabled &&
								Buttons[n].realBorderStyle.Value == DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat) {
								SetButtonState(n, Buttons[n].Bounds.Location, MouseButtons.None);
								break;
							}
				CalcFocusRect(EditRect);
			}
			else {
				// A null array means HasButtons, hit-testing and Compare all see no buttons.
				Buttons = null;
			}
		}
		/// <summary>
		/// idx is a position in Buttons. Nothing happens unless the button is forced or under the
		/// mouse, and enabled. Without XP painting, an expandable border style with a nonzero
		/// border width makes the button grow one pixel on each side with AutoWidth off. A forced
		/// button or a left click makes it Push and sets PressedButtonIndex; otherwise it sets
		/// ActiveButtonIndex and hot-tracks only if the style or XP painting allows.
		/// </summary>
		protected virtual void SetButtonState(int idx, Point mousePos, MouseButtons mButtons) {
			EditorButton eb = Buttons[idx];
			if(eb != null) {
				if(ManualPressedButton == idx || eb.Bounds.Contains(mousePos)) {
					if(eb.Enabled) {
						if(!this.UseXPPaint && eb.realBorderStyle.IsExpandable && this.Persistent.BorderStyleTranslated.Width > 0) {
							Rectangle r = eb.Bounds;
							r.Inflate(1, 1);
							eb.AutoWidth = false;
							eb.IsExpanded = true;
							eb.Bounds = r;
						} else eb.IsExpanded = false;
						if(ManualPressedButton == idx || mButtons == MouseButtons.Left) {
							PressedButtonIndex = eb.RealId;
							eb.State = ButtonStates.Push;
						}
						else {
							ActiveButtonIndex = eb.RealId;
							if(eb.realBorderStyle.IsHotTracked || eb.UseXPPaint) 
								eb.State = ButtonStates.Hottrack;
						}
					}
				}
			}
		}
		/// <summary>
		/// Combines the button's enabled state with the view's Enabled and gives it a background
		/// color by state. It records the button's index in the settings collection as RealId,
		/// stores it at the next free slot, applies the mouse state and returns the following slot
		/// number.
		/// </summary>
		protected virtual int AddButton(EditorButton button, Point mousePos, MouseButtons mouseButtons, int realNum, int orderNum) {
			button.Enabled = button.Enabled & Enabled;
			if(button.Enabled) {
				if(button.BackColor.IsEmpty) {
						if(this.Persistent.BorderStyleTranslated.Value != DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat)
							button.BackColor = LayerColor; 
						else 
							button.BackColor = LayerColor;
					}
			}
			else button.BackColor = this.Persistent.DisabledBackColor;
			button.RealId = realNum;
			Buttons[orderNum] = button;
			SetButtonState(orderNum, mousePos, mouseButtons);
			return orderNum + 1;
		}
	}
}
