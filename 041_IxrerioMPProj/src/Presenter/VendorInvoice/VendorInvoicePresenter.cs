/*
 * Presents a vendor invoice dialog by relaying almost every property, command and event to a
 * VendorInvoiceModel, so bindings read and write model state directly. The constructor subscribes
 * to the model's property and close notifications and builds one child presenter per invoice item
 * or fee sub-model. It then falls back to the first SupplementsOf entry when no supplement is
 * selected. Most events are forwarded by add/remove to the model, which raises them. AskYesNoQ is
 * kept here instead, because OnClosing raises it to confirm closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
    public class VendorInvoicePresenter : PresenterDialog<VendorInvoiceModel>
    {
        /// <summary>
        /// Holds the AskYesNoQ subscribers locally. OnClosing invokes them with the close/save
        /// prompt text and reads back their Result.
        /// </summary>
        private Func<string, Result> _askYesNoQ;
        private bool _isVendorCompanyCBVisible;

        /// <summary>
        /// The commands are stored on the model. Setting one here replaces what the model exposes,
        /// and getting one returns whatever the model currently holds.
        /// </summary>
        public System.Windows.Input.ICommand ViewFeeInfoCmd
        {
            get { return _model.ViewFeeInfoCmd; }
            set { _model.ViewFeeInfoCmd = value; }
        }

        public System.Windows.Input.ICommand ViewAddOnDefCmd
        {
            get { return _model.ViewAddOnDefCmd; }
            set { _model.ViewAddOnDefCmd = value; }
        }

        public System.Windows.Input.ICommand UpdateFromEstimateCmd
        {
            get { return _model.UpdateFromEstimateCmd; }
            set { _model.UpdateFromEstimateCmd = value; }
        }

        public System.Windows.Input.ICommand ClaimSummaryCmd
        {
            get { return _model.ClaimSummaryCmd; }
            set { _model.ClaimSummaryCmd = value; }
        }

        public System.Windows.Input.ICommand DamageEvalCmd
        {
            get { return _model.DamageEvalCmd; }
            set { _model.DamageEvalCmd = value; }
        }

        /// <summary>
        /// Explicit accessors let the presenter keep its own multicast delegate. += and -= combine
        /// and remove handlers in subscription order.
        /// </summary>
        public event Func<string, Result> AskYesNoQ
        {
            add { _askYesNoQ += value; }
            remove { _askYesNoQ -= value; }
        }

        /// <summary>
        /// Handlers are attached straight to the model's event, so the model raises ShowFile and
        /// this class never invokes it. The same forwarding holds for the events that follow.
        /// </summary>
        public event Action<IXm8State, string> ShowFile
        {
            add { _model.ShowFile += value; }
            remove { _model.ShowFile -= value; }
        }

        public event Action<Ixrerio.Busi.EstimateData.EstData, string> PrintEvent
        {
            add { _model.PrintEvent += value; }
            remove { _model.PrintEvent -= value; }
        }

        public event Action<ClaimSummarySheetPresenter> ShowClaimSummarySheet
        {
            add { _model.ShowClaimSummarySheet += value; }
            remove { _model.ShowClaimSummarySheet -= value; }
        }

        public event Action<DamageEvalAndDeprPresenter> ShowDamageEvaluation
        {
            add { _model.ShowDamageEvaluation += value; }
            remove { _model.ShowDamageEvaluation -= value; }
        }

        public event Action<string> DisplayWarning
        {
            add { _model.DisplayWarning += value; }
            remove { _model.DisplayWarning -= value; }
        }

        public event Action<string> DisplayInfo
        {
            add { _model.DisplayInfo += value; }
            remove { _model.DisplayInfo -= value; }
        }

        /// <summary>
        /// OnPropertyChanged is hooked first, so any change the model reports during the rest of
        /// construction already goes through OnChange.
        /// </summary>
        public VendorInvoicePresenter(VendorInvoiceModel model)
            : base(model)
        {
            _model.OnPropertyChanged += OnChange;
            _model.CloseEvent += CloseWindow;

            InitializedChildPresenters();

            // With no supplement selected on the model, the first SupplementsOf entry becomes the
            // default. SupplementsOf must then hold at least one item, because indexing an empty
            // list throws.
            if (SupplementOF==null)
            {
                SupplementOF = SupplementsOf[0];
            }
        }

        /// <summary>
        /// There is nothing to set up here; all wiring happens in the constructor.
        /// </summary>
        public override void Initialized()
        {
        }

        /// <summary>
        /// Wraps each invoice sub-model in its own presenter: ten item presenters, then six fee
        /// presenters. Calling this again replaces every child presenter with a new one over the
        /// model's current sub-models.
        /// </summary>
        public void InitializedChildPresenters()
        {
            InteriorDamagePresenter = new VendorInvoiceItemPresenter(_model.InteriorDamageModel);
            StoryChargePresenter = new VendorInvoiceItemPresenter(_model.StoryChargeModel);
            AdditionalStoryChargePresenter = new VendorInvoiceItemPresenter(_model.AdditionalStoryChargeModel);
            SteepChargePresenter = new VendorInvoiceItemPresenter(_model.SteepChargeModel);
            AdditionalSteepChargePresenter = new VendorInvoiceItemPresenter(_model.AdditionalSteepChargeModel);
            ResidentialOBInspectionPresenter = new VendorInvoiceItemPresenter(_model.ResidentialOBInspectionModel);
            FarmOBInspectionPresenter = new VendorInvoiceItemPresenter(_model.FarmOBInspectionModel);
            WoodRoofInspectionPresenter = new VendorInvoiceItemPresenter(_model.WoodRoofInspectionModel);
            MultiFarmLocPresenter = new VendorInvoiceItemPresenter(_model.MultiFarmLocModel);
            ASFMPresenter = new VendorInvoiceItemPresenter(_model.ASFMModel);
            SiteAdminFeePresenter = new VendorFeeItemPresenter(_model.SiteAdminFeeModel);
            RemoteAdminFeePresenter = new VendorFeeItemPresenter(_model.RemoteAdminFeeModel);
            UploadFeePresenter = new VendorFeeItemPresenter(_model.UploadFeeModel);
            DenialLetterPresenter = new VendorFeeItemPresenter(_model.DenialLetterModel);
            MiscFeePresenter = new VendorFeeItemPresenter(_model.MiscFeeModel);
            DailyRatePresenter = new VendorFeeItemPresenter(_model.DailyRateModel);
        }

        /// <summary>
        /// Read-only passthrough; the view cannot write it back.
        /// </summary>
        public string AppliesTo
        {
            get { return _model.AppliesTo; }
        }


        /// <summary>
        /// The selected supplement lives on the model. The constructor seeds it from SupplementsOf
        /// when it starts out null.
        /// </summary>
        public SupplementOf SupplementOF
        {
            get { return _model.SupplementOF; }
            set { _model.SupplementOF = value; }
        }

        /// <summary>
        /// The invoice document ID and the grand total text are plain strings held on the model.
        /// This class reads and writes them without parsing.
        /// </summary>
        public string SelectedInvoiceDocID
        {
            get { return _model.SelectedInvoiceDocID; }
            set { _model.SelectedInvoiceDocID = value; }
        }

        public String GrandTotalText
        {
            get { return _model.GrandTotalText; }
            set { _model.GrandTotalText = value; }
        }

        public String SelectedVendorCompany
        {
            get { return _model.SelectedVendorCompany; }
            set { _model.SelectedVendorCompany = value; }
        }

        public bool IsVendorCompanyEditable
        {
            get { return _model.IsVendorCompanyEditable; }
            set { _model.IsVendorCompanyEditable = value; }
        }

        public bool VendorCompanyErrorVisible
        {
            get { return _model.VendorCompanyErrorVisible; }
            set { _model.VendorCompanyErrorVisible = value; }
        }

        public bool AdjustmentFeeErrorVisible
        {
            get { return _model.AdjustmentFeeErrorVisible; }
            set { _model.AdjustmentFeeErrorVisible = value; }
        }

        /// <summary>
        /// The error texts are read-only here; only their matching visibility flags have setters.
        /// </summary>
        public String VendorCompanyErrorText
        {
            get { return _model.VendorCompanyErrorText; }
        }

        public String AdjustmentFeeErrorText
        {
            get { return _model.AdjustmentFeeErrorText; }
        }

        public bool IsVendorCompanyEnabled
        {
            get { return _model.IsVendorCompanyEnabled; }
            set { _model.IsVendorCompanyEnabled = value; }
        }

        /// <summary>
        /// Setting this replaces the model's collection instance. IsVendorCompanyCBVisible reads
        /// its Count, so it must not be null when that getter runs.
        /// </summary>
        public ObservableCollection<String> VendorCompanies
        {
            get { return _model.VendorCompanies; }
            set { _model.VendorCompanies = value; }
        }

        public ObservableCollection<String> AdjustmentFees
        {
            get { return _model.AdjustmentFees; }
            set { _model.AdjustmentFees = value; }
        }

        /// <summary>
        /// The enabled and read-only flags below are stored on the model and only relayed here.
        /// Whatever sets them on the model drives what the view shows.
        /// </summary>
        public bool IsVendorStormEnabled
        {
            get { return _model.IsVendorStormEnabled; }
            set { _model.IsVendorStormEnabled = value; }
        }

        public bool IsGrossLossEnabled
        {
            get { return _model.IsGrossLossEnabled; }
            set { _model.IsGrossLossEnabled = value; }
        }

        public bool IsUpdateFromEstEnabled
        {
            get { return _model.IsUpdateFromEstEnabled; }
            set { _model.IsUpdateFromEstEnabled = value; }
        }

        public bool IsSupplementOfEnabled
        {
            get { return _model.IsSupplementOfEnabled; }
            set { _model.IsSupplementOfEnabled = value; }
        }

        public bool IsAdjustmentFeeEnabled
        {
            get { return _model.IsAdjustmentFeeEnabled; }
            set { _model.IsAdjustmentFeeEnabled = value; }
        }

        public bool IsAdjustmentFeesOptionsEnabled
        {
            get { return _model.IsAdjustmentFeesOptionsEnabled; }
            set { _model.IsAdjustmentFeesOptionsEnabled = value; }
        }

        public bool IsAdjusterIDEnabled
        {
            get { return _model.IsAdjusterIDEnabled; }
            set { _model.IsAdjusterIDEnabled = value; }
        }

        public bool IsPolicyTypeEnabled
        {
            get { return _model.IsPolicyTypeEnabled; }
            set { _model.IsPolicyTypeEnabled = value; }
        }

        public bool IsInvoiceDateReadOnly
        {
            get { return _model.IsInvoiceDateReadOnly; }
            set { _model.IsInvoiceDateReadOnly = value; }
        }

        public bool IsAdjusterNameEnabled
        {
            get { return _model.IsAdjusterNameEnabled; }
            set { _model.IsAdjusterNameEnabled = value; }
        }

        public bool IsVendorCompanyCBVisible
        {
            get 
            {
                // Computed from VendorCompanies rather than stored: one or more companies gives
                // true, a count of 0 gives false.
                if (VendorCompanies.Count > 0)
                {
                    return true;
                }
                return false;
            }
            set { _isVendorCompanyCBVisible = value; }
        }

        /// <summary>
        /// Read-only list that the constructor draws the default SupplementOF from.
        /// </summary>
        public List<SupplementOf> SupplementsOf
        {
            get { return _model.SupplementsOf; }
        }

        public String CatCode
        {
            get { return _model.CatCode; }
            set { _model.CatCode = value; }
        }

        public String ClaimNumber
        {
            get { return _model.ClaimNumber; }
            set { _model.ClaimNumber = value; }
        }

        public String Insured
        {
            get { return _model.Insured; }
            set { _model.Insured = value; }
        }

        public String VendorStormNum
        {
            get { return _model.VendorStormNum; }
            set { _model.VendorStormNum = value; }
        }

        public String AdjusterID
        {
            get { return _model.AdjusterID; }
            set { _model.AdjusterID = value; }
        }

        public String AdjusterName
        {
            get { return _model.AdjusterName; }
            set { _model.AdjusterName = value; }
        }

        /// <summary>
        /// The getter returns the Date of the model's XWDateTime. The setter wraps the incoming
        /// DateTime in a new XWDateTime, so the model keeps its own type.
        /// </summary>
        public DateTime InvoiceDate
        {
            get { return _model.InvoiceDate.Date; }
            set { _model.InvoiceDate = new XWDateTime(value); }
        }

        public DateTime DateOfLoss
        {
            get { return _model.DateOfLoss.Date; }
            set { _model.DateOfLoss = new XWDateTime(value); }
        }

        /// <summary>
        /// The options for SelectedPolicyType. This property has no setter, but the list it returns
        /// is the model's own instance.
        /// </summary>
        public List<String> PolicyTypes
        {
            get { return _model.PolicyTypes; }
        }

        public String SelectedPolicyType
        {
            get { return _model.SelectedPolicyType; }
            set { _model.SelectedPolicyType = value; }
        }

        /// <summary>
        /// Amounts are doubles passed through unchanged; no rounding or validation is done here.
        /// </summary>
        public Double GrossLoss
        {
            get { return _model.GrossLoss; }
            set { _model.GrossLoss = value; }
        }

        public String SelectedAdjustmentFee
        {
            get { return _model.SelectedAdjustmentFee; }
            set { _model.SelectedAdjustmentFee = value; }
        }

        public double AdjustmentFee
        {
            get { return _model.AdjustmentFee; }
            set { _model.AdjustmentFee = value; }
        }

        public String FeeScheduleDate
        {
            get { return _model.FeeScheduleDate; }
            set { _model.FeeScheduleDate = value; }
        }

        public String MilageFeeText
        {
            get { return _model.MilageFeeText; }
            set { _model.MilageFeeText = value; }
        }

        public double AddOnSubTotal
        {
            get { return _model.AddOnSubTotal; }
            set { _model.AddOnSubTotal = value; }
        }

        public double AdjusterServiceFeeSubTotal
        {
            get { return _model.AdjusterServiceFeeSubTotal; }
            set { _model.AdjusterServiceFeeSubTotal = value; }
        }

        public double ServiceFeeSubTotal
        {
            get { return _model.ServiceFeeSubTotal; }
            set { _model.ServiceFeeSubTotal = value; }
        }

        public String OriginalFeeCharged
        {
            get { return _model.OriginalFeeCharged; }
            set { _model.OriginalFeeCharged = value; }
        }

        public double GrandTotal
        {
            get { return _model.GrandTotal; }
            set { _model.GrandTotal = value; }
        }

        public bool IsOriginalFeeVisible
        {
            get { return _model.IsOriginalFeeVisible; }
            set { _model.IsOriginalFeeVisible = value; }

        }

        /// <summary>
        /// Marked NotNull: the model is expected to supply a button list at all times.
        /// </summary>
        [NotNull]
        public ButtonListModel VendorInvoiceButtonList
        {
            get { return _model.VendorInvoiceButtonList; }
        }

        /// <summary>
        /// Set only by InitializedChildPresenters, which the constructor calls, so each is assigned
        /// once construction ends.
        /// </summary>
        public VendorInvoiceItemPresenter InteriorDamagePresenter { get; private set; }
        public VendorInvoiceItemPresenter StoryChargePresenter { get; private set; }
        public VendorInvoiceItemPresenter AdditionalStoryChargePresenter { get; private set; }
        public VendorInvoiceItemPresenter SteepChargePresenter { get; private set; }
        public VendorInvoiceItemPresenter AdditionalSteepChargePresenter { get; private set; }
        public VendorInvoiceItemPresenter ResidentialOBInspectionPresenter { get; private set; }
        public VendorInvoiceItemPresenter FarmOBInspectionPresenter { get; private set; }
        public VendorInvoiceItemPresenter WoodRoofInspectionPresenter { get; private set; }
        public VendorInvoiceItemPresenter MultiFarmLocPresenter { get; private set; }
        public VendorInvoiceItemPresenter ASFMPresenter { get; private set; }
        public VendorFeeItemPresenter SiteAdminFeePresenter { get; private set; }
        public VendorFeeItemPresenter RemoteAdminFeePresenter { get; private set; }
        public VendorFeeItemPresenter UploadFeePresenter { get; private set; }
        public VendorFeeItemPresenter DenialLetterPresenter { get; private set; }
        public VendorFeeItemPresenter MiscFeePresenter { get; private set; }
        public VendorFeeItemPresenter DailyRatePresenter { get; private set; }

        public bool IsBusy
        {
            get { return _model.IsBusy; }
            // Unlike the other passthroughs, this setter calls OnChange for IsBusy itself after
            // writing to the model.
            set { _model.IsBusy = value; OnChange(() => IsBusy); }
        }

        /// <summary>
        /// Closing is vetoed only when the model's DialogResult is not None, AskYesNoQ has a
        /// handler, and that handler answers anything but Result.Yes. In every other case the base
        /// class decides.
        /// </summary>
        public override bool OnClosing()
        {
            if (_model.DialogResult != Result.None)
            {
                // Copying the delegate to a local keeps it from turning null between the check and
                // the call if the last handler unsubscribes in between.
                var askYesNoQ = _askYesNoQ;
                if (askYesNoQ != null)
                {
                    var rc = askYesNoQ(RS.VI_CLOSE_SAVE_PROMPT);

                    // Returning false cancels the close and leaves the dialog open.
                    if (rc != Result.Yes) return false;
                }
            }

            return base.OnClosing();
        }

        /// <summary>
        /// Delegates to the model; the presenter adds no logic of its own.
        /// </summary>
        public void OnAdjustmentFeesEnter()
        {
            _model.OnAdjustmentFeesEnter();
        }
    }
}
