/*
 * Backs a dialog that adds or edits one contents-worksheet entry and hands the result to a
 * ContentsWorksheetPresenter. Its buttons reach it through three RelayCommands. OK passes the
 * model itself to the contents presenter and clears the fields. The dialog then closes, unless
 * auto-add is on and it is not editing, in which case it stays open for the next entry.
 */
using System;
using Core.Interface.ITables;
using Core.Rpt.Res;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter {

    public class AddContentsWorksheetPresenter : PresenterDialog<AddContentsWorksheetModel> {
        /// <summary>
        /// Receives the filled-in model on OK; this dialog keeps no entries of its own.
        /// </summary>
        private readonly ContentsWorksheetPresenter _contentsPresenter;

        [NotNull]
        public RelayCommand OkCommand { get; private set; }

        [NotNull]
        public RelayCommand CancelCommand { get; private set; }

        [NotNull]
        public RelayCommand AutoAddCommand { get; private set; }

        public AddContentsWorksheetPresenter([NotNull] AddContentsWorksheetModel model, [NotNull] ContentsWorksheetPresenter contentsPresenter) : base(model) {
            OkCommand = new RelayCommand(OkClicked);
            CancelCommand = new RelayCommand(CancelClicked);
            AutoAddCommand = new RelayCommand(AutoAddClicked);
            _contentsPresenter = contentsPresenter;
        }

        public override void Initialized() {}

        /// <summary>
        /// The toggle is hidden while editing, since auto-add only affects new entries.
        /// </summary>
        public Boolean IsAutoAddVisible { get { return !_model.Edit; } }

        public Boolean AutoAdd { get { return _model.AutoAdd; } }

        public Boolean Edit { get { return _model.Edit; } }

        [CanBeNull]
        public String Description {
            get { return _model.Description; }
            set {
                _model.Description = value;
                OnChange("Description");
            }
        }

        public Double Quantity {
            get { return _model.Quantity; }
            set {
                // The checked cast truncates, so 2.5 becomes 2; NaN or out-of-range values throw
                // OverflowException.
                _model.Quantity = checked((Int32)value);
                OnChange("Quantity");
            }
        }

        public Double ReplacementCost {
            get { return _model.ReplacementCost; }
            set {
                _model.ReplacementCost = value;
                OnChange("ReplacementCost");
            }
        }

        public Double DepreciationAmount {
            get { return _model.DepreciationAmount; }
            set {
                _model.DepreciationAmount = value;
                OnChange("DepreciationAmount");
            }
        }

        public Double FloodLoss {
            get { return _model.FloodLoss; }
            set {
                _model.FloodLoss = value;
                OnChange("FloodLoss");
            }
        }

        public Double WindLoss {
            get { return _model.WindLoss; }
            set {
                _model.WindLoss = value;
                OnChange("WindLoss");
            }
        }

        public Int32 Age {
            get { return _model.Age; }
            set {
                _model.Age = value;
                OnChange("Age");
             }
        }


        public Double LossOrDamage {
            get { return _model.LossOrDamage; }
            set {
                _model.LossOrDamage = value;
                OnChange("LossOrDamage");
            }
        }

        private void CancelClicked() {
            DialogResult = false;
            _model.DialogResult = false;
            CloseWindow();
        }

        private void OkClicked() {
            DialogResult = true;
            _model.DialogResult = true;

            if(Edit) {
                // The model instance itself is passed and its fields are reset just below, so the
                // contents presenter has to read what it needs during this call.
                _contentsPresenter.EditContentsWorksheetDoc(_model);
            }
            else {
                _contentsPresenter.AddContentsWorksheetDoc(_model);
            }

            // Reset through the properties so the view clears: Quantity and Age go back to 1 and
            // every amount goes to 0.
            Description = "";
            Quantity = 1;
            Age = 1;
            ReplacementCost = 0;
            LossOrDamage = 0;
            DepreciationAmount = 0;
            FloodLoss = 0;
            WindLoss = 0;

            // With auto-add on and no edit, the window stays open; for example, three OK clicks
            // add three entries before Cancel closes it.
            if(Edit || !_model.AutoAdd) {
                CloseWindow();
            }
        }

        private void AutoAddClicked() {
            // Toggled by the command and read on each OK to decide whether to close.
            _model.AutoAdd = !_model.AutoAdd;
        }
    }
}
