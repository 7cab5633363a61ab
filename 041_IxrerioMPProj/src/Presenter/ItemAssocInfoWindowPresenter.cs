/*
 * Drives a dialog that shows association information for one PTItemDoc, passing the model's title,
 * core state, estimate data and item straight through as properties. Initialized builds the window
 * title from the item's translated category and selection plus its first activity code, then
 * raises EventSetInitialStates. ED, PTItem and that event must therefore be assigned before
 * Initialized runs. Closing records acceptance on the model before raising EventCloseForm.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ItemAssocInfoWindowPresenter : PresenterDialog<ItemAssocInfoWindowModel>
    {
        public ItemAssocInfoWindowPresenter(ItemAssocInfoWindowModel model) : base(model) { }

        public DelegateSetStates EventSetInitialStates { get; set; }
        public DelegateCloseForm EventCloseForm { get; set; }

        public override void Initialized()
        {
            TestEvents();
            SetWindowTitle();

            EventSetInitialStates();
        }

        public string WindowTitle
        {
            get { return _model.WindowTitle; }
            set { _model.WindowTitle = value; }
        }

        public ICoreState CoreState
        {
            get { return _model.CoreState; }
            set { _model.CoreState = value; }
        }

        public EstData ED
        {
            get { return _model.ED; }
            set { _model.ED = value; }
        }

        public PTItemDoc PTItem
        {
            get { return _model.PTItem; }
            set { _model.PTItem = value; }
        }

        private void TestEvents()
        {
        }

        private void CloseForm(bool accept)
        {
            // DialogAccepted is written before the close event fires, so handlers that read the
            // model already see the outcome.
            _model.DialogAccepted = accept;
            EventCloseForm(accept);
        }

        public void CloseButtonPressed()
        {
            CloseForm(true);
        }

        public void SetWindowTitle()
        {
            // actCode stays empty when the item has no activities; otherwise only the first
            // activity's code goes into the title.
            string actCode = "";
            PTItemActDoc ptItemActDoc;
            if (PTItem.GetFirst(out ptItemActDoc))
            {
                actCode = ptItemActDoc.Act;
            }

            // Cat and Sel are converted to display form through the estimate's translator before
            // Item.BuildCode joins them into the title code.
            string catDisp = ED.Xm8State.Translator.CatCodeToDisplay(PTItem.Cat);
            string selDisp = ED.Xm8State.Translator.SelCodeToDisplay(PTItem.Cat, PTItem.Sel);

            this.WindowTitle = RS.ITEM_ASSOC_INFO(Core.Data.Item.BuildCode(catDisp, selDisp), actCode);
        }

        #region Nested type: DelegateCloseForm

        public delegate void DelegateCloseForm(bool accept);

        #endregion

        #region Nested type: DelegateSetStates

        public delegate void DelegateSetStates();

        #endregion
    }
}
