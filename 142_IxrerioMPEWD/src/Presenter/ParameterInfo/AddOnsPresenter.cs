/*
 * Presents and edits an estimate's add-on settings: depreciation defaults, overhead and profit,
 * tags, market conditions, advance payments, and a row of buttons that open sub-dialogs. The
 * constructor reads feature availability from IXm8State once to decide visibility and which
 * buttons exist. Button handlers build a model and presenter for their dialog over the shared
 * estimate data, usually hook the dialog's close event, and raise a view event carrying the
 * presenter so the view opens the window. Property setters write straight into AddOnsModel and
 * raise ValueChanged, or go through OnPricesChanged when the value affects prices. Changing a
 * depreciation default while line items exist first asks whether to apply it to every item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.ProjPLShared.Model;
using Ixrerio.MP.ProjPLShared.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.ViewModel;
namespace Ixrerio.MP.EWD.Presenter.ParameterInfo
{
    public class AddOnsPresenter : Presenter<AddOnsModel>, IInspectionPresenter
    {
        public event Action<LaborBurdensPresenter> ShowLaborBurdens;
        public event Action<MideViaPercentsDlgPresenter> ShowCashSettleModel;
		public event Action<TagPaneDialogPresenter> OpenTagsDialog;
		public event Action<SalvageRetentionDefaultsPresenter> OpenSalvageRetentionDialog;
		public event Action<LimitsFormPresenter> OpenLimitsForm;
        public event Action<EstimateSalesTaxPresenter> OpenSalesTaxDialog;
        public event Action<PermitFeesDlgPresenter>       OpenPermitFeesDlgView;
        public event Action<AdvancePaymentSLPresenter> ShowAdvancePaymentSL;
        public event Action<SelectPLViewModel> ShowSelectPL;
        public event Action<string>            ChangePriceList;
        public event Action                    SelectPLOnComplete;
        public event Action                    ValueChanged;
        public event Action                    PricesChanged;
        public event Action                    SalvageOptionChanged;
        /// <summary>
        /// Positions in DepreciationRecoverTypes: 0 is the recoverable string and 1 the
        /// non-recoverable one, so the list order must match these constants.
        /// </summary>
        private const int RECOVERABLE_INDEX = 0;
        private const int NON_RECOVERABLE_INDEX = 1;

        private readonly IXm8State _xm8State;
        /// <summary>
        /// Kept so the IsReadOnly setter can enable or disable it; stays null when advance payments
        /// are unavailable.
        /// </summary>
        private ButtonController _advPaymentButton;
        /// <summary>
        /// Held in a field so OnAdvancePaymentsClosed can unsubscribe from the same presenter it
        /// was attached to.
        /// </summary>
        private AdvancePaymentSLPresenter _advancePaymentSlPresenter;
        public Action UpdateResetPaymentsBackstageItem;
        /// <summary>
        /// AdvancePaymentsVisible must be set before InitializeAddOnButtons, which reads it to
        /// decide whether to add the advance payments button.
        /// </summary>
        public AddOnsPresenter(AddOnsModel model) : base(model)
        {
            _xm8State = model.State;
            AllowDistributeConditions = _xm8State.IsAvailable(AvailableEnum.EnableGlobalToolsTrackMktCond);
            AdvancePaymentsVisible = _xm8State.IsAvailable(AvailableEnum.EnableAdvancePayments);
            IsDepreciationVisible = _xm8State.IsAvailable(AvailableEnum.EnableAddOnVisDepreciation) && !_xm8State.IsAvailable(AvailableEnum.PLHideIndAll);
            IsOverheadAndProfitVisible = _xm8State.IsAvailable(AvailableEnum.EnableAddOnVisCumulativeOP);
            InitializeAddOnButtons();
            OpenDefaultTags = new RelayCommand(DefaultTagsClicked);
        }

        /// <summary>
        /// Buttons appear in this fixed order. Labor burden and sales tax are always present.
        /// Example: with only VisCashSettlementInstr available and no existing permit fees, the
        /// list is labor burden, sales tax, cash settlement.
        /// </summary>
        private void InitializeAddOnButtons()
        {
            AddOnButtons = new ObservableCollection<ButtonController>();
            if (_xm8State.IsAvailable(AvailableEnum.EnableAddOnVisSalvageRetention) && !_xm8State.IsAvailable(AvailableEnum.PLHideIndAll))
            {
                AddOnButtons.Add(new ButtonController(true, RS.SALVAGE_RETENTION_TITLE, OnSalvageRententionClicked));
            }
            AddOnButtons.Add(new ButtonController(true, RS.REP_UI_PROP_LABOR_BURDEN, OnLaborBurdensClicked));
            AddOnButtons.Add(new ButtonController(true, RS.PL_CONTROLS_SALES_TAX, OnSalesTaxClick));
            // The permits button also shows when the estimate already has permit fees, so existing
            // data stays reachable without the feature flag.
            if (_xm8State.IsAvailable(AvailableEnum.VisSetupPermitsFees) || _model.HasPermitsFees)
            {
                AddOnButtons.Add(new ButtonController(true, RS.SETUP_PERMITS_FEES_DEFAULTS, OnPermitsFeesClicked));
            }
            if (_xm8State.IsAvailable(AvailableEnum.VisCashSettlementInstr))
            {
                AddOnButtons.Add(new ButtonController(true, RS.SETUP_CASH_SETTLEMENT_DEFAULTS, OnCashSettlementClicked));
            }
            if (AdvancePaymentsVisible)
            {
                AdvancePaymentsVisible = true;
                _advPaymentButton = new ButtonController(true, RS.ADV_PAYMENTS_BTN, OnAdvancePaymentsClicked);
                AddOnButtons.Add(_advPaymentButton);
            }
			if (_xm8State.IsAvailable(AvailableEnum.EnableAddOnVisInsurLimitsMsg))
			{
				AddOnButtons.Add(new ButtonController(true, RS.LIMITS_BTN, OnLimitsClicked));
			}
        }

        public RelayCommandBase OpenDefaultTags { get; private set; }
		/// <summary>
		/// The tag list arrives asynchronously; the dialog is built and opened in
		/// OnGetTagsComplete.
		/// </summary>
		private void DefaultTagsClicked()
		{
			_model.GetLineItemTags(OnGetTagsComplete);
		}

		/// <summary>
		/// The close handler is attached only when editable, so read-only sessions never raise
		/// change events. Changed and SalvageOptionChanged are checked independently and both
		/// events can fire on one close.
		/// </summary>
		private void OnSalvageRententionClicked()
        {
            var model = new SalvageRetentionDefaultsModel(_model.EstimateData);
			var presenter = new SalvageRetentionDefaultsPresenter(model) { IsReadOnly = this.IsReadOnly };
			if(!IsReadOnly)
			{
				presenter.WindowClosedEvent += delegate(SalvageRetentionDefaultsModel returnedModel)
				{
					if (returnedModel.Changed)
					{
						SysAction.RunAction(ValueChanged);
					}
					if (returnedModel.SalvageOptionChanged)
					{
						SysAction.RunAction(SalvageOptionChanged);
					}
				};
			}
            SysAction.RunAction(OpenSalvageRetentionDialog, presenter);
        }
		
		/// <summary>
		/// When editable and no named price list is loaded, the user must pick one first, and the
		/// dialog opens only if that selection is accepted with a row. Read-only sessions skip
		/// selection and open with whatever PL is loaded, even null.
		/// </summary>
		private void OnPermitsFeesClicked()
		{
			if (!IsReadOnly && (_model.Edpl.PL == null || string.IsNullOrEmpty(_model.Edpl.PL.PLDoc.PLInfo.Name)))
			{
				SelectPriceList(OnPermitsFeesClickedCont);
			}
			else
			{
				OnPermitsFeesClickedCont();
			}
		}
		
		private void OnPermitsFeesClickedCont()
		{
			var pfModel = new PermitFeesDlgModel(_model.EstimateData, _model.Edpl.PL, IsReadOnly);
			var presenter = new PermitFeesDlgPresenter(pfModel);

			if(!IsReadOnly)
			{
				presenter.WindowClosedEvent += delegate(PermitFeesDlgModel closedModel)
				{
					// Both conditions are needed: cancelling, or accepting without edits, raises
					// no change.
					if (closedModel.DialogAccepted && closedModel.Modified)
					{
						SysAction.RunAction(ValueChanged);
					}
				};
			}
			
			// Open the window
			SysAction.RunAction(OpenPermitFeesDlgView, presenter);
		}

		/// <summary>
		/// onComplete is subscribed only while ShowSelectPL runs, so it fires only if the view
		/// shows the dialog and SelectPLClosed runs before ShowSelectPL returns. With no
		/// ShowSelectPL subscriber nothing happens and onComplete never runs.
		/// </summary>
		public void SelectPriceList(Action onComplete)
		{	
			if (ShowSelectPL != null)
			{
				var edpl = _model.Edpl;
				var vModel = new SelectPLViewModel(edpl.ED.Xm8State, edpl.ED, SelectPLFlags.NONE, null, edpl.PriceListProfileFilter, PLSelectionRestriction.None);
				vModel.DialogClosing += SelectPLClosed;
				SelectPLOnComplete += onComplete;
				ShowSelectPL(vModel);
				SelectPLOnComplete -= onComplete;
			}
		}

        /// <summary>
        /// The presenter is built first so HasBurdens can be checked; with no burdens a warning is
        /// shown and no dialog opens.
        /// </summary>
        private void OnLaborBurdensClicked()
		{
			var model = new LaborBurdensModel(_model.EstimateData);
			var presenter = new LaborBurdensPresenter(model);
			if (!presenter.HasBurdens)
			{
				SendWarning(RS.LABOR_BURDENS_NO_ITEMS);
				return;
			}
            SysAction.RunAction(ShowLaborBurdens, presenter);
		}

		private void OnSalesTaxClick()
		{
            var model = new EstimateSalesTaxModel(_model.Edpl);
			var presenter = new EstimateSalesTaxPresenter(model);
			if (!IsReadOnly)
			{
				// Raises ValueChanged on every close, whether the dialog was accepted or not.
				presenter.WindowClosedEvent +=
					delegate(EstimateSalesTaxModel salesTxModel)
					{
						SysAction.RunAction(ValueChanged);
					};
			}
            SysAction.RunAction(OpenSalesTaxDialog, presenter);
		}
        /// <summary>
        /// Entry point for callers outside the button row, guarded by the same feature flag that
        /// decides whether the button exists.
        /// </summary>
        public void ShowAdvancePayments()
        {
            if (_xm8State.IsAvailable(AvailableEnum.EnableAdvancePayments))
            {
                OnAdvancePaymentsClicked();
            }
        }

        /// <summary>
        /// A new presenter is made per opening; subscribing here and unsubscribing on close keeps
        /// handlers from piling up across openings.
        /// </summary>
        private void OnAdvancePaymentsClicked()
        {
            var data = new AdvancePaymentSLModel(_model.EstimateData, false);
            _advancePaymentSlPresenter = new AdvancePaymentSLPresenter(data);
            _advancePaymentSlPresenter.WindowClosedEvent += OnAdvancePaymentsClosed;
            SysAction.RunAction(ShowAdvancePaymentSL, _advancePaymentSlPresenter);
        }

        private void OnAdvancePaymentsClosed(AdvancePaymentSLModel model)
        {
            // The backstage update runs on every close, accepted or not.
            if(UpdateResetPaymentsBackstageItem != null)
            {
                SysAction.RunAction(UpdateResetPaymentsBackstageItem);
            }
            _advancePaymentSlPresenter.WindowClosedEvent -= OnAdvancePaymentsClosed;
        }

		/// <summary>
		/// No close handler is attached, so nothing from this dialog raises ValueChanged here.
		/// </summary>
		private void OnLimitsClicked()
		{
			var model = new LimitsFormModel(_model.EstimateData);
			var presenter = new LimitsFormPresenter(model);
			SysAction.RunAction(OpenLimitsForm, presenter);
		}

        /// <summary>
        /// The model receives IsReadOnly and its negation. The close handler is attached even when
        /// read-only, but only an accepted dialog raises ValueChanged.
        /// </summary>
        private void OnCashSettlementClicked()
        {
            var model = new MideViaPercentsDlgModel(_model.EstimateData, IsReadOnly, _xm8State, !IsReadOnly);
            var settlePresenter = new MideViaPercentsDlgPresenter(model);
            settlePresenter.WindowClosedEvent += delegate(MideViaPercentsDlgModel closedModel)
            {
                if (closedModel.DialogAccepted)
                {
                    SysAction.RunAction(ValueChanged);
                }
            };
            SysAction.RunAction(ShowCashSettleModel, settlePresenter);
        }
		
		/// <summary>
		/// tags and tagsToUse feed the sync object, while the pane starts with only those tagsToUse
		/// whose string value is non-empty. Accepting in an editable session writes CurrentTags
		/// back through UpdateTags.
		/// </summary>
		private void OnGetTagsComplete(ObservableCollection<Tag> tags, ObservableCollection<Tag> tagsToUse)
		{
			// Create the Tags Model and Presenter
			var tagItemSync = new TagItemSync(tags, tagsToUse) {HideDateTag = true};
			var model = new TagPaneModel(tagItemSync, new ObservableCollection<Tag>(), _model.State);
			var validTags = new TagCollection();
			foreach (var tag in tagsToUse)
			{
				if (tag.TagStringValue.Length > 0)
				{
					validTags.Add(tag);
				}
			}
			model.UpdateTagCollection(validTags, true);
			var presenter = new TagPaneDialogPresenter(model);
			{
				presenter.IsReadOnly = this.IsReadOnly;
				if (!IsReadOnly)
				{
					presenter.WindowClosedEvent += delegate(TagPaneModel m)
					{
						if (m.DialogAccepted)
						{
							UpdateTags(m.CurrentTags);
						}
					};
				}
				SysAction.RunAction(OpenTagsDialog, presenter);
			}
		}

		/// <summary>
		/// A new collection is built on each get. Its order is what RECOVERABLE_INDEX and
		/// NON_RECOVERABLE_INDEX index into, and the setters compare by string equality against it.
		/// </summary>
		public ObservableCollection<string> DepreciationRecoverTypes 
		{
			get
			{
				return new ObservableCollection<string>
				{
					RS.DEPRECIATE_RECOVERABLE,
					RS.DEPRECIATE_NON_RECOVERABLE
				};
			}
		}
		/// <summary>
		/// Indexed by the model's SelectedDepreciationByIndex: 0 is by percent, 1 by amount, 2 by
		/// age.
		/// </summary>
		public ObservableCollection<string> DepreciationByTypes
		{
			get
			{ 
				return new ObservableCollection<string>
				{
					RS.DEPRECIATE_BY_PERCENT,
					RS.DEPRECIATE_BY_AMOUNT,
					RS.DEPRECIATE_BY_AGE
				};	
			}
		}

		public ObservableCollection<ButtonController> AddOnButtons { get; private set; }
        public bool IsDepreciationVisible { get; private set;}
        public bool IsOverheadAndProfitVisible { get; private set; } 
		/// <summary>
		/// These visibility flags query IXm8State on every get instead of being cached in the
		/// constructor.
		/// </summary>
		public bool IgnoreDepreciationVisible 
		{ 
			get 
			{ 
				return _xm8State.IsAvailable(AvailableEnum.EnableAddOnVisIgnoreDepreciation); 
			}
		}
        public bool GrossLivingAreaVisible
        {
            get
            {
                return _xm8State.IsAvailable(AvailableEnum.EnableAddOnVisGrossLivingArea);
            }
        }
		public bool LineItemTagsVisible 
		{ 
			get 
			{ 
				return _xm8State.IsAvailable(AvailableEnum.EnableAddOnVisLineItemTags); 
			}
		}
        public bool AdvancePaymentsVisible { get; private set; }
        public bool AllowDistributeConditions { get; private set; }
        private bool _isReadOnly;

        /// <summary>
        /// Only the advance payments button is disabled here; the other dialogs receive IsReadOnly
        /// when they are opened instead.
        /// </summary>
        public bool IsReadOnly 
		{
			get
			{
				return _isReadOnly;			
			}

            internal set
            {
                _isReadOnly = value;
                if(_advPaymentButton != null)
                {
                    _advPaymentButton.IsEnabled = !value;
                }
                OnChange("IsReadOnly");
            }
		}
        /// <summary>
        /// Set by OnPricesChanged to mark that line items need recalculation.
        /// </summary>
        internal bool NeedToRefreshLineItems { get; set; }

        /// <summary>
        /// The getter maps the model's bool to a display string. In the setter, only the exact
        /// recoverable string means true; any other value, including null, means false. Example:
        /// model false, value DEPRECIATE_RECOVERABLE sets true, notifies, then prompts if line
        /// items exist or raises ValueChanged otherwise.
        /// </summary>
        public string SelectedDepreciationRecoverType
        {
            get
            {
                int index = _model.DefaultRecoverable ? RECOVERABLE_INDEX : NON_RECOVERABLE_INDEX;
                return DepreciationRecoverTypes[index];
            }
            set
            {
                var depRecoverable = value == DepreciationRecoverTypes[RECOVERABLE_INDEX];
                if (depRecoverable != _model.DefaultRecoverable)
                {
                    _model.DefaultRecoverable = depRecoverable;
                    OnChange("SelectedDepreciationRecoverType");
                    if (_model.EstimateData.LineItemsExist())
                    {
                        AskYesNoQuestion(RS.CHANGE_REPAIRED_BY_ALL_ITEMS, OnChangeRepairedBy_DepRecover_Complete);
                    }
                    else
                    {
                        SysAction.RunAction(ValueChanged);
                    }
                }
            }
        }     

        /// <summary>
        /// Strings not in DepreciationByTypes are ignored. There is no unchanged-value check, so
        /// setting the current value again still prompts or raises ValueChanged.
        /// </summary>
        public string SelectedDepreciationByType
        {
            get
            {
                return DepreciationByTypes[_model.SelectedDepreciationByIndex];
            }
            set
            {
                if (DepreciationByTypes.Contains(value))
                {
                    _model.SelectedDepreciationByIndex = DepreciationByTypes.IndexOf(value);
                    OnChange("SelectedDepreciationTypes");
                    if(_model.EstimateData.LineItemsExist())
                    {
                        AskYesNoQuestion(RS.CHANGE_REPAIRED_BY_ALL_ITEMS, OnChangeRepairedBy_DepBy_Complete);
                    }
                    else
                    {
                        SysAction.RunAction(ValueChanged);
                    }
                }

            }
        }

		public double MaximumValueForDepreciation 
		{ 
			get 
			{ 
				return _model.MaximumValueForDepreciation; 
			} 
		}

        /// <summary>
        /// Depreciation setters do not compare with the old value, so every assignment triggers a
        /// price refresh through OnPricesChanged.
        /// </summary>
        public double MaxDepreciation
        {
            get
            {
                return _model.MaxDepreciation;
            }
            set
            {
                _model.MaxDepreciation = value;
                OnChange("MaxDepreciation");
                OnPricesChanged();
            }
        }

        public double IgnoreDepreciationUnder
        {
            get
            {
                return _model.IgnoreDepreciationUnder;
            }
            set
            {
                _model.IgnoreDepreciationUnder = value;
                OnChange("IgnoreDepreciationUnder");
                OnPricesChanged();
            }
        }
		
		public bool DepreciateMaterial 
		{ 
			get 
			{ 
				return _model.DepreciateMaterial;			
			}
			
			set
			{
				_model.DepreciateMaterial = value;
				OnChange("DepreciateMaterial");
				OnPricesChanged();				
			}
		}
		public bool DepreciateNonMaterial 
		{ 
			get 
			{ 
				return _model.DepreciateNonMaterial;			
			}
			
			set
			{
				_model.DepreciateNonMaterial = value;
				OnChange("DepreciateNonMaterial");
				OnPricesChanged();				
			}
		}
		public bool DepreciateOverheadAndProfit 
		{ 
			get 
			{ 
				return _model.DepreciateOverheadAndProfit;			
			}
			
			set
			{
				_model.DepreciateOverheadAndProfit = value;
				OnChange("DepreciateOverheadAndProfit");
				OnPricesChanged();				
			}
		}
		public bool DepreciateRemoval 
		{ 
			get 
			{ 
				return _model.DepreciateRemoval;			
			}
			
			set
			{
				_model.DepreciateRemoval = value;
				OnChange("DepreciateRemoval");
				OnPricesChanged();				
			}
		}

		public bool DepreciateSalesTax 
		{ 
			get 
			{ 
				return _model.DepreciateSalesTax;			
			}
			
			set
			{
				_model.DepreciateSalesTax = value;
				OnChange("DepreciateSalesTax");
				OnPricesChanged();				
				// Besides the general price refresh, sales tax depreciation also sends a tax-rate
				// message on the messenger for Edpl.ED.
				EstimateMessenger.GetMessenger(Edpl.ED).Send(new TaxRateChangedMessage());
			}
		}
		/// <summary>
		/// Editing maximum depreciation is turned off when the price-list-default flag is
		/// available.
		/// </summary>
		public bool MaxDepreciationEnabled
		{
			get
			{
				return !(_xm8State.IsAvailable(AvailableEnum.PLMaxDepPriceListDefault));
			}
		}
        /// <summary>
        /// Null until first read. The getter then loads the feature flag and stores it through the
        /// setter, raising one change notification. A later set overrides the flag for the
        /// presenter's lifetime. The other Enabled properties below follow the same pattern.
        /// </summary>
        private bool? _depreciateMaterialEnabled;
        public bool DepreciateMaterialEnabled 
		{
			get
			{
				if (_depreciateMaterialEnabled == null)
				{
					return DepreciateMaterialEnabled = _xm8State.IsAvailable(AvailableEnum.PLDepMat);
				}
				else
				{
					return (bool)_depreciateMaterialEnabled;
				}
			}
			set
			{
				_depreciateMaterialEnabled = value;
				OnChange("DepreciateMaterialEnabled");
			}
		}

		private bool? _depreciateNonMaterialEnabled;
		public bool DepreciateNonMaterialEnabled 
		{
			get
			{
				if (_depreciateNonMaterialEnabled == null)
				{
					return DepreciateNonMaterialEnabled = _xm8State.IsAvailable(AvailableEnum.PLDepNonMat);
				}
				else
				{
					return (bool)_depreciateNonMaterialEnabled;
				}
			}
			set
			{
				_depreciateNonMaterialEnabled = value;
				OnChange("DepreciateNonMaterialEnabled");
			}
		}
		private bool? _depreciateRemovalEnabled;
		public bool DepreciateRemovalEnabled 
		{
			get
			{
				if (_depreciateRemovalEnabled == null)
				{
					return DepreciateRemovalEnabled = _xm8State.IsAvailable(AvailableEnum.PLDepRem);
				}
				else
				{
					return (bool)_depreciateRemovalEnabled;
				}
			}
			set
			{
				_depreciateRemovalEnabled = value;
				OnChange("DepreciateRemovalEnabled");
			}
		}
		private bool? _depreciateOpEnabled;
		public bool DepreciateOPEnabled 
		{
			get
			{
				if (_depreciateOpEnabled == null)
				{
					return DepreciateOPEnabled = _xm8State.IsAvailable(AvailableEnum.PLDepOP);
				}
				else
				{
					return (bool)_depreciateOpEnabled;
				}
			}
			set
			{
				_depreciateOpEnabled = value;
				OnChange("DepreciateOPEnabled");
			}
		}
		private bool? _depreciateSalesTaxEnabled;
		public bool DepreciateSalesTaxEnabled 
		{
			get
			{
				if (_depreciateSalesTaxEnabled == null)
				{
					return DepreciateSalesTaxEnabled = _xm8State.IsAvailable(AvailableEnum.PLDepTax);
				}
				else
				{
					return (bool)_depreciateSalesTaxEnabled;
				}
			}
			set
			{
				_depreciateSalesTaxEnabled = value;
				OnChange("DepreciateSalesTaxEnabled");
			}
		}

        /// <summary>
        /// Only real changes are written. ValueChanged is raised before the property notification.
        /// </summary>
        public bool ShowTags
        {
            get
            {
                return _model.ShowTags;
            }
            set
            {
                if(value != _model.ShowTags)
                {
                    _model.ShowTags = value;
                    SysAction.RunAction(ValueChanged);
                    OnChange("ShowTags");
                }
            }
        }

        /// <summary>
        /// Market condition distribution affects prices, so it goes through OnPricesChanged rather
        /// than only ValueChanged.
        /// </summary>
        public bool DistributeMarketConditions
        {
            get
            {
                return _model.DistributeMarketConditions;
            }
            set
            {
                if (_model.DistributeMarketConditions != value)
                {
                    _model.DistributeMarketConditions = value;
                    OnChange("DistributeMarketConditions");
                    OnPricesChanged();
                }
            }
        }
        public bool IncludeAdvancePayments
        {
            get
            {
                return _model.IncludeAdvancePayments;
            }
            set
            {
                if (_model.IncludeAdvancePayments != value)
                {
                    _model.IncludeAdvancePayments = value;
                    SysAction.RunAction(ValueChanged);
                    OnChange("IncludeAdvancePayments");
                }

            }
        }
        public bool CumulativeOverheadAndProfit
        {
            get
            {
                return _model.CumulativeOverheadAndProfit;
            }
            set
            {
                if (_model.CumulativeOverheadAndProfit != value)
                {
                    _model.CumulativeOverheadAndProfit = value;
                    SysAction.RunAction(ValueChanged);
                    OnChange("CumulativeOverheadAndProfit");
                }
            }
        }
        /// <summary>
        /// CompareDoubles returning non-zero is treated as a real change, so equal values per
        /// SysMath raise nothing.
        /// </summary>
        public double ProfitValue
        {
            get
            {
                return _model.ProfitValue;
            }
            set
            {
                if (SysMath.CompareDoubles(value, _model.ProfitValue) != 0)
                {
                    _model.ProfitValue = value;
                    SysAction.RunAction(ValueChanged);
                    OnChange("ProfitValue");
                }

            }
        }
        public double OverheadValue
        {
            get
            {
                return _model.OverheadValue;
            }
            set
            {
                if(SysMath.CompareDoubles(value, _model.OverheadValue) != 0)
                {
                    _model.OverheadValue = value;
                    SysAction.RunAction(ValueChanged);
                    OnChange("OverheadValue");
                }
            }
        }

        public EDPL Edpl
        {
            get
            {
                return _model.Edpl;
            }
            set
            {
                _model.Edpl = value;
            }
        } 

        public override void Initialized()
        {
        }

        /// <summary>
        /// Passes an empty property name, which under the usual property-change convention asks
        /// bindings to re-read every property.
        /// </summary>
        public void Refresh()
        {
            OnChange(String.Empty);
        }

        /// <summary>
        /// Acts only on an accepted dialog with at least one selected row: the first row's Name
        /// goes to ChangePriceList, then the pending SelectPLOnComplete callback runs. The handler
        /// always unsubscribes so a reused view model does not call back twice.
        /// </summary>
        private void SelectPLClosed([NotNull] DialogSmartListViewModelBase<PriceListRow> viewModel)
        {
            if (viewModel.DialogResult)
            {
                IList<ISmartListRow> rows = viewModel.SelectedRows;
                if (rows != null)
                {
                    if (rows.Count > 0)
                    {
                        if (ChangePriceList != null)
                        {
                            ChangePriceList((rows[0] as PriceListRow).Name);
                        }

                        if (SelectPLOnComplete != null)
                        {
                            SelectPLOnComplete();
                        }
                    }
                }
            }
            viewModel.DialogClosing -= SelectPLClosed;
        }

        /// <summary>
        /// The refresh message goes out first. Line items are flagged and the estimate marked
        /// changed before PricesChanged fires, so listeners see the updated state.
        /// </summary>
        private void OnPricesChanged()
        {
            EstimateMessenger.GetMessenger(_model.EstimateData).Send(new XCRefreshMessage(false, null));
            NeedToRefreshLineItems = true;
            _model.EstimateData.Changed = true;
            SysAction.RunAction(PricesChanged);
        }

        /// <summary>
        /// Yes applies the project's default depreciate-by value to every line item and counts as a
        /// price change; No only records the default through ValueChanged. The cast requires
        /// EstimateData to be a ProjectDoc.
        /// </summary>
        private void OnChangeRepairedBy_DepBy_Complete(bool yes)
        {
            if (yes)
            {
                _model.EstimateData.ChangeItemsToMatchDepBy(((ProjectDoc)_model.EstimateData).Prm.DefaultDepreciateByValue);
                OnPricesChanged();
            } 
            else
            {
				SysAction.RunAction(ValueChanged);
            }
        }

        /// <summary>
        /// Same flow as the depreciate-by case, but pushes the default recoverable setting to every
        /// line item.
        /// </summary>
        private void OnChangeRepairedBy_DepRecover_Complete(bool yes)
        {
            if (yes)
            {
				_model.EstimateData.ChangeItemsToMatchDep(((ProjectDoc)_model.EstimateData).Prm.DefaultRecoverable);
                OnPricesChanged();
            }
            else
            {
				SysAction.RunAction(ValueChanged);
            }
        }

        /// <summary>
        /// Copies the tags into a new TagCollection that replaces Prm.Tags, and flags them as
        /// edited.
        /// </summary>
        public void UpdateTags(ObservableCollection<Tag> currentTags)
        {
            var tags = new TagCollection();
            foreach (var tag in currentTags)
            {
                tags.Add(tag);
            }

            _model.Prm.Tags = tags;
            _model.Prm.TagsEdited = true;
        }

		/// <summary>
		/// Edits are written straight into the model by the setters, so there is nothing to save or
		/// reload here and both methods return true.
		/// </summary>
		public bool SaveData()
		{
			return true;
		}
        public bool ReloadData()
		{
			return true;
		}
    }
}
