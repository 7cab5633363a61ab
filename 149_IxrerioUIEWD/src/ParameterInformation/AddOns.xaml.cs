/*
 * Hosts the add-ons section of the parameter information and connects it to an AddOnsPresenter.
 * Initialize subscribes handlers to the presenter's dialog, warning, question and price-list
 * events. It then sets the presenter as the layout's data context and calls Initialized last.
 * CleanUpControl removes the same handlers with the same method groups, so the presenter holds no
 * reference back to this control. Price-list selection opens a modal SelectPLView owned by this
 * control, and a price-list change goes to WriterPrmWin using the presenter's Edpl.
 */
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.UI.PaymentTracker;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.UI.Global;
using Ixrerio.UI.Proj;
using Core.UI;
using System.Windows;
using Ixrerio.Data;
using System.Linq.Expressions;
using Core.Data;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.UI.CovLoss;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.UI.ProjPLShared;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    /// <summary>
    /// Interaction logic for AddOns.xaml
    /// </summary>
    public partial class AddOns : ControlBase, IViewControl<AddOnsPresenter, MP.EWD.Model.ParameterInfo.AddOnsModel>, IInspectionView, IRefresh
    {
        private AddOnsPresenter _presenter;

        public AddOns()
        {
            InitializeComponent();
            // Moves the default-tags link label up by two units while leaving its other margins at
            // zero.
            _linkLabelDefaultTags.Margin = new Thickness(0.0, -2.0, 0.0, 0.0);
        }

        #region Initialize
        public void Initialize(AddOnsPresenter presenter)
        {
            // Each dialog event uses OpenDialog closed over a model, view and presenter type. The
            // same closed method group must appear in CleanUpControl for the unsubscription to
            // match.
            presenter.ShowAdvancePaymentSL                  += OpenDialog<AdvancePaymentSLModel, AdvancePaymentSLView, AdvancePaymentSLPresenter>;
            presenter.ShowLaborBurdens                      += OpenDialog<MP.EWD.Model.ParameterInfo.LaborBurdensModel, LaborBurdensView, MP.EWD.Presenter.ParameterInfo.LaborBurdensPresenter>;
            presenter.ShowCashSettleModel                   += OpenDialog<MP.EWD.Model.MideViaPercentsDlgModel, MideViaPercentsDlgView, MP.EWD.Presenter.MideViaPercentsDlgPresenter>;
            presenter.OpenTagsDialog                        += OpenDialog<MP.Proj.Model.Preferences.TagPaneModel, TagPaneDialog, MP.EWD.Presenter.TagPaneDialogPresenter>;
            presenter.OpenSalvageRetentionDialog            += OpenDialog<MP.EWD.Model.ParameterInfo.SalvageRetentionDefaultsModel, Ixrerio.UI.EWD.ParameterInformation.SalvageRetentionDefaults, MP.EWD.Presenter.ParameterInfo.SalvageRetentionDefaultsPresenter>;
            presenter.OpenLimitsForm                        += OpenDialog<LimitsFormModel, Ixrerio.UI.CovLoss.LimitsForm, Ixrerio.MP.CovLoss.Presenter.LimitsFormPresenter>;
            presenter.OpenPermitFeesDlgView                 += OpenDialog<Ixrerio.MP.Proj.Model.PermitFeesDlgModel, PermitFeesDlgView, MP.Proj.Presenter.PermitFeesDlgPresenter>;
            presenter.OpenSalesTaxDialog                    += OpenDialog<MP.ProjPLShared.Model.EstimateSalesTaxModel, EstimateSalesTax, Ixrerio.MP.ProjPLShared.Presenter.EstimateSalesTaxPresenter>;
            // The presenter parameter is used here because the _presenter field is only assigned
            // on the next line.
            presenter.Warning                               += SendWarning;
            _layoutRoot.DataContext                         = _presenter = presenter;
            _presenter.ShowSelectPL                         += SelectPriceList;
            presenter.YesNoQuestion                         += AskYesNoQuestion;
            _presenter.ChangePriceList                      += ChangePriceList;
            // Called after every handler is attached, so any event the presenter raises while
            // initializing reaches this control.
            presenter.Initialized();

        }
        #endregion

        #region Refresh
        public void Refresh()
        {
            // Refreshes by asking the presenter to reprocess a change, with an empty string as the
            // argument.
            _presenter.OnChange(string.Empty);
        }
        #endregion
        #region CleanUpControl
        /// <summary>
        /// Uses _presenter without a null check, so this must run only after Initialize; otherwise
        /// it throws a NullReferenceException. It calls base.CleanUpControl last, after every
        /// handler has been removed.
        /// </summary>
        public override void CleanUpControl()
        {
            _presenter.ShowAdvancePaymentSL                 -= OpenDialog<AdvancePaymentSLModel, AdvancePaymentSLView, AdvancePaymentSLPresenter>;
            _presenter.ShowLaborBurdens                     -= OpenDialog<MP.EWD.Model.ParameterInfo.LaborBurdensModel, LaborBurdensView, MP.EWD.Presenter.ParameterInfo.LaborBurdensPresenter>;
            _presenter.ShowCashSettleModel                  -= OpenDialog<MP.EWD.Model.MideViaPercentsDlgModel, MideViaPercentsDlgView, MP.EWD.Presenter.MideViaPercentsDlgPresenter>;
            _presenter.OpenTagsDialog                       -= OpenDialog<MP.Proj.Model.Preferences.TagPaneModel, TagPaneDialog, MP.EWD.Presenter.TagPaneDialogPresenter>;
            _presenter.OpenSalvageRetentionDialog           -= OpenDialog<MP.EWD.Model.ParameterInfo.SalvageRetentionDefaultsModel, Ixrerio.UI.EWD.ParameterInformation.SalvageRetentionDefaults, MP.EWD.Presenter.ParameterInfo.SalvageRetentionDefaultsPresenter>;
            _presenter.OpenLimitsForm                       -= OpenDialog<LimitsFormModel, Ixrerio.UI.CovLoss.LimitsForm, Ixrerio.MP.CovLoss.Presenter.LimitsFormPresenter>;
            _presenter.OpenPermitFeesDlgView                -= OpenDialog<Ixrerio.MP.Proj.Model.PermitFeesDlgModel, PermitFeesDlgView, MP.Proj.Presenter.PermitFeesDlgPresenter>;
            _presenter.OpenSalesTaxDialog                   -= OpenDialog<MP.ProjPLShared.Model.EstimateSalesTaxModel, EstimateSalesTax, Ixrerio.MP.ProjPLShared.Presenter.EstimateSalesTaxPresenter>;
            _presenter.Warning                              -= SendWarning;
            _presenter.ShowSelectPL                         -= SelectPriceList;
            _presenter.YesNoQuestion                        -= AskYesNoQuestion;
            _presenter.ChangePriceList                      -= ChangePriceList;
            base.CleanUpControl();
        }

        public void SelectPriceList(SelectPLViewModel selectPLViewModel)
        {
            SelectPLView view = new SelectPLView();
            // Giving the dialog this control as owner keeps it modal over this control's window
            // while ShowDialog blocks.
            view.SetOwner(this);
            view.Initialize(selectPLViewModel);
            view.ShowDialog();
        }

        private void ChangePriceList(string selectedPL)
        {
           // The out value is required by the call signature but is not used here.
           bool proceed;
            // Passes the presenter's Edpl and the chosen price-list name, with two null arguments.
            WriterPrmWin.ChangePriceList(this._presenter.Edpl, selectedPL,
                                         null,
                                         null,
                                         out proceed);
        }

        public bool SetFocus(object arg)
        {
            // Returns what Focus returns: true only if the show-tags check box actually took
            // keyboard focus.
            return this._checkBoxShowTags.Focus();
        }

        #endregion
    }
}
