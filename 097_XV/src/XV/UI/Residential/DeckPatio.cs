/*
 * Manages a vertical stack of DeckPatioItem rows. The first row's add link appends a new row, any
 * other row's link removes that row, and each row's detail button expands or collapses it. After
 * every change, the rows below are restacked under the previous row's Bottom, the control's Height
 * is fitted to the last row, and rows are shaded alternately in OnPaint. _deckPatioArray keeps the
 * rows in screen and tab order, in step with Controls once the designer's template controls are
 * removed. Callers fill rows through AddDeckItem or AddPatioItem, read them back by index or key,
 * and hear of edits through DeckPatioChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.XVRes;

namespace XV.UI.Residential
{
	/// <summary>
	/// Raises PicklistStartResize before and PicklistFinishResize after each add, remove or detail
	/// toggle, so a host can react to the change in height.
	/// </summary>
	public class DeckPatio : UserControl, IPickListResizable
	{
		protected Label label3;
		protected ComboBox _cmbMaterial;
		protected CheckBox _chkCovered;
		protected Label label6;
		protected CheckBox _chkEnclosed;
		protected Label label7;
		protected MoreLessDetailButton _btnMoreLessDetail;
		public LinkLabel _lblAddRemove;
		private readonly Container components = null;

		public event DeckPatioChangedEventHandler DeckPatioChanged;
		public event DeckPatioStartAddingRowEventHandler DeckPatioStartAddingRow;
		public event DeckPatioFinishAddingRowEventHandler DeckPatioFinishAddingRow;
		public event PicklistStartResizeEventHandler PicklistStartResize;
		public event PicklistFinishResizeEventHandler PicklistFinishResize;

		/// <summary>
		/// True until the first AddDeckPatioItem call, which removes the designer-placed template
		/// controls so that only rows remain in Controls.
		/// </summary>
		private bool _firstTimeFlag;
		private bool _hasMoreDetail;
		/// <summary>
		/// Rows in top-to-bottom order. RemoveDeckPatioItem relies on a row's index here matching
		/// its index in Controls.
		/// </summary>
		public List<DeckPatioItem> _deckPatioArray = new List<DeckPatioItem>();
		/// <summary>
		/// Keys of rows whose details were expanded. Unsaved rows with key -1 are never recorded.
		/// ClearDeckPatio leaves this list intact, so InitPatioItem can re-expand reloaded rows.
		/// </summary>
		public List<int> _decksShowingMoreDetailArray = new List<int>();
		public bool _onLoad;
		/// <summary>
		/// Set while rows are inserted or moved, so OnPaint skips recoloring until the layout is
		/// complete.
		/// </summary>
		private bool _updating;

		private AsymSpinner2 _upDownSquareFeet;
		private AsymSpinner2 _upDownCovered;
		private AsymSpinner2 _upDownEnclosed;
		private bool _hideCovered;

		public DeckPatio()
		{
			// Double buffering with user painting reduces flicker while rows are restacked.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			LanguageReplacer.Replace(this);
			_firstTimeFlag = true;
			// Setting the property rather than the field also shows the control-level detail
			// button.
			HasMoreDetail = true;
			_onLoad = true;
			_updating = false;
		}

		public int NumberOfItems { get; set; }

		public bool HasMoreDetail
		{
			get
			{
				return _hasMoreDetail;
			}
			set
			{
				_hasMoreDetail = value;
				SetHasMoreDetailSettings(value);
			}
		}

		/// <summary>
		/// The four step values are copied into each row as it is added or initialized.
		/// </summary>
		public int PercentCoveredIncrement { get; set; }

		public int PercentCoveredDecrement { get; set; }

		public int PercentEnclosedIncrement { get; set; }

		public int PercentEnclosedDecrement { get; set; }

		public bool HideCovered
		{
			get { return _hideCovered; }
			set
			{
				_hideCovered = value;
				// Pushes the setting to existing rows; rows created later pick up _hideCovered
				// when they are added or initialized.
				for (int i = _deckPatioArray.Count, j = 0; j < i; j++)
				{
					DeckPatioItem deckPatioItem = _deckPatioArray[j];
					deckPatioItem.HideCovered = value;
				}
			}
		}

		#region Methods

		/// <summary>
		/// With rows, Height becomes the last row's Bottom plus 4, so a row ending at 120 gives
		/// 124. With none, the template material combo is used: 8 + 21 = 29 at designer size,
		/// giving 33.
		/// </summary>
		public void AdjustHeight()
		{
			Control ctrl = _cmbMaterial;
			if (_deckPatioArray.Count > 0)
				ctrl = _deckPatioArray[_deckPatioArray.Count - 1];

			Height = ctrl.Bottom + 4;
		}

		public void SetEnabled(bool enabled)
		{
			for (int i = _deckPatioArray.Count, j = 0; j < i; j++)
			{
				DeckPatioItem deckPatioItem = _deckPatioArray[j];
				deckPatioItem.SetEnabled(enabled);
			} // End of for loop
		}

		private void SetHasMoreDetailSettings(bool hasMoreDetail)
		{
			_btnMoreLessDetail.Visible = hasMoreDetail;
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Painting is skipped at design time and while _updating is set, so half-moved rows
			// are not recolored.
			if (DesignMode || Core.UI.Design.DesignTime || _updating) return;

			if (Parent != null)
				BackColor = Parent.BackColor;

			ResetColors();
		}

		private void ResetColors()
		{
			for (var j = 0; j < _deckPatioArray.Count; j++)
			{
				var item = _deckPatioArray[j];
				// Even indexes take this control's BackColor, copied from the parent in OnPaint,
				// and odd ones the system Control colour, so rows 0 and 2 match the parent while
				// rows 1 and 3 stand out. Because shading follows list index, an insert or remove
				// reshades every row below it.
				item.BackColor = j % 2 == 0 ? BackColor : Color.FromKnownColor(KnownColor.Control);
			}
		}

		public void AddDeckPatioItem(DeckPatioItem item)
		{
			// The designer template controls are removed once, so Controls holds rows alone and
			// row indexes line up with Controls indexes.
			if (_firstTimeFlag)
			{
				Controls.Remove(_upDownSquareFeet);
				Controls.Remove(label3);
				Controls.Remove(_cmbMaterial);
				Controls.Remove(_chkCovered);
				Controls.Remove(_upDownCovered);
				Controls.Remove(label6);
				Controls.Remove(_chkEnclosed);
				Controls.Remove(_upDownEnclosed);
				Controls.Remove(label7);
				Controls.Remove(_lblAddRemove);
				Controls.Remove(_btnMoreLessDetail);
				_firstTimeFlag = false;
			}

			RegisterAddRemoveEvent(item);
			RegisterChangedEvent(item);
			RegisterDeckPatioItemGotFocusEvent(item);
			RegisterMoreDetailEvent(item);
			// Key -1 marks a row not yet tied to stored data; AddKeyToDecksShowingMoreDetailArray
			// ignores it.
			item.Key = -1;
			item.PercentCoveredIncrement = PercentCoveredIncrement;
			item.PercentCoveredDecrement = PercentCoveredDecrement;
			item.PercentEnclosedIncrement = PercentEnclosedIncrement;
			item.PercentEnclosedDecrement = PercentEnclosedDecrement;
			item.HideCovered = _hideCovered;
			// Only the first row added here becomes the add row; every later one carries the
			// remove action.
			item.IsAddItem = _deckPatioArray.Count == 0;
			_deckPatioArray.Add(item);
			// Adding to Controls straight after the list keeps both collections in the same order.
			Controls.Add(item);
			if (!HasMoreDetail)
				item.MoreDetailVisible = false;
		}

		private void RegisterAddRemoveEvent(DeckPatioItem item)
		{
			item.AddRemoveClicked += AddDeckPatioResponse;
		}

		private void RegisterChangedEvent(DeckPatioItem item)
		{
			item.DeckPatioItemChanged += DeckPatioChangedResponse;
		}

		private void RegisterDeckPatioItemGotFocusEvent(Control item)
		{
			item.GotFocus += MyDeckPatioItemGotFocus;
		}

		private void MyDeckPatioItemGotFocus(object sender, EventArgs e)
		{
			// Re-raises a row's focus as focus of this control, so a host listening to GotFocus
			// sees any row being entered.
			OnGotFocus(e);
		}

		private void AddDeckPatioResponse(object sender, EventArgs e)
		{
			// AddDeckPatioIsPossible appends a row if the clicked one is the add row, and
			// otherwise removes the clicked row.
			var i = _deckPatioArray.IndexOf((DeckPatioItem)sender);
			AddDeckPatioIsPossible(i);

			OnDeckPatioChanged();
		}

		private void DeckPatioChangedResponse(object sender, EventArgs e)
		{
			OnDeckPatioChanged();
		}

		protected virtual void OnDeckPatioChanged()
		{
			if (DeckPatioChanged != null)
				DeckPatioChanged(this, new EventArgs());
		}

		protected virtual void OnDeckPatioStartAddingRow()
		{
			if (DeckPatioStartAddingRow != null)
				DeckPatioStartAddingRow(this, new EventArgs());
		}

		protected virtual void OnDeckPatioFinishAddingRow()
		{
			if (DeckPatioFinishAddingRow != null)
				DeckPatioFinishAddingRow(this, new EventArgs());
		}

		protected virtual void OnPicklistStartResize()
		{
			if (PicklistStartResize != null)
				PicklistStartResize(this, new EventArgs());
		}

		/// <summary>
		/// Unlike the other raisers, the sender passed on is the row that should stay in view (the
		/// new, focused or toggled row) rather than this control.
		/// </summary>
		protected virtual void OnPicklistFinishResize(object visibleCntrl)
		{
			if (PicklistFinishResize != null)
				PicklistFinishResize(visibleCntrl, new EventArgs());
		}

		/// <summary>
		/// Besides handling clicks, GetDeckPatioItem calls this with 0 to append a row
		/// programmatically through row 0's add action.
		/// </summary>
		public void AddDeckPatioIsPossible(int index)
		{
			var deckPatioItem = _deckPatioArray[index];

			if (deckPatioItem.IsAddItem)
				AddNewDeckPatioItem(index);
			else
				RemoveDeckPatioItem(index);
		}

		private void AddNewDeckPatioItem(int index)
		{
			OnPicklistStartResize();
			OnDeckPatioStartAddingRow();

			// The new row always goes at the end of the list, whichever row was clicked, so Insert
			// at this count is an append.
			var originalNumOfItems = _deckPatioArray.Count;
			// Create new item and insert into array
			var newItem = new DeckPatioItem { HideCovered = _hideCovered, IsAddItem = _deckPatioArray.Count == 0 };
			var newDeckItem = newItem;

			var curDeckItem = _deckPatioArray[index];

			newDeckItem.Top = curDeckItem.Top + curDeckItem.Height;
			// Choices are copied from the clicked row, so every row offers the same materials and
			// shapes; the first material is then preselected.
			for (var i = 0; i < curDeckItem.ComboBoxMaterialItemCount; i++)
				newDeckItem.AddMaterialComboBoxItem(curDeckItem.GetMaterialComboBoxItem(i));
			newDeckItem.ComboBoxMaterialSelectedIndex = 0;
			for (var i = 0; i < curDeckItem.ComboBoxShapeItemCount; i++)
				newDeckItem.AddShapeComboBoxItem(curDeckItem.GetShapeComboBoxItem(i));
			newDeckItem.AddRemoveText = XVRS.REMOVE;
			newDeckItem.Key = -1;
			newDeckItem.PercentCoveredIncrement = PercentCoveredIncrement;
			newDeckItem.PercentCoveredDecrement = PercentCoveredDecrement;
			newDeckItem.PercentEnclosedIncrement = PercentEnclosedIncrement;
			newDeckItem.PercentEnclosedDecrement = PercentEnclosedDecrement;

			// Without detail, the detail button is hidden and the detail inputs leave the tab
			// order, so tabbing never lands on hidden fields.
			if (!HasMoreDetail)
			{
				newDeckItem.MoreDetailVisible = false;
				newDeckItem._cmbShape.TabStop = false;
				newDeckItem._upDownHeight.TabStop = false;
				newDeckItem._upDownLevels.TabStop = false;
				newDeckItem._upDownBenches.TabStop = false;
			}
			else
				newDeckItem.MoreDetailVisible = true;

			// Add new item to necessary arrays
			_deckPatioArray.Insert(originalNumOfItems, newDeckItem);

			// Register events for this new item
			RegisterAddRemoveEvent(_deckPatioArray[originalNumOfItems]);
			RegisterMoreDetailEvent(_deckPatioArray[originalNumOfItems]);
			RegisterChangedEvent(_deckPatioArray[originalNumOfItems]);
			RegisterDeckPatioItemGotFocusEvent(_deckPatioArray[originalNumOfItems]);

			_updating = true;
			// Only the new row is placed. With three existing rows, the loop runs once for i = 3
			// and puts it directly under row 2, replacing the Top set from the clicked row
			// earlier.
			for (var i = originalNumOfItems; i < _deckPatioArray.Count; i++)
			{
				var tempDeckItem = _deckPatioArray[i];
				var tempDeckItemBefore = _deckPatioArray[i - 1];
				tempDeckItem.Top = tempDeckItemBefore.Top + tempDeckItemBefore.Height;
				_deckPatioArray[i] = tempDeckItem;
			}

			// Add the control and resize
			Controls.Add(newDeckItem);
			_updating = false;

			// Resort the tab indexes
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var curIndex = _deckPatioArray[i];
				curIndex.TabIndex = i;
			}

			newDeckItem.SetUpDownSquareFeetFocus();
			newDeckItem.Select();

			// Paint is invoked directly so the new row gets its alternating shade now, since
			// _updating suppressed painting during the add.
			OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));

			AdjustHeight();

			OnDeckPatioFinishAddingRow();
			OnPicklistFinishResize(newDeckItem);
		}

		private void RemoveDeckPatioItem(int index)
		{
			OnPicklistStartResize();

			// Remove item from array
			_deckPatioArray.RemoveAt(index);

			// Remove item from controls
			Controls.RemoveAt(index);

			_updating = true;
			// Each row from the removed position down is moved under its predecessor's Bottom, and
			// the pass at i == Count is skipped. Removing row 2 of five moves the old rows 3 and
			// 4, which are now at indexes 2 and 3.
			for (var i = index; i <= _deckPatioArray.Count; i++)
			{
				if (i == _deckPatioArray.Count) continue;
				var deckItem = _deckPatioArray[i];
				var deckItemBefore = _deckPatioArray[i - 1];
				deckItem.Top = deckItemBefore.Bottom;
				_deckPatioArray[i] = deckItem;
			}
			_updating = false;

			OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));

			// Focus moves to the row above the removed one. This needs an index of at least 1,
			// which holds when row 0 is the only add row.
			var newBlank = _deckPatioArray[index - 1];
			newBlank.Focus();
			newBlank.Select();

			AdjustHeight();
			OnPicklistFinishResize(newBlank);
		}

		public void AddMaterialComboBoxItem(int deckPatioIndex, string item)
		{
			var deckItem = _deckPatioArray[deckPatioIndex];
			deckItem.AddMaterialComboBoxItem(item);
		}

		public void AddShapeComboBoxItem(int deckPatioIndex, string item)
		{
			var deckItem = _deckPatioArray[deckPatioIndex];
			deckItem.AddShapeComboBoxItem(item);
		}

		private void RegisterMoreDetailEvent(DeckPatioItem item)
		{
			item.MoreDetailClicked += MoreDetailResponse;
		}

		/// <summary>
		/// The row's MoreDetail value after the click decides the direction: either its key is
		/// recorded and the rows below are pushed down, or its key is dropped and they are pulled
		/// up.
		/// </summary>
		private void MoreDetailResponse(object sender, EventArgs e)
		{
			OnPicklistStartResize();
			OnDeckPatioStartAddingRow();

			var i = _deckPatioArray.IndexOf((DeckPatioItem)sender);
			var deckPatioItem = _deckPatioArray[i];

			if (deckPatioItem.MoreDetail)
			{
				AddKeyToDecksShowingMoreDetailArray(deckPatioItem.Key);
				// Rows below are restacked from Bottom, so the shift equals the toggled row's
				// change in height.
				MoveDownControls(i);
			}
			else
			{
				RemoveKeyToDecksShowingMoreDetailArray(deckPatioItem.Key);
				MoveUpControls(i);
			}

			AdjustHeight();
			OnDeckPatioFinishAddingRow();
			OnPicklistFinishResize(sender);
		}

		public void AddKeyToDecksShowingMoreDetailArray(int key)
		{
			// Prevents duplicate keys and ignores unsaved rows with key -1.
			if (!_decksShowingMoreDetailArray.Contains(key) && key != -1)
				_decksShowingMoreDetailArray.Add(key);
		}

		public void RemoveKeyToDecksShowingMoreDetailArray(int key)
		{
			_decksShowingMoreDetailArray.Remove(key);
		}

		private void MoveDownControls(int index)
		{
			// The loop is bounded by Controls.Count rather than the list count; the two are equal
			// while Controls holds only rows.
			for (int i = index + 1; i < Controls.Count; i++)
			{
				var deckPatioItem = _deckPatioArray[i];
				var deckPatioItemPrev = _deckPatioArray[i - 1];
				deckPatioItem.Top = deckPatioItemPrev.Bottom;
			}
		}

		private void MoveUpControls(int index)
		{
			for (var i = index + 1; i < Controls.Count; i++)
			{
				var deckPatioItem = _deckPatioArray[i];
				var deckPatioItemPrev = _deckPatioArray[i - 1];
				deckPatioItem.Top = deckPatioItemPrev.Bottom;
			}
		}

		public void SetMaterial(int deckPatioIndex, string material)
		{
			var deckItem = _deckPatioArray[deckPatioIndex];
			deckItem.Material = material;
		}

		public void SetShape(int deckPatioIndex, string shape)
		{
			var deckItem = _deckPatioArray[deckPatioIndex];
			deckItem.Shape = shape;
		}

		/// <summary>
		/// Removes the rows from Controls and empties the list, but keeps the expanded-key list and
		/// does not resize. The template controls are not restored, and the next AddDeckPatioItem
		/// again makes its row the add row.
		/// </summary>
		public void ClearDeckPatio()
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var deckPatioItem = _deckPatioArray[i];
				Controls.Remove(deckPatioItem);
			}

			_deckPatioArray.Clear();
		}

		/// <summary>
		/// With first set, this fills row 0; otherwise it appends a row and fills that one. An
		/// appended row stays in place even when an empty material or shape then makes the method
		/// return without filling it.
		/// </summary>
		public void AddDeckItem(int sf,
										string material,
										int covered,
										int enclosed,
										string shape,
										int height,
										int levels,
										int benches,
										int tag,
										bool first)
		{
			var deckPatioItem = GetDeckPatioItem(first);

			if (deckPatioItem == null || String.IsNullOrEmpty(material) || String.IsNullOrEmpty(shape))
				return;

			InitPatioItem(deckPatioItem, tag, sf, material, covered, enclosed, shape, height, levels, benches);
		}

		/// <summary>
		/// Same flow as AddDeckItem, but without shape, height, levels or benches.
		/// </summary>
		public void AddPatioItem(int sf,
										string material,
										int covered,
										int enclosed,
										int tag,
										bool first)
		{
			var deckPatioItem = GetDeckPatioItem(first);

			if (deckPatioItem == null || String.IsNullOrEmpty(material))
				return;

			InitPatioItem(deckPatioItem, tag, sf, material, covered, enclosed);
		}

		[CanBeNull]
		private DeckPatioItem GetDeckPatioItem(bool first)
		{
			// Appending goes through row 0's add action, so row 0 must be the add row; the
			// appended row is last in the list.
			if (!first)
			{
				AddDeckPatioIsPossible(0);
				return _deckPatioArray[_deckPatioArray.Count - 1];
			}
			return _deckPatioArray[0];
		}

		private void InitPatioItem([NotNull]DeckPatioItem deckPatioItem,
											int tag,
											int sf,
											[NotNull]string material,
											int covered,
											int enclosed)
		{
			// tag becomes Key, the value matched by the ByKey getters and by the expanded-key
			// list.
			deckPatioItem.Key = tag;
			deckPatioItem.PercentCoveredIncrement = PercentCoveredIncrement;
			deckPatioItem.PercentCoveredDecrement = PercentCoveredDecrement;
			deckPatioItem.PercentEnclosedIncrement = PercentEnclosedIncrement;
			deckPatioItem.PercentEnclosedDecrement = PercentEnclosedDecrement;
			deckPatioItem.SquareFootage = sf;
			deckPatioItem.Material = material;
			deckPatioItem.CoveredPercent = covered;
			deckPatioItem.HideCovered = _hideCovered;
			deckPatioItem.EnclosedPercent = enclosed;
		}

		private void InitPatioItem([NotNull]DeckPatioItem deckPatioItem,
											int tag,
											int sf,
											[NotNull] string material,
											int covered,
											int enclosed,
											[NotNull]string shape,
											int height,
											int levels,
											int benches)
		{
			InitPatioItem(deckPatioItem, tag, sf, material, covered, enclosed);
			deckPatioItem.Shape = shape;
			deckPatioItem.AverageHeight = height;
			deckPatioItem.Levels = levels;
			deckPatioItem.Benches = benches;

			// Restores a row whose details were expanded before, for example before ClearDeckPatio
			// and a reload with the same tag: the details are shown, the button switches to its
			// less-detail text, and the height is refitted.
			if (_decksShowingMoreDetailArray.Contains(deckPatioItem.Key))
			{
				deckPatioItem.ShowMoreDetailQuestions();
				deckPatioItem.MoreDetail = false;
				deckPatioItem._btnMoreLessDetail.Text = deckPatioItem._btnMoreLessDetail.TextLess;
				deckPatioItem._btnMoreLessDetail.SetButtonState(false);
				AdjustHeight();
			}

			// Runs last, so the summary reflects every value set above.
			deckPatioItem.UpdateSummaryLabel();
		}

		/// <summary>
		/// Each ByKey getter scans rows in order and returns the first row whose Key matches, or
		/// -1, an empty string or false when none does. Unsaved rows can share key -1, in which
		/// case the topmost one answers.
		/// </summary>
		public int GetSFByKey(int key)
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var thisDeckPatioItem = _deckPatioArray[i];
				if (thisDeckPatioItem.Key == key)
					return thisDeckPatioItem.SquareFootage;
			}
			return -1;
		}

		public string GetMaterialByKey(int key)
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var thisDeckPatioItem = _deckPatioArray[i];
				if (thisDeckPatioItem.Key == key)
					return thisDeckPatioItem.Material;
			}
			return "";
		}

		public int GetCoveredByKey(int key)
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var thisDeckPatioItem = _deckPatioArray[i];
				if (thisDeckPatioItem.Key == key)
					return thisDeckPatioItem.CoveredPercent;
			}
			return -1;
		}

		public int GetEnclosedByKey(int key)
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var thisDeckPatioItem = _deckPatioArray[i];
				if (thisDeckPatioItem.Key == key)
					return thisDeckPatioItem.EnclosedPercent;
			}
			return -1;
		}

		public string GetShapeByKey(int key)
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var thisDeckPatioItem = _deckPatioArray[i];
				if (thisDeckPatioItem.Key == key)
					return thisDeckPatioItem.Shape;
			}
			return "";
		}

		public int GetAverageHeightByKey(int key)
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var thisDeckPatioItem = _deckPatioArray[i];
				if (thisDeckPatioItem.Key == key)
					return thisDeckPatioItem.AverageHeight;
			}
			return -1;
		}

		public int GetLevelsByKey(int key)
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var thisDeckPatioItem = _deckPatioArray[i];
				if (thisDeckPatioItem.Key == key)
					return thisDeckPatioItem.Levels;
			}
			return -1;
		}

		public int GetBenchesByKey(int key)
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var thisDeckPatioItem = _deckPatioArray[i];
				if (thisDeckPatioItem.Key == key)
					return thisDeckPatioItem.Benches;
			}
			return -1;
		}

		public bool GetMoreDetailByKey(int key)
		{
			for (var i = 0; i < _deckPatioArray.Count; i++)
			{
				var thisDeckPatioItem = _deckPatioArray[i];
				if (thisDeckPatioItem.Key == key)
					return thisDeckPatioItem.MoreDetail;
			}
			return false;
		}

		/// <summary>
		/// The ByIndex getters throw for an index outside the list; the null checks only cover a
		/// null entry.
		/// </summary>
		public int GetKeyByIndex(int index)
		{
			var thisDeckPatioItem = _deckPatioArray[index];

			if (thisDeckPatioItem != null)
				return thisDeckPatioItem.Key;

			return -1;
		}

		public int GetSFByIndex(int index)
		{
			var thisDeckPatioItem = _deckPatioArray[index];

			if (thisDeckPatioItem != null)
				return thisDeckPatioItem.SquareFootage;

			return -1;
		}

		/// <summary>
		/// Returns the combo box's displayed text rather than the Material property used by
		/// SetMaterial and GetMaterialByKey.
		/// </summary>
		public String GetMaterialByIndex(int index)
		{
			var thisDeckPatioItem = _deckPatioArray[index];

			if (thisDeckPatioItem != null)
				return thisDeckPatioItem.GetMaterialComboBoxText();

			return "";
		}

		public int GetCoveredByIndex(int index)
		{
			var deckPatioItem = _deckPatioArray[index];

			if (deckPatioItem != null)
				return deckPatioItem.CoveredPercent;

			return -1;
		}

		public int GetEnclosedByIndex(int index)
		{
			var deckPatioItem = _deckPatioArray[index];

			if (deckPatioItem != null)
				return deckPatioItem.EnclosedPercent;

			return -1;
		}

		public String GetShapeByIndex(int index)
		{
			var thisDeckPatioItem = _deckPatioArray[index];

			if (thisDeckPatioItem != null)
				return thisDeckPatioItem.GetShapeComboBoxText();

			return "";
		}

		public int GetAverageHeightByIndex(int index)
		{
			var deckPatioItem = _deckPatioArray[index];

			if (deckPatioItem != null)
				return deckPatioItem.AverageHeight;

			return -1;
		}

		public int GetLevelsByIndex(int index)
		{
			var thisDeckPatioItem = _deckPatioArray[index];

			if (thisDeckPatioItem != null)
				return thisDeckPatioItem.Levels;

			return -1;
		}

		public int GetBenchesByIndex(int index)
		{
			var thisDeckPatioItem = _deckPatioArray[index];

			if (thisDeckPatioItem != null)
				return thisDeckPatioItem.Benches;

			return -1;
		}

		public bool GetMoreDetailByIndex(int index)
		{
			var thisDeckPatioItem = _deckPatioArray[index];

			return thisDeckPatioItem != null && thisDeckPatioItem.MoreDetail;
		}

		/// <summary>
		/// Counts rows only; the template controls are not in the list.
		/// </summary>
		public int GetCount()
		{
			return _deckPatioArray.Count;
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Builds the template row seen in the designer. At runtime these controls are removed on
		/// the first AddDeckPatioItem call, and _cmbMaterial remains the height reference in
		/// AdjustHeight when there are no rows.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(DeckPatio));
			this.label3 = new System.Windows.Forms.Label();
			this._cmbMaterial = new System.Windows.Forms.ComboBox();
			this._chkCovered = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this._chkEnclosed = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this._btnMoreLessDetail = new Core.UI.MoreLessDetailButton();
			this._lblAddRemove = new System.Windows.Forms.LinkLabel();
			this._upDownSquareFeet = new Core.UI.AsymSpinner2();
			this._upDownCovered = new Core.UI.AsymSpinner2();
			this._upDownEnclosed = new Core.UI.AsymSpinner2();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(50, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(19, 16);
			this.label3.TabIndex = 21;
			this.label3.Text = "SF";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cmbMaterial
			// 
			this._cmbMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbMaterial.Location = new System.Drawing.Point(69, 8);
			this._cmbMaterial.Name = "_cmbMaterial";
			this._cmbMaterial.Size = new System.Drawing.Size(119, 21);
			this._cmbMaterial.TabIndex = 22;
			// 
			// _chkCovered
			// 
			this._chkCovered.BackColor = System.Drawing.Color.Transparent;
			this._chkCovered.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkCovered.Location = new System.Drawing.Point(204, 12);
			this._chkCovered.Name = "_chkCovered";
			this._chkCovered.Size = new System.Drawing.Size(71, 13);
			this._chkCovered.TabIndex = 23;
			this._chkCovered.Text = "Covered:";
			this._chkCovered.UseVisualStyleBackColor = false;
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(309, 10);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(12, 16);
			this.label6.TabIndex = 25;
			this.label6.Text = "%";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _chkEnclosed
			// 
			this._chkEnclosed.BackColor = System.Drawing.Color.Transparent;
			this._chkEnclosed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkEnclosed.Location = new System.Drawing.Point(334, 12);
			this._chkEnclosed.Name = "_chkEnclosed";
			this._chkEnclosed.Size = new System.Drawing.Size(78, 13);
			this._chkEnclosed.TabIndex = 26;
			this._chkEnclosed.Text = "Enclosed:";
			this._chkEnclosed.UseVisualStyleBackColor = false;
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(452, 10);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(12, 16);
			this.label7.TabIndex = 28;
			this.label7.Text = "%";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _btnMoreLessDetail
			// 
			this._btnMoreLessDetail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnMoreLessDetail.Image = ((System.Drawing.Image)(resources.GetObject("_btnMoreLessDetail.Image")));
			this._btnMoreLessDetail.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._btnMoreLessDetail.Location = new System.Drawing.Point(8, 36);
			this._btnMoreLessDetail.MoreDetail = true;
			this._btnMoreLessDetail.Name = "_btnMoreLessDetail";
			this._btnMoreLessDetail.Size = new System.Drawing.Size(88, 24);
			this._btnMoreLessDetail.TabIndex = 34;
			this._btnMoreLessDetail.Text = "More Detail";
			this._btnMoreLessDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnMoreLessDetail.TextLess = "Less Detail";
			this._btnMoreLessDetail.TextMore = "More Detail";
			// 
			// _lblAddRemove
			// 
			this._lblAddRemove.Location = new System.Drawing.Point(480, 10);
			this._lblAddRemove.Name = "_lblAddRemove";
			this._lblAddRemove.Size = new System.Drawing.Size(78, 16);
			this._lblAddRemove.TabIndex = 35;
			this._lblAddRemove.TabStop = true;
			this._lblAddRemove.Text = "Add";
			// 
			// _upDownSquareFeet
			// 
			this._upDownSquareFeet.Location = new System.Drawing.Point(3, 8);
			this._upDownSquareFeet.Name = "_upDownSquareFeet";
			this._upDownSquareFeet.Size = new System.Drawing.Size(48, 23);
			this._upDownSquareFeet.TabIndex = 36;
			// 
			// _upDownCovered
			// 
			this._upDownCovered.Location = new System.Drawing.Point(266, 8);
			this._upDownCovered.Name = "_upDownCovered";
			this._upDownCovered.Size = new System.Drawing.Size(48, 23);
			this._upDownCovered.TabIndex = 37;
			// 
			// _upDownEnclosed
			// 
			this._upDownEnclosed.Location = new System.Drawing.Point(410, 8);
			this._upDownEnclosed.Name = "_upDownEnclosed";
			this._upDownEnclosed.Size = new System.Drawing.Size(48, 23);
			this._upDownEnclosed.TabIndex = 38;
			// 
			// DeckPatio
			// 
			this.Controls.Add(this._upDownEnclosed);
			this.Controls.Add(this._upDownCovered);
			this.Controls.Add(this._upDownSquareFeet);
			this.Controls.Add(this._lblAddRemove);
			this.Controls.Add(this._btnMoreLessDetail);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label7);
			this.Controls.Add(this._chkEnclosed);
			this.Controls.Add(this.label6);
			this.Controls.Add(this._chkCovered);
			this.Controls.Add(this._cmbMaterial);
			this.Name = "DeckPatio";
			this.Size = new System.Drawing.Size(561, 64);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
