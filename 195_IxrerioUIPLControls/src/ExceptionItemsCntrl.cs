/*
 * A vertical stack of ExceptionItemCntrl rows under a header, one row for each ExceptionItemDoc in
 * an ExceptionItemsDoc shared with every row. Initialize builds the rows from the collection. The
 * Add Rule link appends a new item and row, and a row's remove link deletes both and shifts the
 * rows below it upward. Any change in a row runs Save, which drops items and rows with an empty
 * category, validates the rest and writes them back, and then raises ExceptionItemsCntrlChanged.
 * The _inInit flag keeps Save from running while rows are being built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Core.UI;

namespace Ixrerio.UI.PLControls
{
    public class ExceptionItemsCntrl : Xm8UserControl
    {
        public delegate void ViewExceptionChangedHandler(ExceptionDoc tdDoc, string exceptionName);
        public EventHandler ExceptionItemsCntrlChanged;    

        private List<ExceptionItemCntrl> _exItemControls = new List<ExceptionItemCntrl>();
        private IXm8State _xm8State;
        private CategoryList _categoryList;
        private ExceptionItemsDoc _exceptionItemsDoc;

        private int _verticalSpacing = 2;
        private bool _readOnly;
        /// <summary>
        /// True while Initialize is adding rows, so OnChanged skips Save during that time.
        /// </summary>
        private bool _inInit;

        private Label _lblSelectorList;
        private Label _lblSelectors;
        private Label _lblCategory;
        private ErrorProvider _reqInputErr;
        private LinkLabel _llAddRule;
        private Panel _cardTDs;
        private Panel _exceptionItemsPnl;
        private IContainer components;

		#region Windows Form Designer generated code

		
		public ExceptionItemsCntrl()
		{
			InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Detaches this control's remove handler from each row it still holds.
			if( disposing )
			{
                foreach (var exItemCntrl in _exItemControls)
                    exItemCntrl.RemoveLinkClickedEvent -= Ctrl_RemoveLinkClickedEvent;

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lblSelectorList = new System.Windows.Forms.Label();
            this._lblSelectors = new System.Windows.Forms.Label();
            this._lblCategory = new System.Windows.Forms.Label();
            this._llAddRule = new System.Windows.Forms.LinkLabel();
            this._reqInputErr = new System.Windows.Forms.ErrorProvider(this.components);
            this._cardTDs = new System.Windows.Forms.Panel();
            this._exceptionItemsPnl = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._reqInputErr)).BeginInit();
            this._cardTDs.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblSelectorList
            // 
            this._lblSelectorList.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblSelectorList.Location = new System.Drawing.Point(185, 2);
            this._lblSelectorList.Name = "_lblSelectorList";
            this._lblSelectorList.Size = new System.Drawing.Size(446, 14);
            this._lblSelectorList.TabIndex = 2;
            this._lblSelectorList.Text = "Selector List";
            this._lblSelectorList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblSelectors
            // 
            this._lblSelectors.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblSelectors.Location = new System.Drawing.Point(79, 2);
            this._lblSelectors.Name = "_lblSelectors";
            this._lblSelectors.Size = new System.Drawing.Size(100, 14);
            this._lblSelectors.TabIndex = 1;
            this._lblSelectors.Text = "Selectors";
            this._lblSelectors.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblCategory
            // 
            this._lblCategory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblCategory.Location = new System.Drawing.Point(4, 2);
            this._lblCategory.Name = "_lblCategory";
            this._lblCategory.Size = new System.Drawing.Size(67, 14);
            this._lblCategory.TabIndex = 0;
            this._lblCategory.Text = "Category";
            this._lblCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _llAddRule
            // 
            this._llAddRule.AutoSize = true;
            this._llAddRule.Location = new System.Drawing.Point(632, 3);
            this._llAddRule.Name = "_llAddRule";
            this._llAddRule.Size = new System.Drawing.Size(51, 13);
            this._llAddRule.TabIndex = 3;
            this._llAddRule.TabStop = true;
            this._llAddRule.Text = "Add Rule";
            this._llAddRule.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._llAddRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._llAddCoverage_LinkClicked);
            // 
            // _reqInputErr
            // 
            this._reqInputErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._reqInputErr.ContainerControl = this;
            // 
            // _cardTDs
            // 
            this._cardTDs.AutoSize = true;
            this._cardTDs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._cardTDs.Controls.Add(this._lblCategory);
            this._cardTDs.Controls.Add(this._lblSelectors);
            this._cardTDs.Controls.Add(this._llAddRule);
            this._cardTDs.Controls.Add(this._lblSelectorList);
            this._cardTDs.Location = new System.Drawing.Point(3, 3);
            this._cardTDs.Name = "_cardTDs";
            this._cardTDs.Size = new System.Drawing.Size(686, 16);
            this._cardTDs.TabIndex = 1;
            // 
            // _exceptionItemsPnl
            // 
            this._exceptionItemsPnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._exceptionItemsPnl.AutoScroll = true;
            this._exceptionItemsPnl.Location = new System.Drawing.Point(0, 22);
            this._exceptionItemsPnl.Name = "_exceptionItemsPnl";
            this._exceptionItemsPnl.Size = new System.Drawing.Size(700, 400);
            this._exceptionItemsPnl.TabIndex = 0;
            // 
            // ExceptionItemsCntrl
            // 
            this.AutoScroll = true;
            this.Controls.Add(this._exceptionItemsPnl);
            this.Controls.Add(this._cardTDs);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExceptionItemsCntrl";
            this.Size = new System.Drawing.Size(701, 426);
            ((System.ComponentModel.ISupportInitialize)(this._reqInputErr)).EndInit();
            this._cardTDs.ResumeLayout(false);
            this._cardTDs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Disposes and forgets any earlier rows, then adds one row per item in collection order.
        /// An empty collection gets one blank row only when it is editable.
        /// </summary>
        public void Initialize(
                IXm8State xm8State,
                CategoryList categoryList,
                ExceptionItemsDoc exceptionItemsDoc,
                bool readOnly)
        {
            _inInit = true;
            _xm8State = xm8State;
            _categoryList = categoryList;
            _exceptionItemsDoc = exceptionItemsDoc;
            _readOnly = readOnly;
            base.Initialize(_xm8State);

            foreach (var exItemCntrl in _exItemControls)
                exItemCntrl.Dispose();
            _exItemControls.Clear();

            ExceptionItemDoc exItemDoc;
            if (_exceptionItemsDoc.GetFirst(out exItemDoc))
            {
                do
                {
                    AddExceptionItem(exItemDoc);
                }
                while(_exceptionItemsDoc.GetNext(ref exItemDoc));
            }
            else if (!_readOnly)
                AddExceptionItem(null);
            _inInit = false;
        }

        /// <summary>
        /// Prunes empty items and rows, then validates every row before saving any of them. If one
        /// row has no category, the method returns false and writes nothing. With no collection
        /// bound, it returns true.
        /// </summary>
        public bool Save()
        {
            if (_exceptionItemsDoc != null)
            {
                RemoveEmptyExceptionItem();
                RemoveEmptyControls();

                int count = _exItemControls.Count;
                for (int i = 0; i < count; i++)
                {
                    if (!_exItemControls[i].AllowClose())
                        return false;
                }

                for (int i = 0; i < count; i++)
                    _exItemControls[i].SaveInformation();
            }
            return true;
        }

        public void SetReadOnly(bool readOnly)
        {
            _readOnly = readOnly;
            foreach(var exItemCntrl in _exItemControls)
                exItemCntrl.SetReadOnly(readOnly);
            EnableDisableAddRuleLink();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null document creates a new empty item and adds it to the collection before the row is
        /// built.
        /// </summary>
        private void AddExceptionItem(ExceptionItemDoc tdDoc)
        {
            ExceptionItemDoc exItemDoc;
            _exceptionItemsDoc.GetFirst(out exItemDoc);

            if (tdDoc == null)
            {
                tdDoc = new ExceptionItemDoc();
                _exceptionItemsDoc.Add(tdDoc);
            }

            // Create the control
            var ctrl = new ExceptionItemCntrl();

            // Set the location of the control rowPanel
            int x = _lblCategory.Location.X;
            // Stacks each row below the previous one with VerticalSpacing between them. For
            // example, with spacing 2 and a last row at y 2 with height 27, the new row goes at y
            // 31.
            int y = VerticalSpacing;
            if (_exItemControls.Count > 0)
            {
                var last = _exItemControls[_exItemControls.Count - 1];
                y += last.Location.Y + last.Height;
            }
            ctrl.Location = new Point(x, y);
            ctrl.Visible = true;

            // Initialize the control
            ctrl.Initialize(_xm8State, _categoryList, _exceptionItemsDoc, tdDoc, _readOnly);

            // Add events
            ctrl.RemoveLinkClickedEvent += new EventHandler(Ctrl_RemoveLinkClickedEvent);
            ctrl.ExceptionItemChangedEvent += new ExceptionItemCntrl.ExceptionItemChangedHandler(Ctrl_ExceptionsChangedEvent);

            // Add control to list
            _exItemControls.Add(ctrl);

            // Add the control to the Controls collection of the main panel
            _exceptionItemsPnl.Controls.Add(ctrl);
            ctrl.Focus();

            ctrl.RemoveLinkVisible = !_readOnly;
            EnableDisableAddRuleLink(ctrl);
        }

        /// <summary>
        /// Removes at most one empty row, and only while more than one row exists. The break is
        /// needed because RemoveExceptionItem changes _exItemControls, and continuing the foreach
        /// after that would throw.
        /// </summary>
        private void RemoveEmptyControls()
        {
            foreach (ExceptionItemCntrl ctrl in _exItemControls)
            {
                if (ctrl.ExceptionItem.Category.Length == 0 &&_exItemControls.Count > 1)
                {
                    RemoveExceptionItem(ctrl);
                    break; // Only one is possible we go back already.
                }
            }
        }

        /// <summary>
        /// Walks backwards because each removal drops an entry from _exItemControls by index.
        /// </summary>
        public void RemoveAllControls()
        {
            int count = _exItemControls.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                var ctrl = _exItemControls[i];
                RemoveExceptionItem(ctrl);
            }
        }

        /// <summary>
        /// If the first item has an empty category, only that item is removed. Otherwise the walk
        /// fetches each successor before removing the current item, so a removal does not cut off
        /// the rest of the traversal.
        /// </summary>
        private void RemoveEmptyExceptionItem()
        {
            ExceptionItemDoc rd;
            if (!_exceptionItemsDoc.GetFirst(out rd))
                return;
            if (rd.Category.Length == 0)
            {
                _exceptionItemsDoc.Remove(rd);
                return;
            }

            bool next;
            ExceptionItemDoc rdNext = null;
            if (_exceptionItemsDoc.GetNext(ref rd))
            {
                do
                {
                    // Get the next first
                    next = _exceptionItemsDoc.GetNext(rd, out rdNext);

                    // Now remove
                    if (rd.Category.Length == 0)
                        _exceptionItemsDoc.Remove(rd);

                    // Last step, move to next
                    if (next)
                        rd.CloneReferenceFrom(rdNext);
                } while (next);
            }
        }

        private void SetChangedSemaphore(bool setting)
        {
            for (int i = 0, n = _exItemControls.Count; i < n; i++)
                _exItemControls[i].DisableChangedEvent = setting;
        }

        /// <summary>
        /// Finds the sender's index by reference, so a sender that is not one of these rows is
        /// ignored.
        /// </summary>
        private void RemoveExceptionItem(object sender)
        {
            // Find the control which sent the event.
            int i = -1;
            int n = _exItemControls.Count;
            for (int j = 0; j < n; j++)
            {
                if (sender == _exItemControls[j])
                    i = j;
            }
            if (i != -1)
            {
                var ctrlRemove = _exItemControls[i];

                // Moves every later row into the slot of the row above it. For example, with rows
                // at y 2, 31 and 60, removing the first moves the others to 2 and 31.
                Point prevPos = ctrlRemove.Location;
                for (int j = i + 1; j < n; j++)
                {
                    var exItemCntrl = _exItemControls[j];
                    Point newPos = exItemCntrl.Location;

                    exItemCntrl.Location = prevPos;
                    prevPos = newPos;
                }

                // Remove the exception item from the collection
                ExceptionItemDoc exItemDoc;
                // The item is removed only when a lookup by its category finds a match in the
                // collection.
                if (_exceptionItemsDoc.Get(ctrlRemove.ExceptionItem.Category, out exItemDoc))
                    _exceptionItemsDoc.Remove(ctrlRemove.ExceptionItem);

                // Remove it from the UI
                _exceptionItemsPnl.Controls.Remove(ctrlRemove);
                _exItemControls.RemoveAt(i);
                n--;

                // Sets DisableChangedEvent on every row while focus moves. Focus goes to the row
                // that took the removed row's index, or to the previous row if the last one was
                // removed.
                SetChangedSemaphore(true);
                // Set the focus
                int focus = (i < n) ? i : i - 1;
                if (focus > -1 && focus < _exItemControls.Count)
                    _exItemControls[focus].Focus();
                SetChangedSemaphore(false);

                EnableDisableAddRuleLink();
                if (_exItemControls.Count > 0)
                    _exItemControls[0].RemoveLinkVisible = !_readOnly;
            }
        }

        /// <summary>
        /// Add Rule is enabled only when editable and either no rows exist or the last row has a
        /// category, so a second blank row cannot be added.
        /// </summary>
        private void EnableDisableAddRuleLink()
        {
            if (_exItemControls.Count >= 0)
                _llAddRule.Enabled = !_readOnly && (_exItemControls.Count == 0
                        || (_exItemControls[_exItemControls.Count - 1].ExceptionItem.Category.Length != 0));
        }

        /// <summary>
        /// Tests the given row instead of the last one. AddExceptionItem passes the row it just
        /// appended.
        /// </summary>
        private void EnableDisableAddRuleLink(ExceptionItemCntrl cntrl)
        {
            _llAddRule.Enabled = !_readOnly && (_exItemControls.Count == 0
                    || (cntrl.ExceptionItem.Category.Length != 0));
        }

        #endregion

        #region Properties

        public int VerticalSpacing
        {
            get { return _verticalSpacing; }
            set { _verticalSpacing = value; }
        }

        #endregion

        #region Ixrerio Form Events

        private void _llAddCoverage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddExceptionItem(null);
        }

        private void Ctrl_RemoveLinkClickedEvent(object sender, EventArgs e)
        {
            RemoveExceptionItem(sender);
        }

        /// <summary>
        /// Writes the last row's fields back before the Add Rule check, so that check sees the
        /// category that was just chosen.
        /// </summary>
        private void Ctrl_ExceptionsChangedEvent(ExceptionItemCntrl covCtrl)
        {
            if (_exItemControls.Count - 1 >= 0)
                _exItemControls[_exItemControls.Count - 1].SaveInformation();

            EnableDisableAddRuleLink();
            OnChanged();
        }

        /// <summary>
        /// Outside initialisation, every change runs a full Save, which may remove empty rows
        /// before listeners are notified.
        /// </summary>
        private void OnChanged()
        {
            if (!_inInit)
                Save();

            var handler = ExceptionItemsCntrlChanged;
            if (handler != null)
                handler(this, new EventArgs());
        }

        #endregion
    }
}
