/*
 * Backs an add-building dialog. Each property reads or writes one AddBuildingModel field and
 * raises a change notification under its own name. DoOk and DoCancel record the outcome on both
 * the presenter and the model before closing.
 */
using System;
using Core.Sys;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter {

    public class AddBuildingPresenter : PresenterDialog<AddBuildingModel> {

        public AddBuildingPresenter(AddBuildingModel model) : base(model) { }

        public override void Initialized() { }

        public Boolean AddingNew { get { return _model.AddingNew; } }

        public String Description {
            get { return _model.Description; }
            set {
                _model.Description = value;
                this.OnChange("Description");
            }
        }

        public Double Quantity {
            get { return _model.Quantity; }
            set {
                // The model stores an integer, and the checked cast truncates, so 3.9 becomes 3. A
                // NaN or a value outside the Int32 range throws OverflowException before the model
                // or the notification is touched.
                _model.Quantity = checked((Int32)value);
                this.OnChange("Quantity");
            }
        }

        public Double FullRepairCost {
            get { return _model.FullRepairCost; }
            set {
                _model.FullRepairCost = value;
                this.OnChange("FullRepairCost");
            }
        }

        public Double DepreciationAmount {
            get { return _model.DepreciationAmount; }
            set {
                _model.DepreciationAmount = value;
                this.OnChange("DepreciationAmount");
            }
        }

        public Double FloodLoss {
            get { return _model.FloodLoss; }
            set {
                _model.FloodLoss = value;
                this.OnChange("FloodLoss");
            }
        }

        public Double WindLoss {
            get { return _model.WindLoss; }
            set {
                _model.WindLoss = value;
                this.OnChange("WindLoss");
            }
        }

        public void DoCancel() {
            // The result is set on both objects so that callers reading either the presenter or
            // the model see the outcome after the window closes.
            DialogResult = false;
            _model.DialogResult = false;
            CloseWindow();
        }

        public void DoOk() {
            DialogResult = true;
            _model.DialogResult = true;
            CloseWindow();
        }
    }
}
