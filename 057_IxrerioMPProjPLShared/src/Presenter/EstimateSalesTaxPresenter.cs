/*
 * Drives a dialog for editing an estimate's sales-tax rows. The constructor wraps the model's
 * smart list in a list presenter, subscribes to current-row changes and to the model's save-error
 * event, and builds two calc boxes whose edits are written straight into the selected row.
 * Selecting a row copies its rate and base into those boxes and raises change notifications for
 * the enable flags. The button set depends on read-only mode: OK and Cancel when editable, a
 * single Close otherwise. OK saves through the model and stays open when the save returns false; a
 * save-error event selects the reported row and asks the view to focus a field.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;

using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Core.MP.Presenter;
using Core.Sys.ButtonControllers;
using Core.MP.ViewModel;
using Ixrerio.MP.ProjPLShared.Model;

namespace Ixrerio.MP.ProjPLShared.Presenter
{
    public class EstimateSalesTaxPresenter : PresenterDialog<EstimateSalesTaxModel>
    {
        #region Events

        public event Action FocusBase;

        public event Action FocusResult;

        public event Action<EstimateExceptionsPresenter> ShowExceptionsView;

        /// <summary>
        /// Raises a focus request only when a view has subscribed; with no subscriber nothing
        /// happens.
        /// </summary>
        private static void OnFocus(Action toFocus)
        {
            if (toFocus != null)
                toFocus();
        }
        #endregion


        public EstimateSalesTaxPresenter(EstimateSalesTaxModel model)
            : base(model)
        {
            SmartListPresenter = new EstimateSalesTaxSmartListPresenter(_model.SmartListModel);
            _model.SmartListModel.CurrentItemChanged += SelectedItemChanged;
            _model.SalesTaxSaveError += SalesTaxSaveError;

            ExceptionsCommand = new RelayCommand(OnExceptions);

            // Must run before the call below, because SelectedItemChanged writes into
            // RatePresenter and BasePresenter, which do not exist until the calc boxes are built.
            InitializeCalcBoxes();

            // Syncs the calc boxes and enable flags with whatever row is already current, since no
            // change event has fired yet.
            SelectedItemChanged(_model.SmartListModel.CurrentItem);

            ButtonListModel = new ButtonListModel { ListOrientation = Orientation.Horizontal };

            if (_model.ReadOnly == false)
            {
                ButtonListModel.CreateButton(new ButtonController(true, RS.GENERIC_OK_BUTTON, OnOkClose));
                ButtonListModel.CreateButton(new ButtonController(true, RS.CANCEL, OnCancel));
            }
            else
            {
                ButtonListModel.CreateButton(new ButtonController(true, RS.GENERIC_CLOSE_BUTTON, OnOkClose));
            }
        }

        #region CalcBoxes
        private void InitializeCalcBoxes()
        {
            var calcBoxModel = new CalcBoxModel
                {
                    Format = CalcBoxFormat.Text,
                    HideButtonWhenReadOnly = true,
                    Functions = _model.GetFunctionList(),
                    NoParensOnFunctions = true,
                    EvaluationHandler = new EvalHandlerAllVarsLegalHandler(EvaluatorFlags.NoImpliedMultiply),
                    Text = string.Empty
                };
            // Base edits are stored as the box's text, not as a number; with no row selected the
            // edit is dropped.
            calcBoxModel.ValueChanged += (o, e) =>
            {
                if (SelectedItem != null)
                    SelectedItem.Base = e.TextValue;
            };
            BasePresenter = new CalcBoxPresenter(calcBoxModel) { TextAlign = CoreHorizontalAlignment.Right };


            // The rate box accepts numbers from 0 to 1000 and keeps three decimal places.
            var rateModel = new CalcBoxModel
            {
                MaxValue = 1000,
                MinValue = 0,
                Format = CalcBoxFormat.Number,
                HideButtonWhenReadOnly = true,
                NumDecimalPlaces = 3,
                NumDigits = 3,
            };
            rateModel.ValueChanged += (o, e) =>
                {
                    if (SelectedItem != null)
                    {
                        SelectedItem.Rate = e.DoubleValue;
                    }
                };
            RatePresenter = new CalcBoxPresenter(rateModel) { TextAlign = CoreHorizontalAlignment.Right };
        }

        public CalcBoxPresenter RatePresenter { get; private set; }
        public CalcBoxPresenter BasePresenter { get; private set; }
        #endregion

        /// <summary>
        /// The cast assumes every list row is an EstimateSalesTaxSmartListRow. A null row leaves
        /// the boxes showing the previous values, but IsEnabled and IsExceptionsEnabled turn false,
        /// so they cannot be edited.
        /// </summary>
        private void SelectedItemChanged(SmartListRow newItem)
        {
            SelectedItem = (EstimateSalesTaxSmartListRow)newItem;
            if (SelectedItem != null)
            {
                RatePresenter.DoubleVal = SelectedItem.Rate;
                BasePresenter.Text = SelectedItem.Base;
            }
            
            OnChange(() => IsEnabled);
            OnChange(() => IsExceptionsEnabled);
            OnChange(() => SelectedItem);
        }

        #region Save Message Warning
        /// <summary>
        /// Every error shows the warning and selects the row at ErrorRow. A duplicate-row error
        /// stops there; otherwise the view is asked to focus the result field or the base field,
        /// depending on IsResultError.
        /// </summary>
        private void SalesTaxSaveError(object sender, SalesTaxErrorEventArgs e)
        {
            SendWarning(e.WarningMessage);
            SmartListPresenter.SetCurrentItemFromIndex(e.ErrorRow);
            if (e.HasNonDistinctRow)
                return;
            if (e.IsResultError)
                OnFocus(FocusResult);
            else
                OnFocus(FocusBase);
        }
        #endregion

        public override void Initialized()
        {
            
        }

        public ButtonListModel ButtonListModel { get; private set; }

        /// <summary>
        /// Copies the base box's current text into the row before saving, so the saved row matches
        /// what the box shows. In read-only mode nothing is saved and the dialog just closes.
        /// </summary>
        private void OnOkClose()
        {
             DialogResult = true;
            if(SelectedItem != null)
                SelectedItem.Base = BasePresenter.Text;

            if (_model.ReadOnly == false)
            {
                // A failed save returns without closing, so the user can correct the row the error
                // handler selected.
                if(_model.SaveSalesTax() == false)
                    return;
            }
            
            DialogResult = true;
            CloseWindow();
        }

        private void OnCancel()
        {
            _model = null;
            DialogResult = false;
            CloseWindow();
        }

        [NotNull]
        public ICommand ExceptionsCommand { get; private set; }

        /// <summary>
        /// Builds the exceptions editor from the current row's Exceptions and hands it to whichever
        /// view subscribed to ShowExceptionsView. It needs a current row, which IsExceptionsEnabled
        /// requires before the command is offered.
        /// </summary>
        private void OnExceptions()
        {
            var model = new EstimateExceptionsModel(_model.Edpl, SmartListPresenter.CurrentItem.Exceptions, _model.ReadOnly);
            var estimateExceptionsPresenter = new EstimateExceptionsPresenter(model);

            SysAction.RunAction(ShowExceptionsView, estimateExceptionsPresenter);
        }

        public EstimateSalesTaxSmartListPresenter SmartListPresenter { get; private set; }
        public EstimateSalesTaxSmartListRow SelectedItem { get; private set; }
        public ObservableCollection<String> TaxTypes { get { return _model.TaxTypes; } }
        public ObservableCollection<String> JobTypes { get { return _model.JobTypes; } }


        public ObservableCollection<string> ItemsToTax { get { return _model.ItemsToTax; } }

        /// <summary>
        /// ItemsVisible and ExceptionsVisible are always opposites, both driven by whether the
        /// taxable-defaults price list is in use.
        /// </summary>
        public bool ItemsVisible
        {
            get
            {
                return !_model.UsingTaxableDefaultsPriceList;
            }
        }

        public bool ExceptionsVisible
        {
            get
            {
                return _model.UsingTaxableDefaultsPriceList;
            }
        }

        public bool JobTypesVisible
        {
            get
            {
                return _model.MultipleJobTypes;
            }
        }

        public bool TaxTypesVisible
        {
            get
            {
                return _model.UseOverheadAndProfit;
            }
        }

        public bool EnableEdits
        {
            get
            {
                // True once the list holds at least one row.
                return SmartListPresenter.SmartListPresenter.ListData.Count > 0;
            }
        }

        /// <summary>
        /// Editing needs both a selected row and a dialog that is not read-only; viewing exceptions
        /// needs only the row.
        /// </summary>
        public bool IsEnabled { get { return SelectedItem != null && !_model.ReadOnly; } }

        public bool IsExceptionsEnabled { get { return (SelectedItem != null); } }

        public bool ShowItemsList { get { return _model.EstData.Prm.UsingTaxableDefaultsPricelist == false; } }
    }
}
