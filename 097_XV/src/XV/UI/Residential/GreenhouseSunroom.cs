/*
 * Hosts a stack of GreenhouseSunroomItem rows in one user control, keeping
 * _greenhouseSunroomArray, the Controls collection and each row's vertical position in the same
 * order. Only a row added to an empty list becomes the add row; rows added later have IsAddItem
 * false, so their link removes them. Row events are hooked in RegisterEvents and re-raised as this
 * control's own events, so a host listens here rather than on rows. AddItem loads stored values
 * into rows, the ByKey and ByIndex getters read them back, and OnPaint alternates row colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.XVRes;

namespace XV.UI.Residential
{
	public partial class GreenhouseSunroom : UserControl, IPickListResizable
	{
		#region Private Variables

		/// <summary>
		/// Set to false by the first AddGreenhouseSunroomItem call once the designer's own controls
		/// are off the surface, so that removal happens once; from then on Controls holds only
		/// rows, which RemoveGreenhouseSunroomItem relies on.
		/// </summary>
		private bool _firstTimeFlag = true;

		/// <summary>
		/// Rows in display order; index i here must match index i in Controls, since
		/// RemoveGreenhouseSunroomItem removes the same index from both.
		/// </summary>
		[NotNull]
		public List<GreenhouseSunroomItem> _greenhouseSunroomArray = new List<GreenhouseSunroomItem>();

		#endregion

		#region Public Variables

		public bool _onLoad = true;

		#endregion

		public GreenhouseSunroom()
		{
			// Double buffering with user painting reduces flicker while rows are moved and
			// recolored.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true); 
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		#region Properties

		public int NumberOfItems { get; set; }

		/// <summary>
		/// Copied onto each row when the row is created; changing it later leaves existing rows as
		/// they were.
		/// </summary>
		public bool IsManHome { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// put it in the list and put it on this usercontrol
		/// </summary>
		/// <param name="item"></param>
        public void AddGreenhouseSunroomItem([NotNull] GreenhouseSunroomItem item)
        {
            // The designer's spinner, label, combo, check box and link are taken off the surface
            // on the first add, leaving only rows in Controls; the fields still hold them, and
            // AdjustHeight still reads the combo's Bottom when the list is empty.
            if (_firstTimeFlag)
            {
                Controls.Remove(_upDownSquareFeet);
                Controls.Remove(_lblSquareFeet);
                Controls.Remove(_cmbRoomType);
                Controls.Remove(_chkHeated);
                Controls.Remove(_lblAddRemove);

                _firstTimeFlag = false;
            }
            // Rows added here start with Key -1 until AddItem assigns a stored key.
            RegisterEvents(item);

            // setup the add remove button
            item.IsAddItem = (_greenhouseSunroomArray.Count == 0);
            item.IsManHome = IsManHome;
            item.Key = -1;

            _greenhouseSunroomArray.Add(item);

            Controls.Add(item);
        }

        public void AdjustHeight()
        {
            // With no rows the height comes from the combo box, whose designer Bottom is 8 + 21 =
            // 29, giving Height 33; otherwise it comes from the last row, so a last row with
            // Bottom 60 gives 64.
            Control ctl = _cmbRoomType;
            if (_greenhouseSunroomArray.Count > 0)
            {
                ctl = _greenhouseSunroomArray[_greenhouseSunroomArray.Count - 1];
            }
            Height = ctl.Bottom + 4;
        }

        #endregion

        #region Event Registration

		/// <summary>
		/// Every row gets these five handlers; UnhookEvents removes the same set, and Dispose calls
		/// it before disposing each row.
		/// </summary>
		void RegisterEvents([NotNull] GreenhouseSunroomItem item)
		{
			item.AddRemoveClicked += AddGreenhouseSunroomResponse;
			item.GreenhouseSunroomItemChanged += GreenhouseSunroomChangedResponse;
			item.GotFocus += MyGreenhouseSunroomItemGotFocus;
			item.CheckPoolsAndLanais += GreenHouseSunroomItemCheckPoolsAndLanaisResponse;
			item.ShowPoolLanaiMismatchDialog += GreenhouseSunroomItemShowPoolLanaiMismatchDialogResponse;
		}

		void UnhookEvents([NotNull] GreenhouseSunroomItem item)
		{
			item.AddRemoveClicked -= AddGreenhouseSunroomResponse;
			item.GreenhouseSunroomItemChanged -= GreenhouseSunroomChangedResponse;
			item.GotFocus -= MyGreenhouseSunroomItemGotFocus;
			item.CheckPoolsAndLanais -= GreenHouseSunroomItemCheckPoolsAndLanaisResponse;
			item.ShowPoolLanaiMismatchDialog -= GreenhouseSunroomItemShowPoolLanaiMismatchDialogResponse;
		}

		#endregion

		public void SetEnabled(bool enabled)
		{
			for (int i = 0, n = _greenhouseSunroomArray.Count; i < n; i++)
			{
				GreenhouseSunroomItem item = _greenhouseSunroomArray[i];
				item.SetEnabled(enabled);
			}
		}

		#region Event Responses

		/// <summary>
		/// Focus entering any row is reported as focus of this control.
		/// </summary>
		void MyGreenhouseSunroomItemGotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}

		private void AddGreenhouseSunroomResponse(object sender, EventArgs e)
		{
			// The sender must be a row in the list; otherwise IndexOf gives -1 and the list
			// indexer throws.
			int index = _greenhouseSunroomArray.IndexOf((GreenhouseSunroomItem)sender);

			// the add remove code
			AddGreenhouseSunroomIsPossible(index);

			// rewrite the static part of the screen.
			OnGreenhouseSunroomChanged();
		}

		private void GreenhouseSunroomChangedResponse(object sender, EventArgs e)
		{
			OnGreenhouseSunroomChanged();
		}

		#endregion

		#region Events

		public event GreenhouseSunroomChangedEventHandler GreenhouseSunroomChanged;

		/// <summary>
		/// Raised after a link click adds or removes a row and whenever a row reports a change, but
		/// not when AddItem adds rows, since AddItem calls AddGreenhouseSunroomIsPossible directly.
		/// </summary>
		protected virtual void OnGreenhouseSunroomChanged()
		{
			GreenhouseSunroomChangedEventHandler handler = GreenhouseSunroomChanged;
			if (handler != null) handler(this, new EventArgs());
		}

		public event GreenhouseSunroomStartAddingRowEventHandler GreenhouseSunroomStartAddingRow;

		protected virtual void OnGreenhouseSunroomStartAddingRow()
		{
			GreenhouseSunroomStartAddingRowEventHandler handler = GreenhouseSunroomStartAddingRow;
			if (handler != null) handler(this, new EventArgs());
		}

		public event GreenhouseSunroomFinishAddingRowEventHandler GreenhouseSunroomFinishAddingRow;

		protected virtual void OnGreenhouseSunroomFinishAddingRow()
		{
			GreenhouseSunroomFinishAddingRowEventHandler handler = GreenhouseSunroomFinishAddingRow;
			if (handler != null) handler(this, new EventArgs());
		}

		public event PicklistStartResizeEventHandler PicklistStartResize;

		protected virtual void OnPicklistStartResize()
		{
			PicklistStartResizeEventHandler handler = PicklistStartResize;
			if (handler != null) handler(this, new EventArgs());
		}

		public event PicklistFinishResizeEventHandler PicklistFinishResize;

		/// <summary>
		/// Unlike the other events here, the sender is the row that received focus, not this
		/// control.
		/// </summary>
		protected virtual void OnPicklistFinishResize(object visibleCntrl)
		{
			PicklistFinishResizeEventHandler handler = PicklistFinishResize;
			if (handler != null) handler(visibleCntrl, new EventArgs());
		}

		/// <summary>
		/// This and the mismatch event re-raise the rows' events unchanged, with no arguments.
		/// </summary>
		public event VoidDelegate GreenhouseSunroomItemCheckPoolsAndLanais;

		//Event fires when a new GreenhouseSunroomItem is created or a new SF is typed in
		// which fires the CheckPoolsAndLanais method which fires the OnGreenhouseSunroomItemCheckPoolsAndLanais() method
		private void OnGreenhouseSunroomItemCheckPoolsAndLanais()
		{
			VoidDelegate handler = GreenhouseSunroomItemCheckPoolsAndLanais;
			if (handler != null) handler();
		}

		public event VoidDelegate GreenhouseSunroomItemShowPoolLanaiMismatchDialog;

		//Event fires when a GreenhouseSunroomItem is removed
		private void OnGreenhouseSunroomItemShowPoolLanaiMismatchDialog()
		{
			VoidDelegate handler = GreenhouseSunroomItemShowPoolLanaiMismatchDialog;
			if (handler != null) handler();
		}

		private void GreenHouseSunroomItemCheckPoolsAndLanaisResponse()
		{
			OnGreenhouseSunroomItemCheckPoolsAndLanais();
		}

		private void GreenhouseSunroomItemShowPoolLanaiMismatchDialogResponse()
		{
			OnGreenhouseSunroomItemShowPoolLanaiMismatchDialog();
		}

		#endregion

		#region Button Logic

		/// <summary>
		/// The row's IsAddItem chooses the action: the add row appends a new row, and any other row
		/// removes itself. Index must lie within the list.
		/// </summary>
		public void AddGreenhouseSunroomIsPossible(int index)
		{
			GreenhouseSunroomItem item = _greenhouseSunroomArray[index];

			if (item.IsAddItem)
				AddNewGreenhouseSunroomItem(index);
			else
				RemoveGreenhouseSunroomItem(index);
		}

		/// <summary>
		/// While true, OnPaint skips its recoloring, so rows are not recolored while they are being
		/// moved or added.
		/// </summary>
		private bool _updating;

		private void AddNewGreenhouseSunroomItem(int index)
		{
			// The start events fire before any change and the finish events after AdjustHeight, so
			// the host can bracket the resize.
			OnPicklistStartResize();
			OnGreenhouseSunroomStartAddingRow();

			int greenhouseSunroomCountBefore = _greenhouseSunroomArray.Count;
			GreenhouseSunroomItem item = new GreenhouseSunroomItem();
			GreenhouseSunroomItem thatItem = _greenhouseSunroomArray[index];

			// position it 
			item.Top = thatItem.Top + thatItem.Height;  //y

			// copy over its values
			for (int i = 0; i < thatItem.RoomTypeCount; i++)
			{
				// The new row gets the clicked row's room type choices and starts on the first
				// one.
				item.AddRoomTypeItem(thatItem.GetRoomTypeItem(i));
			}
			item.RoomTypeSelectedIndex = 0;

			// The list is non-empty here, so the new row is never the add row and its link reads
			// as remove.
			item.IsAddItem = (_greenhouseSunroomArray.Count == 0);
			item.IsManHome = IsManHome;
			item.AddRemoveText = XVRS.REMOVE;
			item.Key = -1;

			RegisterEvents(item);

			_greenhouseSunroomArray.Add(item);

			// Only the new row lies in this range, since i runs from the old count to the new
			// count minus one. It ends up directly below the last existing row, replacing the Top
			// set above; with three rows, for example, it goes under row 2.
			_updating = true;
			// move all the GreenhouseSunroomItem down below it
			for (int i = greenhouseSunroomCountBefore, n = _greenhouseSunroomArray.Count; i < n; i++)
			{
				GreenhouseSunroomItem curItem = _greenhouseSunroomArray[i];
				GreenhouseSunroomItem prevItem = _greenhouseSunroomArray[i - 1];

				curItem.Top = prevItem.Top + prevItem.Height;

				_greenhouseSunroomArray[i] = curItem;
			}

			Controls.Add(item);
			_updating = false;

			// Tab order is renumbered to match list order, starting at 0.
			for (int i = 0; i < _greenhouseSunroomArray.Count; i++)
			{
				GreenhouseSunroomItem tItem = _greenhouseSunroomArray[i];
				tItem.TabIndex = i;
			}

			item.SetUpDownSquareFeetFocus();
			item.Select();

			//hack: This forces a reposition
			OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));
			// The direct OnPaint call above reapplies the alternating colors now that _updating is
			// off; the height is then recomputed from the new last row.
			AdjustHeight();
			OnGreenhouseSunroomFinishAddingRow();
			OnPicklistFinishResize(item);
		}

		private void RemoveGreenhouseSunroomItem(int index)
		{
			GreenhouseSunroomItem item = _greenhouseSunroomArray[index];
			// Read before removal, because the mismatch event is raised only after the row is gone
			// and the layout has settled.
			bool itemReplacesPoolLanai = item.IsScreenedLanai;

			OnPicklistStartResize();

			// Removing the same index from Controls assumes Controls holds only rows, in list
			// order.
			_greenhouseSunroomArray.RemoveAt(index);
			Controls.RemoveAt(index);

			// Rows from index onward move up to sit under their predecessor, and the pass with i
			// == Count does nothing. This step and the focus step need index >= 1; row 0 is the
			// add row, so its link never removes it. Removing row 2 of rows 0-3, for example,
			// moves old row 3 to row 1's Bottom, and focus goes to row 1.
			_updating = true;
			// move all the GreenhouseSunroomItem below it up
			for (int i = index; i <= _greenhouseSunroomArray.Count; i++)
			{
				if (i != _greenhouseSunroomArray.Count)
				{
					GreenhouseSunroomItem curItem = _greenhouseSunroomArray[i];
					GreenhouseSunroomItem prevItem = _greenhouseSunroomArray[i - 1];

					curItem.Top = prevItem.Bottom;

					_greenhouseSunroomArray[i] = curItem;
				}
			}
			_updating = false;
			OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));
			GreenhouseSunroomItem focusItem = _greenhouseSunroomArray[index - 1];
			focusItem.Focus();
			focusItem.Select();

			AdjustHeight();
			OnPicklistFinishResize(focusItem);
			// Raised last, once focus and height have settled.
			if (itemReplacesPoolLanai)
				OnGreenhouseSunroomItemShowPoolLanaiMismatchDialog();
		}

		/// <summary>
		/// Null or empty names are skipped; an index outside the list throws from the list indexer.
		/// </summary>
		public void AddRoomTypeItem(int index, [CanBeNull]string item)
		{
			GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[index];
			if (gsItem != null && !string.IsNullOrEmpty(item))
			{
				gsItem.AddRoomTypeItem(item);
			}
		}

		public void SetRoomType(int greenhouseSunroomIndex, string roomType)
		{
			GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[greenhouseSunroomIndex];
			if (gsItem != null) gsItem.RoomType = roomType;
		}

		/// <summary>
		/// Removes every row from the surface and the list but leaves _firstTimeFlag false, so the
		/// designer controls stay off the surface.
		/// </summary>
		public void ClearGreenhouseSunroom()
		{
			for (int i = 0; i < _greenhouseSunroomArray.Count; i++)
			{
				GreenhouseSunroomItem item = _greenhouseSunroomArray[i];
				if (item != null) Controls.Remove(item);
			}
			_greenhouseSunroomArray.Clear();
		}

        /// <summary>
        /// With first true, the values go into row 0, which must already exist; otherwise row 0's
        /// add action appends a row and the values go into that new last row. Loading N rows
        /// therefore takes one call with first true, then N-1 calls with false.
        /// </summary>
        public void AddItem(int sf, string roomType, bool heated, int key, bool first, int height, bool builtOverPool)
        {
            GreenhouseSunroomItem thisGreenhouseSunroomItem;
            if (!first)
            {
                AddGreenhouseSunroomIsPossible(0);    // 0 is always the first row and pass in index - add
                thisGreenhouseSunroomItem = _greenhouseSunroomArray[_greenhouseSunroomArray.Count - 1];
            }
            else
            {
                thisGreenhouseSunroomItem = _greenhouseSunroomArray[0];
            }
            thisGreenhouseSunroomItem.Key = key;
            thisGreenhouseSunroomItem.SquareFootage = sf;
            thisGreenhouseSunroomItem.RoomType = roomType;
            thisGreenhouseSunroomItem.Heated = heated;
            thisGreenhouseSunroomItem.RoomHeight = height;
            thisGreenhouseSunroomItem.BuiltOverPool = builtOverPool;
        }

        /// <summary>
        /// Returns the first row whose Key matches, or -1. Rows not loaded through AddItem keep Key
        /// -1, so a lookup of -1 matches the first such row.
        /// </summary>
        public int GetSFByKey(int key)
        {
            for (int i = 0; i < _greenhouseSunroomArray.Count; i++)
            {
                GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[i];

                if (gsItem.Key == key) return gsItem.SquareFootage;
            }
            return -1;
        }

		/// <summary>
		/// Unlike the other ByKey getters, a matching row with an empty room type does not end the
		/// search; a later row with the same key can supply the value, and if no match has one the
		/// result is the empty string.
		/// </summary>
		[NotNull]
        public string GetRoomTypeByKey(int key)
        {
            for (int i = 0; i < _greenhouseSunroomArray.Count; i++)
            {
                GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[i];

                if (gsItem.Key != key) continue;
				string rt = gsItem.RoomType;
				if (!string.IsNullOrEmpty(rt)) return rt;
            }
            return string.Empty;
        }

        /// <summary>
        /// This getter and the next two return false or 0 when no row has the key, the same as a
        /// match whose value is false or 0.
        /// </summary>
        public bool GetHeatedByKey(int key)
        {
            for (int i = 0; i < _greenhouseSunroomArray.Count; i++)
            {
                GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[i];

                if (gsItem.Key != key) continue;

                return gsItem.Heated;
            }
            return false;
        }
        
        public bool GetBuiltOverPoolByKey(int key)
        {
            foreach (GreenhouseSunroomItem gsItem1 in _greenhouseSunroomArray)
            {
                if (gsItem1.Key != key) continue;
                return gsItem1.BuiltOverPool;
            }
            return false;
        }

        public int GetRoomHeightByKey(int key)
        {
            foreach (GreenhouseSunroomItem gsItem in _greenhouseSunroomArray)
            {
               if (gsItem.Key != key) continue;
                return gsItem.RoomHeight;
            }
            return 0;
        }

        /// <summary>
        /// The ByIndex getters let the list indexer throw on an index out of range; the fallback
        /// values cover only a null entry.
        /// </summary>
        public int GetKeyByIndex(int index)
        {
            GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[index];

            if (gsItem != null) return gsItem.Key;

            return -1;
        }

        public int GetSFByIndex(int index)
        {
            GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[index];

            if (gsItem != null) return gsItem.SquareFootage;

            return -1;
        }

        [NotNull]
        public string GetRoomTypeByIndex(int index)
        {
            GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[index];

            if (gsItem != null)
            {
				string rt = gsItem.RoomType;
				if (!string.IsNullOrEmpty(rt)) return rt;
            }
            return string.Empty;
        }

        public bool GetHeatedByIndex(int index)
        {
            GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[index];

            return gsItem != null && gsItem.Heated;
        }
        
        public bool GetBuiltOverPoolByIndex(int index)
        {
            GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[index];

            return gsItem != null && gsItem.BuiltOverPool;
        }

        public int GetRoomHeightByIndex(int index)
        {
            GreenhouseSunroomItem gsItem = _greenhouseSunroomArray[index];

            if (gsItem != null) return gsItem.RoomHeight;
            return 0;
        }

        public int GetCount()
        {
            return _greenhouseSunroomArray.Count;
        }

        /// <summary>
        /// Returns the number of Greenhouse or Sunroom selections that are built over pools (not 0SF).
        /// </summary>
        /// <returns></returns>
        public int GetBuiltOverPoolCount()
        {
            // Counts one per row that is a screened lanai, has more than 0 square feet and is
            // built over a pool.
            int totalSF = 0;

            foreach (GreenhouseSunroomItem gsItem in _greenhouseSunroomArray)
            {
                if (gsItem.IsScreenedLanai && gsItem.SquareFootage > 0 && gsItem.BuiltOverPool) totalSF++;
            }
            return totalSF;
        }
        
        #endregion

        /// <summary>
        /// Does nothing at design time or while _updating is set; otherwise it takes the parent's
        /// background and recolors the rows. Add and remove call it directly after clearing
        /// _updating.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (!DesignMode && !Design.DesignTime && !_updating)
            {
                if (Parent != null)
                {
                    BackColor = Parent.BackColor;
                }
                ResetColors();
            }
        }

        private void ResetColors()
        {
            // Rows alternate: even indexes get this control's BackColor and odd ones the system
            // Control color, so rows 0, 2 and 4 match the parent while 1 and 3 stand out.
            for (int i = _greenhouseSunroomArray.Count, n = 0; n < i; n++)
            {
                GreenhouseSunroomItem item = _greenhouseSunroomArray[n];
                item.BackColor = (n%2 == 0 ? BackColor : Color.FromKnownColor(KnownColor.Control));
            }
        }

        /// <summary>
        /// Each row is unhooked and taken off the surface before it is disposed; base disposal runs
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //all GreenhouseSunroomItem's need to be disposed
                if (_greenhouseSunroomArray.Count > 0)
                {
                    foreach (GreenhouseSunroomItem item in _greenhouseSunroomArray)
                    {
                        if (item != null)
                        {
                            UnhookEvents(item);
                            Controls.Remove(item);
                            item.Dispose();
                        }
                    }
                }
            }

            base.Dispose(disposing);
        }
    }
}
