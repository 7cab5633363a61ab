/*
 * Base class for the step-through pages that apply a global change one item at a time. The
 * constructor takes the shared item set and its return object, and sets IsPV from Ret.Pause.
 * RunChanges sets up the progress bar, rewinds the items, moves to the first valid item and shows
 * its room and description; it returns false if there is none. OK commits the current item and
 * moves on, Skip moves on without committing, and Abort closes with Cancel; moving past the last
 * item closes with OK. Subclasses adjust this through CurrItemIsValid, SetFieldsForCurrentItem and
 * CommitChangesForCurrentItem.
 */
using System;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using Core.MP.Model;
using Core.Sys;
using Core.MP.Model.UI;
using Ixrerio.Data;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class PVBaseModel : PVNavigationModel
    {
        internal Action<String> OnPropertyChange;
        /// <summary>
        /// Called by Close after DialogResult has been set, so the handler can read the final
        /// result.
        /// </summary>
        internal Action ClosePV;
        internal Action<String> ShowMessage;

        #region Data
        public GlobalEstChangesReturn Ret { get; protected set; }
        [NotNull]  
        protected GlobalEstChangesItems ChangeItems;
        #endregion

        public Result DialogResult { get; set; }

        public EstData EstData
        {
            get { return ChangeItems.EstData; }
        }

        public EDPL Edpl
        {
            get { return ChangeItems.Edpl; }
        }

        public IXm8State Xm8State
        {
            get { return ChangeItems.EstData.Xm8State; }
        }

        internal bool ViewShouldBeClosed {get; set;}

        internal int ItemCount
        {
            get { return ChangeItems.Count; }
        }

        private String _title;
        internal String Title
        {
            get { return _title; }
            set { _title = value; OnChange("Title"); }
        }

        private bool _isPV;
        internal bool IsPV
        {
            get { return _isPV; }
            set { _isPV = value; OnChange("IsPV"); }
        }

        private String _roomName;
        internal String RoomName
        {
            get { return _roomName; }
            set { _roomName = value; OnChange("RoomName"); }
        }

        private String _item;
        internal String Item
        {
            get { return _item; }
            set { _item = value; OnChange("Item"); }
        }

       
        #region Init
        public PVBaseModel([NotNull] GlobalEstChangesItems items)
        {
            // Runs before ChangeItems is assigned, so it must not use it. The base constructor has
            // already created OkAllButton, which CommonInit hides.
            CommonInit();
            
            ChangeItems = items;
            Ret = ChangeItems.Ret;
            IsPV = Ret.Pause;
            
            ViewShouldBeClosed = true;
        }

        private void CommonInit()
        {
            // Stays Cancel unless Close is given another result.
            DialogResult = Result.Cancel;
            Title = RS.PV_COVERAGE_TITLE;
            OkAllButton.IsVisible = false;
        }

        protected void InitProgressBar()
        {
            // The maximum is the item count, and the value starts at -1. The first
            // SelectedNextItem raises it to 0, so the text reads item 1 of N.
            XactProgressBarModel.ProgressBarMaxValue = ChangeItems.Count;
            XactProgressBarModel.Initialize(RS.ITEM_PROGRESS(0, XactProgressBarModel.ProgressBarMaxValue));
            XactProgressBarModel.ProgressBarValue = -1;
            XactProgressBarModel.ProgressBarVisible = true;

            // Progress only advances when stepping with pauses, because only then is the handler
            // attached.
            if (Ret.Pause) ChangeItems.SelectedNextItem += NextChangeItemSelected;
        }
        #endregion

        protected void OnChange(String propName)
        {
            Action<String> handler = OnPropertyChange;
            if (handler != null) handler(propName);
        }

        protected void Close(Result dialogResult)
        {
            DialogResult = dialogResult;
            
            Action handler = ClosePV;
            if (handler != null) handler();
        }

        internal virtual bool RunChanges()
        {
            InitProgressBar();

            // Rewinding puts the cursor before the first item, so the next GotoNextItem lands on
            // it.
            ChangeItems.ResetToBeforeBeginning();

            if (!GotoNextValidItem()) return false;
            
            SetFieldsForCurrentItem();
            return true;
        }

        /// <summary>
        /// Keeps advancing until an item passes CurrItemIsValid or the items run out, using one
        /// recursive call per skipped item. For example, with A invalid and B valid, it lands on B
        /// and returns true.
        /// </summary>
        protected virtual bool GotoNextValidItem()
        {
            if (!ChangeItems.GotoNextItem()) return false;

            return CurrItemIsValid() || GotoNextValidItem();
        }

        protected virtual bool CurrItemIsValid()
        {
            return true;
        }

        protected virtual void SetFieldsForCurrentItem()
        {
            RoomName = ChangeItems.CurrentRoom;
            Item = ChangeItems.CurrentItemDescription;
        }

        protected virtual void CommitChangesForCurrentItem()
        {
            ChangeItems.SaveChanges();
        }
        
        #region Events
        /// <summary>
        /// The current item is committed before moving on; if it was the last valid item, the page
        /// closes with OK.
        /// </summary>
        protected override void OnOK()
        {
            CommitChangesForCurrentItem();
            if (!GotoNextValidItem())
            {
                Close(Result.OK);
                return;
            }

            SetFieldsForCurrentItem();
        }
        
        /// <summary>
        /// Same as OnOK but without committing, so skipped items keep their values.
        /// </summary>
        protected override void OnSkip()
        {
            if (!GotoNextValidItem())
            {
                Close(Result.OK);
                return;
            }

            SetFieldsForCurrentItem();
        }

        protected override void OnAbort()
        {
            Close(Result.Cancel);
        }

        /// <summary>
        /// Increments the value and then shows value + 1, because the value counts from 0 while the
        /// text counts from 1.
        /// </summary>
        protected void NextChangeItemSelected(object sender, EventArgs e)
        {
            XactProgressBarModel.ProgressBarValue++;
            XactProgressBarModel.SetAction(RS.ITEM_PROGRESS(XactProgressBarModel.ProgressBarValue + 1, XactProgressBarModel.ProgressBarMaxValue));
        }
        #endregion
    }
}
