/*
 * Backs a two-button dialog for an item's insured price and estimated loss. The constructor adds
 * OK and Cancel to the model's button list. Each button sets only the presenter's DialogResult
 * before closing, and the entered values stay on the model.
 */
using System;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;


namespace Ixrerio.MP.ClaimManager.Presenter {

    public class AddEstimateLossPresenter : Core.Sys.PresenterDialog<AddEstimateLossModel> {

        [NotNull]
        public ButtonListModel ButtonList {
            get { return _model.ButtonList; }
        }
        [NotNull]
        public String WindowTitle {
            get { return _model.Title; }
            [NotNull]
            set {
                _model.Title = value;
                OnChange("WindowTitle");
            }
        }
        [NotNull]
        public String ItemDesc {
            get { return _model.Item; }
            [NotNull]
            set {
                _model.Item = value;
                OnChange("ItemDesc");
            }
        }
        /// <summary>
        /// Notifications use the presenter's property names, which differ from the model fields
        /// they wrap, so bindings target these names.
        /// </summary>
        public Double InsurancePrice {
            get { return _model.Insurance; }
            set {
                _model.Insurance = value;
                OnChange("InsurancePrice");
            }
        }
        public Double EstimatedLossPrice {
            get { return _model.Loss; }
            set {
                _model.Loss = value;
                OnChange("EstimatedLossPrice");
            }
        }

        public AddEstimateLossPresenter([NotNull] AddEstimateLossModel model) : base(model) {
            // Starts undecided, so a close without either button leaves DialogResult null.
            DialogResult = null;
            ButtonList.CreateButton(new ButtonController(true, RS.GENERIC_OK_BUTTON, OKClick));
            ButtonList.CreateButton(new ButtonController(true, RS.CANCEL, CancelClick));
            // Raised once the buttons exist, so a view already bound to ButtonList picks them up.
            OnChange("ButtonList");
        }

        public override void Initialized() { }

        internal void OKClick() {
            DialogResult = true;
            CloseWindow();
        }

        internal void CancelClick() {
            DialogResult = false;
            CloseWindow();
        }
    }

}
