/*
 * Backs a dialog for editing the unit price of one transfer item, with the editing itself done by
 * an embedded control presenter. The constructor wires the child presenter so it can close this
 * window, then sets the buttons and the title once. OK saves through the child and marks the
 * dialog accepted. Cancel restores the item from the model's clone and marks it rejected.
 */
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Global;

namespace Ixrerio.MP.EWD.Presenter
{
    public class UnitPriceEditPresenter : PresenterDialog<UnitPriceModel>
    {
    // private fields
    private string _title;
    private string _cancelButtonText;
    private bool _okButtonVisible;

    // c-tor
        public UnitPriceEditPresenter(UnitPriceModel model) : base(model)
        {
            // OK starts visible; only view-only mode hides it.
            _okButtonVisible = true;

            UnitPriceEditControlPresenter = new UnitPriceEditControlPresenter(_model.UnitPriceControlModel);
            // The child presenter can close this window directly, bypassing OkPressed and
            // CancelPressed, so DialogAccepted is not set on that path.
            UnitPriceEditControlPresenter.CloseParentWindow += CloseWindow;
            InitButtons();
            InitTitle();
        }

        public override void Initialized()
        {}

        private void InitButtons()
        {
            // View-only mode shows Close and hides OK. The other branch only relabels Cancel, so
            // it never makes a hidden OK visible again.
            if (_model.UnitPriceControlModel.ViewOnly)
            {
                CancelButtonText = RS.GENERIC_CLOSE_BUTTON;
                OkButtonVisible = false;
            }
            else
            {
                CancelButtonText = RS.GENERIC_CANCEL_BUTTON;
            }
        }

        private void InitTitle()
        {
            // Category, selection and activity codes are translated to display text for the title.
            // Selection needs its category to be translated.
            string catDisplay = Translator.CatCodeToDisplay(_model.TrItemSource.Cat);
            string selDisplay = Translator.SelCodeToDisplay(_model.TrItemSource.Cat, _model.TrItemSource.Sel);
            string actDisplay = Translator.ActCodeToDisplay(_model.TrItemSource.Act);

            // An item whose unit price was already modified gets a different title resource,
            // filled with the same three display values.
            if (_model.TrItemSource.UnitPriceModified)
            {
                Title = RS.EWD2_EDIT_EX_UNIT_PRICE_INFO_(catDisplay, selDisplay, actDisplay);
            }
            else
            {
                Title = RS.EWD2_EDIT_UNIT_PRICE_INFO_(catDisplay, selDisplay, actDisplay);
            }
        }

        #region properties

        private Translator Translator
        {
            get { return _model.Translator; }
        }

        public UnitPriceEditControlPresenter UnitPriceEditControlPresenter { get; set; }

        public string Title
        {
            get { return _title; }
            // Set only in the constructor and raises no change notice.
            private set { _title = value; }
        }

        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            private set
            {
                _cancelButtonText = value;
                OnChange(() => CancelButtonText);
            }
        }

        public bool OkButtonVisible
        {
            get { return _okButtonVisible; }
            private set
            {
                _okButtonVisible = value;
                OnChange(() => OkButtonVisible);
            }
        }

        #endregion
        #region methods

        public void OkPressed()
        {
            // When UsePrice is set, the button state is worked out again from ViewOnly before
            // saving.
            if(_model.UnitPriceControlModel.UsePrice)
                InitButtons();

            UnitPriceEditControlPresenter.SaveData();
            Close(accepted: true);
        }

        public void CancelPressed()
        {
            // Cancel copies the saved clone back onto the source item, undoing any edits made
            // through the control.
            _model.TrItemSource.Assign(_model.TrItemClone);
            Close(accepted:false);
        }

        public void ViewLoaded()
        {
            // Lets the child presenter run its work that needs the view already shown.
            UnitPriceEditControlPresenter.ViewRendered();
        }

        #endregion

        private void Close(bool accepted)
        {
            // The result is stored before closing so the caller can read it once the dialog
            // returns.
            _model.DialogAccepted = accepted;
            CloseWindow();
        }
    }
}
