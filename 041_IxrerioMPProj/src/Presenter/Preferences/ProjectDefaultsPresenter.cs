/*
 * Backs a project-defaults preference page by exposing the wrapped model's settings as bindable
 * properties. Getters mostly read straight through, and string values that are empty are shown as
 * a shared "none" text. Setters write to the model and raise change notifications, often for
 * several properties that depend on the same value. Relay commands open picker dialogs: each
 * builds a dialog model, view model or presenter, hands it to a subscriber through one of the
 * public events, and writes the result back through the matching property when the dialog
 * finishes. The Update helpers recompute each command's enabled state whenever a flag they read
 * changes.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Ixrerio.Data;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi;
using System.Linq.Expressions;
using Core.Data.Enums;
using Core.Interface.ITables;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.SmartListRows;
using Core.Busi.SmartObjects;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    /// <summary>
    /// Inherits `_model` and `OnChange` from `PreferencePagePresenter`. All state except the
    /// command objects, the activity list, a few flags and a profile cache lives in the model.
    /// </summary>
    public class ProjectDefaultsPresenter : PreferencePagePresenter<Ixrerio.MP.Proj.Model.Preferences.ProjectDefaultsModel>
    {
        #region Public Commands
        /// <summary>
        /// Raises `OpenWindow` with whatever parameter the view binds. Its Update helper sets no
        /// enabled state, so it keeps the state it was created with.
        /// </summary>
        public Core.Sys.RelayCommand<object> SmartButtonCommand { get; private set; }
        public Core.Sys.RelayCommand<object> ShowTaxJurisdictionCommand { get; private set; }
        public Core.Sys.RelayCommand<object> ShowPriceListCommand { get; private set; }
        public Core.Sys.RelayCommand<object> ShowCompanyHeaderCommand { get; private set; }
        /// <summary>
        /// This is the only command without a parameter, so the filter picker always works on the
        /// model's own state rather than one passed from the view.
        /// </summary>
        public Core.Sys.RelayCommand ShowPriceListFilterCommand { get; private set; }
        public Core.Sys.RelayCommand<object> ShowClaimRepCommand { get; private set; }
        public Core.Sys.RelayCommand<object> ShowReferenceCommand { get; private set; }
        public Core.Sys.RelayCommand<object> ShowContractorCommand { get; private set; }
        /// <summary>
        /// Both add-on commands share one handler. The view must pass the literal text "margin" or
        /// "markup" as the command parameter to choose which add-on dialog opens.
        /// </summary>
        public Core.Sys.RelayCommand<string> MarginCategorySpecificAddonsCommand { get; private set; }
        public Core.Sys.RelayCommand<string> MarkupCategorySpecificAddonsCommand { get; private set; }
        #endregion

        /// <summary>
        /// Raised at most once by `CleanUpPresenter`, which then clears it.
        /// </summary>
        delegate void PresenterClosed();
        private event PresenterClosed PresenterClosedEvent;

        // Supports interacting with the smartlist handling code

        public event Action<object> OpenWindow;
        /// <summary>
        /// Subscribers receive the dialog object this presenter built and are responsible for
        /// showing it. This presenter only builds the objects and reacts to their close callbacks.
        /// </summary>
        public event Action<object> OpenCompanyHeaderSL;
        public event Action<SelectPLViewModel> OpenPriceListSL;
        public event Action<object> OpenTaxJurisdictionSL;
        public event Action<object> OpenPriceListFilterSL;
        public event Action<object> OpenContactSL;
        public event Action CloseContactSL;

        /// <summary>
        /// Called with the loaded price-list document, the add-on kind chosen from the command
        /// parameter, and the model's state.
        /// </summary>
        public delegate void ShowCatAddonDelegate(PLDoc doc,
                                                  Ixrerio.MP.Global.Enums.AddonTypeEnum type,
                                                  IXm8State xm8State);
        public event ShowCatAddonDelegate ShowCatAddonDialog;

        public const int NOT_IN_LIST = -1;
        public const int FIRST_IN_LIST = 0;
        /// <summary>
        /// This text is shown in place of empty string values. It is assigned once, in the
        /// constructor.
        /// </summary>
        private readonly string NONE;

        public ProjectDefaultsPresenter(Ixrerio.MP.Proj.Model.Preferences.ProjectDefaultsModel model)
            : base(model)
        {
            // Runs first so that `ActivityChoices` exists before anything can reach the
            // `UsePriceListDefaults` setter, which indexes into it.
            SetupActivities();

            // SmartButton

            SmartButtonCommand = new RelayCommand<object>(OnSmartButtonClicked);
            // Each command is given its enabled state from the current model immediately after it
            // is created, so the view sees the correct state on first bind.
            UpdateSmartButtonCommand();

            // CompanyHeader

            ShowCompanyHeaderCommand = new RelayCommand<object>(OnShowCompanyHeader);
            UpdateShowCompanyHeaderCommand();

            // PriceList

            ShowPriceListCommand = new RelayCommand<object>(OnShowPriceList);
            UpdateShowPriceListCommand();

            // TaxJurisdiction

            ShowTaxJurisdictionCommand = new RelayCommand<object>(OnShowTaxJurisdiction);
            UpdateShowTaxJurisdictionCommand();
            
            // PriceList Filter

            ShowPriceListFilterCommand = new RelayCommand(OnShowPriceListFilter);
            UpdateShowPriceListFilterCommand();

            // Claim Rep

            ShowClaimRepCommand = new RelayCommand<object>(OnShowClaimRep);
            UpdateShowClaimRepCommand();

            // Reference

            ShowReferenceCommand = new RelayCommand<object>(OnShowReference);
            UpdateShowReferenceCommand();

            // Contractor

            ShowContractorCommand = new RelayCommand<object>(OnShowContractor);
            UpdateShowContractorCommand();

            // Margin Cat Specific Addons
            MarginCategorySpecificAddonsCommand = new RelayCommand<string>(CategorySpeficicAddonsCommandHandler);
            UpdateMarginCategorySpecificAddonsCommand();

            // Markup Cat Specific Addons
            MarkupCategorySpecificAddonsCommand = new RelayCommand<string>(CategorySpeficicAddonsCommandHandler);
            UpdateMarkupCategorySpecificAddonsCommand();

            // The field is read-only, so it can only be set here. The getters that need it are
            // never called during construction, so setting it after the commands is harmless.
            NONE = Strings.NoneString;

            // Both flags get the same availability check. It is evaluated once at construction,
            // and nothing in this class changes either flag afterwards.
            ShowPriceListSelection =
                ShowTaxJurisdictionSelection = _model.Xm8State.IsAvailable(AvailableEnum.Register05);
        }

        /// <summary>
        /// Rebuilds `ActivityChoices` from the model's raw activity list, keeping the order and
        /// translating each entry for display. For example, three model entries where the second
        /// has a null `Act` produce two choices: the first and the third.
        /// </summary>
        private void SetupActivities()
        {
            ActivityChoices = new List<LegalActivity>();

            List<ActivityInfo> activities = _model.ActivityChoices;

            Core.Interface.ITables.Translator translator = _model.Xm8State.Translator;

            for (int x = 0; x < activities.Count; x++)
            {
                ActivityInfo item = activities[x];

                string act = item.Act;
                // Entries with no activity code are dropped rather than shown with an empty code.
                if (act == null)
                {
                    continue;
                }

                // The translator receives both the code and the stored description, so the
                // displayed description can depend on the code.
                string activityDescription = translator.ActDescToDisplay(act, item.Desc);

                string displayCode = translator.ActCodeToDisplay(act);

                ActivityChoices.Add(new LegalActivity(displayCode, activityDescription));
            }
        }


        /// <summary>
        /// Nothing extra is needed after base initialization, because the constructor already set
        /// everything up.
        /// </summary>
        public override void Initialized()
        {

        }

        //----------------------------------------------------------------------

        public TagPaneModel PaneModel { get { return _model.PaneModel; } }

        public IXm8State CurrentState
        {
            get { return _model.Xm8State; }
        }

        //----------------------------------------------------------------------

		public bool NewConstructionCheckboxIsVisible
		{
            get { return !_model.Xm8State.IsXactContentsOnline; }
		}

        //----------------------------------------------------------------------

        private bool _enableInputControls = true;
        /// <summary>
        /// The effective value ANDs the local flag with the model's `Enabled` flag. Setting this to
        /// true while the model is disabled still reads back as false.
        /// </summary>
        public bool EnableInputControls
        {
            get { return _enableInputControls && _model.Enabled; }
            set
            {
                // The local flag is stored before the command refresh, because every Update helper
                // reads this property back.
                _enableInputControls = value;

                // Every picker command and both add-on commands derive their enabled state from
                // this flag, so all of them are refreshed. The smart button command is not
                // refreshed here.
                UpdateShowTaxJurisdictionCommand();
                UpdateShowPriceListCommand();
                UpdateShowCompanyHeaderCommand();
                UpdateShowPriceListFilterCommand();
                UpdateShowClaimRepCommand();
                UpdateShowReferenceCommand();
                UpdateShowContractorCommand();
                UpdateMarginCategorySpecificAddonsCommand();
                UpdateMarkupCategorySpecificAddonsCommand();
                OnChange("EnableInputControls");
            }
        }

        //----------------------------------------------------------------------

        public string ClaimRepLabel
        {
            get
            {
                // The same availability check decides which contact smart list and contact type
                // `OnShowClaimRep` uses, so the label and the picker stay in agreement.
                if (_model.Xm8State.IsAvailable(AvailableEnum.Register08))
                {
                    return Ixrerio.Data.Res.RS.BUSI_ESTIMATOR;
                }

                return Ixrerio.Data.Res.RS.BUSI_CLAIM_REP;
            }
        }

        //----------------------------------------------------------------------

        public bool Enabled
        {
            get { return _model.Enabled; }
            set
            {
                // Change notifications are raised for `ReadOnly` and `EnableInputControls`,
                // because the `EnableInputControls` getter reads the model flag written here.
                _model.Enabled = value;
                OnChange("ReadOnly");
                OnChange("EnableInputControls");
            }
        }

        //----------------------------------------------------------------------
        // These were left in from when the dialog was not a tabcontrol.  Leaving them helps us cut down on the amount of change to this view as it 
        // is migrated to Silverlight
        public bool ZipCodeMatchingVisible
        {
            get { return _model.ZipCodeMatchingVisible; }
        }
        //----------------------------------------------------------------------

        public string PriceList
        {
            get
            {
                // Expects a non-null model string. An empty value is displayed as the `NONE` text.
                if (_model.PriceList.Length == 0)
                {
                    return NONE;
                }
                else
                {
                    return _model.PriceList;
                }
            }
            set
            {
                // The comparison is against the displayed value, not the raw model value. For
                // example, with an empty model value the getter returns `NONE`, so assigning ""
                // still passes the check and runs the clearing steps below.
                if(PriceList != value)
                {
                    _model.PriceList = value;
                    // The jurisdiction is cleared because the jurisdiction picker is opened
                    // relative to the current price list. A jurisdiction from the old list would
                    // no longer match.
                    TaxJurisdiction = String.Empty;
                    OnChange("PriceList");
                    OnChange("TaxJurisdictionEnabled");
                    // Refreshes the jurisdiction button so it reflects the new price list together
                    // with the `TaxJurisdictionEnabled` notice above.
                    UpdateShowTaxJurisdictionCommand();
                }
            }
        }
        //----------------------------------------------------------------------

        public bool HasDefaultPriceList
        {
            get { return _model.HasDefaultPriceList; }
            set 
            { 
                // The model flag is written first, so the `EnablePriceListSelection` and
                // `TaxJurisdictionEnabled` values read below already see the new value.
                _model.HasDefaultPriceList = value;

                // Turning the default off clears both values through their setters. That path also
                // clears the jurisdiction a second time and raises their notifications.
                if(!HasDefaultPriceList)
                {
                    PriceList = "";
                    TaxJurisdiction = "";
                }
           
                OnChange("HasDefaultPriceList");
                OnChange("EnablePriceListSelection");
                UpdateShowPriceListCommand();
                
                OnChange("TaxJurisdictionEnabled");
                UpdateShowTaxJurisdictionCommand();
            }
        }

        //----------------------------------------------------------------------
        public bool ShowPriceListSelection { get; private set; }
        /// <summary>
        /// Both flags are assigned only in the constructor.
        /// </summary>
        public bool ShowTaxJurisdictionSelection { get; private set; }
        
        //----------------------------------------------------------------------

        public bool EnablePriceListSelection
        {
            get { return HasDefaultPriceList && EnableInputControls; }
        }
        //----------------------------------------------------------------------

        public string TaxJurisdiction
        {
            get 
            {
                // Same display rule as `PriceList`. The setter does no equality check, so every
                // assignment raises a change notification.
                if (_model.TaxJurisdiction.Length == 0)
                {
                    return NONE;
                }
                else
                {
                    return _model.TaxJurisdiction;
                }
            }
            set 
            {
                _model.TaxJurisdiction = value;
                OnChange("TaxJurisdiction");
            }
        }

        //----------------------------------------------------------------------

        public string PriceListFilter
        {
            get
            {
                // Unlike the other string properties, this one also treats a null model value as
                // empty and shows `NONE` for it.
                if (String.IsNullOrEmpty(_model.PriceListFilter))
                {
                    return NONE;
                }
                else
                {
                    return _model.PriceListFilter;
                }
            }
            set
            {
                _model.PriceListFilter = value;
                OnChange("PriceListFilter");
            }
        }
        
        //----------------------------------------------------------------------

        public Dictionary<string, LaborEfficienciesParamType> LaborEfficienciesTypes
        {
            get
            {
                return _model.LaborEfficienciesTypes;
            }
        }

        public bool TaxJurisdictionEnabled
        {
            // The tax jurisdiction button is usable only when the model allows it and input
            // controls are enabled overall.
            get { return _model.TaxJurisdictionEnabled && EnableInputControls; }
        }

        //----------------------------------------------------------------------

        public LaborEfficienciesParamType SelectedLaborEfficiency
        {
            get { return _model.SelectedLaborEfficiency; }
            set
            {
                // Besides its own change notice, this raises notices for the checkbox property
                // derived from it and for the BSC names, so views bound to those names re-read
                // them.
                _model.SelectedLaborEfficiency = value;

                OnChange("SelectedLaborEfficiency");
                OnChange("IsNewConstructionLaborEfficiency");

                OnChange("ApplyBSCEnabled");
                OnChange("SelectedBsc");
            }
        }

        //----------------------------------------------------------------------

        public bool IsNewConstructionLaborEfficiency
        {
            get
            {
                // Only the `New` value counts as checked. Any other enum value reads as unchecked.
                return (SelectedLaborEfficiency == LaborEfficienciesParamType.New);
            }
            set
            {
                // Unchecking always stores `RSR`, even if the previous value was something other
                // than `New`.
                SelectedLaborEfficiency = value ? LaborEfficienciesParamType.New : LaborEfficienciesParamType.RSR;
            }
        }

        //----------------------------------------------------------------------

        public bool ApplyLaborMinimums
        {
            get { return _model.ApplyLaborMinimums; }
            set 
            {
                // Writes and notifies only on a real change. The change is raised through the
                // expression form of `OnChange`.
                if (ApplyLaborMinimums != value)
                {
                    _model.ApplyLaborMinimums = value; 
                    OnChange(() => ApplyLaborMinimums);
                }
            }
        }

        //----------------------------------------------------------------------

        public bool ApplyLaborMinimumsIsVisible
        {
            // Shown only when the model's labor cost model is `LaborMinimums`.
            get { return _model.LaborCostModel == LCMChoice.LaborMinimums; }
        }

        //----------------------------------------------------------------------

        public bool DepreciationDefaultVisible
        {
            get { return _model.DepreciationDefaultVisible; }
        }

        public ObservableCollection<string> DepreciationChoices
        {
            get { return _model.DepreciationChoices; }
        }

        //----------------------------------------------------------------------

        public int SelectedDepreciation
        {
            get { return _model.SelectedDepreciation; }
            set 
            {
                _model.SelectedDepreciation = value;
                OnChange("SelectedDepreciation");
            }
        }

        //----------------------------------------------------------------------

        public ObservableCollection<DictionaryEntry> DepreciateByChoices
        {
            get { return _model.DepreciateByChoices; }
        }

        //----------------------------------------------------------------------

        public int DepreciateByChoice
        {
            get { return _model.DepreciateByChoice; }
            set
            {
                _model.DepreciateByChoice = value;
                OnChange("DepreciateByChoice");
            }
        }

        //---------------------------------------------------------------

        public bool MarginOrMarkUpVisible
        {
            get { return _model.MarginOrMarkUpVisible; }
        }

        /// <summary>
        /// `UseMargin` and `UseMarkup` are two views of one model boolean: markup means "not
        /// margin". Both setters funnel real changes into `UseMarginMarkupChanged`.
        /// </summary>
        public bool UseMargin
        {
            get { return _model.UseMargin; }
            set
            {
                if (value != _model.UseMargin)
                {
                    _model.UseMargin = value;
                    UseMarginMarkupChanged();
                }
            }
        }

        public bool MarginCatSpecificEnabled
        {
            // The margin add-on button needs both input controls and the model's margin flag. It
            // is re-read whenever the margin/markup choice flips.
            get { return EnableInputControls && _model.MarginCatSpecificEnabled; }
        }

        public bool MarkupCatSpecificEnabled
        {
            get { return EnableInputControls && _model.MarkupCatSpecificEnabled; }
        }

        public bool UseMarkup
        {
            get { return !_model.UseMargin; }
            set
            {
                // Acts only when the markup state would actually change. For example, if
                // `UseMargin` is true, setting `UseMarkup` to true matches `UseMargin`, so
                // `UseMargin` becomes false. Setting `UseMarkup` to false while `UseMargin` is
                // already false does nothing.
                if (value == _model.UseMargin)
                {
                    _model.UseMargin = !value;
                    UseMarginMarkupChanged();
                }
            }
        }

        /// <summary>
        /// One toggle flips both radio values and both category-specific add-on buttons. Therefore
        /// both names are raised and both commands are refreshed, whichever side changed.
        /// </summary>
        private void UseMarginMarkupChanged()
        {
            OnChange("UseMargin");
            OnChange("UseMarkup");
            OnChange("MarkupCatSpecificEnabled");
            UpdateMarkupCategorySpecificAddonsCommand();
            OnChange("MarginCatSpecificEnabled");
            UpdateMarginCategorySpecificAddonsCommand();
        }

        public double MarginValue
        {
            get { return _model.Margin; }
            set 
            {
                // The value is written without range checks. Any limits on the percentage are left
                // to the model or the view.
                _model.Margin = value;
                OnChange("Margin");
            }
        }

        public double MarkupValue
        {
            get { return _model.Markup; }
            set 
            {
                _model.Markup = value;
                OnChange("Markup");
            }
        }
        
        //---------------------------------------------------------------

        public bool OpDefaultEnabled
        {
            get
            {
                return _model.OpDefaultEnabled;
            }
        }

        public bool DefaultOpVisible
        {
            get
            {
                return _model.DefaultOpVisible;
            }
        }

        public double OverheadPercent
        {
            get
            {
                return _model.OverheadPercent;
            }
            set
            {
                _model.OverheadPercent = value;
                OnChange("OverheadPercent");
            }
        }

        public double ProfitPercent
        {
            get
            {
                return _model.ProfitPercent;
            }
            set
            {
                _model.ProfitPercent = value;
                OnChange("ProfitPercent");
            }
        }
        public bool CumulativeOp
        {
            get
            {
                return _model.CumulativeOp;
            }
            set
            {
                _model.CumulativeOp = value;
                OnChange("CumulativeOp");
            }
        }

        //---------------------------------------------------------------

        public bool UsePriceListDefaults
        {
            get
            {
                return _model.UsePriceListDefaults;
            }
            set
            {
                // Only a real change switches the activity. Turning defaults on clears
                // `SelectedActivity` to null, and turning them off selects the first entry built
                // by `SetupActivities`, so that list needs at least one entry at that point.
                if (_model.UsePriceListDefaults != value)
                {
                    _model.UsePriceListDefaults = value;
                    SelectedActivity = value ? null : ActivityChoices[0].Activity;
                    OnChange("UsePriceListDefaults");
                    OnChange("UseSpecifiedActivity");
                    OnChange("EnableActivitySelection");
                }
            }
        }
        //---------------------------------------------------------------

        public bool EnableActivitySelection
        {
            get
            {
                // The activity picker is usable only when price-list defaults are off and input
                // controls are enabled.
                return EnableInputControls && !UsePriceListDefaults;
            }
        }
        //---------------------------------------------------------------
        public List<LegalActivity> ActivityChoices { get; private set; }

        /// <summary>
        /// Holds the `Activity` value of a `LegalActivity`, or null while price-list defaults are
        /// in use.
        /// </summary>
        public string SelectedActivity
        {
            get { return _model.SelectedActivity; }
            set
            {
                _model.SelectedActivity = value;
                OnChange("SelectedActivity");
            }
        }
        //---------------------------------------------------------------

        public string CompanyHeader
        {
            get
            {
                // Same empty-to-`NONE` display rule as `PriceList`. The setter writes without
                // comparing to the current value.
                if (_model.CompanyHeader.Length == 0)
                {
                    return NONE;
                }
                else
                {
                    return _model.CompanyHeader;
                }
            }
            set
            {
                _model.CompanyHeader = value;
                OnChange("CompanyHeader");
            }
        }

        /// <summary>
        /// `ClaimRep`, `Reference` and `Contractor` follow the same display rule. Their pickers
        /// receive the displayed value as the current selection, which can be the `NONE` text.
        /// </summary>
        public string ClaimRep
        {
            get
            {
                if (_model.ClaimRep.Length == 0)
                {
                    return NONE;
                }
                else
                {
                    return _model.ClaimRep;
                }
            }
            set
            {
                _model.ClaimRep = value;
                OnChange("ClaimRep");
            }
        }

        public string Reference
        {
            get
            {
                if (_model.Reference.Length == 0)
                {
                    return NONE;
                }
                else
                {
                    return _model.Reference;
                }
            }
            set
            {
                _model.Reference = value;
                OnChange("Reference");
            }
        }

        public string Contractor
        {
            get
            {
                if (_model.Contractor.Length == 0)
                {
                    return NONE;
                }
                else
                {
                    return _model.Contractor;
                }
            }
            set
            {
                _model.Contractor = value;
                OnChange("Contractor");
            }
        }

        public bool CatastropheCodeRequired
        {
            get
            {
                return _model.CatastropheCodeRequired;
            }
            set
            {
                _model.CatastropheCodeRequired = value;
                OnChange("CatastropheCodeRequired");
            }
        }

        public bool InsideClaimHandler
        {
            get
            {
                return _model.InsideClaimHandler;
            }
            set
            {
                _model.InsideClaimHandler = value;
                OnChange("InsideClaimHandler");
            }
        }

        public bool InsideRep
        {
            get
            {
                return _model.InsideRep;
            }
            set
            {
                _model.InsideRep = value;
                OnChange("InsideRep");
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
                _model.IncludeAdvancePayments = value;
                OnChange("IncludeAdvancePayments");
            }
        }

        public bool PreserveItemDescription
        {
            get
            {
                return _model.PreserveItemDescription;
            }
            set
            {
                _model.PreserveItemDescription = value;
                OnChange("PreserveItemDescription");
            }
        }

        public bool DistributeMarketConditions
        {
            get
            {
                return _model.DistributeMarketConditions;
            }
            set
            {
                _model.DistributeMarketConditions = value;
                OnChange("DistributeMarketConditions");
            }
        }

        public bool InspectionNotPerformed
        {
            get
            {
                return _model.InspectionNotPerformed;
            }
            set
            {
                _model.InspectionNotPerformed = value;
                OnChange("InspectionNotPerformed");
            }
        }
        public bool PromptPayAcvOnComplete
        {
            get
            {
                return _model.PromptPayAcvOnComplete;
            }
            set
            {
                _model.PromptPayAcvOnComplete = value;
                OnChange("PromptPayAcvOnComplete");
            }
        }

        // AutoSave
        public int SaveInterval
        {
            // Stored and notified as given. The interval's unit is whatever the model uses.
            get
            {
                return _model.SaveInterval;
            }
            set
            {
                _model.SaveInterval = value;
                OnChange("SaveInterval");
            }
        }

        public bool ClaimRepVisible
        {
            get
            {
                return _model.ClaimRepVisible;
            }
        }

        public bool ReferenceVisible
        {
            get
            {
                return _model.ReferenceVisible;
            }
        }

        public bool ContractorVisible
        {
            get
            {
                return _model.ContractorVisible;
            }
        }

        public bool CatastropheCodeRequiredVisible
        {
            get
            {
                return _model.CatastropheCodeRequiredVisible;
            }
        }

        public bool InsideClaimHandlerVisible
        {
            get
            {
                return _model.InsideClaimHandlerVisible;
            }
        }

        public bool InsideRepVisible
        {
            get
            {
                return _model.InsideRepVisible;
            }
        }

        public bool IncludeAdvancePaymentsVisible
        {
            get
            {
                return _model.IncludeAdvancePaymentsVisible;
            }
        }

        public bool InspectionNotPerformedVisible
        {
            get
            {
                return _model.InspectionNotPerformedVisible;
            }
        }

        public bool PreserveItemDescriptionVisible
        {
            get
            {
                return _model.PreserveItemDescriptionVisible;
            }
        }
        
        public bool LineItemTagsVisible
        {
            get
            {
                return _model.LineItemTagsVisible;
            }
        }

        public TagCollection LineItemTags
        {
            get
            {
                return _model.LineItemTags;
            }
        }

        public bool EnableTags
        {
            // The tag editor is usable only when tags are shown and input controls are enabled.
            // The `ShowTags` setter raises both names for this reason.
            get { return _model.ShowTags && EnableInputControls; }
        }

        public bool ShowTags
        {
            get
            {
                return _model.ShowTags;
            }
            set
            {
                _model.ShowTags = value;
                OnChange("ShowTags");
                OnChange("EnableTags");
            }
        }
        public bool AerialImageryDownloadVisible
        {
            get
            {
                return _model.AerialImageryDownloadVisible;
            }
        }
        public bool AerialSketchHelpVisible
        {
            get
            {
                return _model.AerialSketchHelpVisible;
            }
        }
        public bool AutoDownloadAerialImages
        {
            get
            {
                return _model.AutoDownloadAerialImages;
            }
            set
            {
                _model.AutoDownloadAerialImages = value;
                OnChange("AutoDownloadAerialImages");
            }
        }
        public bool UseGeoCodeDownloadAerialImages
        {
            get
            {
                return _model.UseGeoCodeDownloadAerialImages;
            }
            set
            {
                _model.UseGeoCodeDownloadAerialImages = value;
                OnChange("UseGeoCodeDownloadAerialImages");
            }
        }
        public bool ShowAerialSketchHelp
        {
            get
            {
                return _model.ShowAerialSketchHelp;
            }
            set
            {
                _model.ShowAerialSketchHelp = value;
                OnChange("ShowAerialSketchHelp");
            }
        }
        public bool RepairedByContractor
        {
            get
            {
                return _model.RepairedByContractor;
            }
            set
            {
                _model.RepairedByContractor = value;
                OnChange("RepairedByContractor");
            }
        }
        public bool RepairedByVisible
        {
            get
            {
                return _model.RepairedByVisible ;
            }
            
        }
        /// <summary>
        /// Visible only when the global-data lookup succeeds and the selected user set is
        /// `Assigned`. The two out values are ignored, because only the lookup's success matters.
        /// </summary>
        public bool NewFeaturesVisible
        {
            get
            {
                String tempString;
                XactDoc doc;
                // test for internal account
                if (!_model.Xm8State.CoreTables.GlobalData.Get(
                    GlobalDataType.EMAIL_ACCOUNT,
                    BuildNo.EXE_VERSION,
                    out tempString,
                    out doc))
                { return false; }
                // do not show for admins
                if (_model.SelectedUser != Core.MP.Model.SettingsUserSet.Assigned)
                { return false; }
                return true; 
            }
        }
            // header string and checkbox message string
        public string NewFeaturesHeader
        {
            get { return Ixrerio.Data.Res.RS.NEW_FEATURES; }
        }
        public string NewFeaturesText
        {
            get { return Ixrerio.Data.Res.RS.SHOW_NEW_FEATURES_DIALOG;}
        }
        public bool ShowNewFeaturesChecked
        {
            get { return _model.ShowNewFeaturesChecked;}
            set
            {
                _model.ShowNewFeaturesChecked = value;
                // Notifies through the expression form, so the raised name always matches this
                // property.
                OnChange(() => ShowNewFeaturesChecked);
            }
        }

        #region Buttons

         private void OnSmartButtonClicked(object parameter)
        {
            // Raises `OpenWindow` directly with the command parameter.
            OpenWindow(parameter);
        }

        private void OnShowCompanyHeader(object parameter)
        {
            RelayCommand<object> cmd = ShowCompanyHeaderCommand;

            // A state passed as the command parameter wins. Otherwise the model's state is used,
            // and the other handlers follow the same rule.
            Ixrerio.Interface.ITables.IXm8State xState = parameter as Ixrerio.Interface.ITables.IXm8State ?? _model.Xm8State;

            if (xState == null)
            {
                DoShowCompanyHeader(xState);
                return;
            }


            // The editable-profile set is fetched only once. The command is captured in a local so
            // that the async callback re-enables the same command object it disabled.
            if(_profilesAllowingEdit == null)
            {
                // We need this because when we disable the command, it doesn't get enabled again
                // when we are done. We need this to replicate the WPF approach closer
                cmd.IsEnabled = false;
                xState.GetProfilesWithAvailableAsync(AvailableEnum.Register06, delegate(List<string> profiles)
                    {
                        // The fetched profiles are cached before the dialog opens, so later clicks
                        // take the synchronous branch below.
                        _profilesAllowingEdit = new HashSet<string>(profiles);
                        DoShowCompanyHeader(xState);
                        cmd.IsEnabled = true;
                    });
            }
            else
            {
                DoShowCompanyHeader(xState);
            }
        }

        /// <summary>
        /// Null until the first company-header click finishes its fetch. It is assigned only in
        /// that callback and kept for the presenter's lifetime.
        /// </summary>
        private HashSet<string> _profilesAllowingEdit = null;

        private void DoShowCompanyHeader(Ixrerio.Interface.ITables.IXm8State state)
        {
            // The view model gets the editable-profile cache and a single-element list holding the
            // state's current profile code.
            List<string> currProfiles = new List<string> { state.ProfileCode };

            Ixrerio.MP.Global.ViewModel.CompanyHeaderSLViewModel vm = new
                Ixrerio.MP.Global.ViewModel.CompanyHeaderSLViewModel(
                state,
                _profilesAllowingEdit,
                currProfiles);

            // The handler is subscribed before the open event is raised, so a dialog that finishes
            // immediately is still handled.
            vm.ViewModelFinished += HandleCompanyHeaderFinished;

            SysAction.RunAction(OpenCompanyHeaderSL, vm);
        }

        private void HandleCompanyHeaderFinished(object sender, SmartListFinishedEventArgs<CompanyHeaderPagedSlRow> e)
        {
            // Choosing "none" stores the `GLOBAL_NONE` resource text itself. Otherwise the first
            // selected row's code is stored. If neither applies, the value is left unchanged.
            if (e.WasNoneSelected)
            {
                CompanyHeader = Ixrerio.Data.Res.RS.GLOBAL_NONE;
            }
            else if (e.SelectedRows != null)
            {
                CompanyHeader = e.SelectedRows.First().Code;
            }

            // The handler is detached from the view model that raised it, so a finished dialog no
            // longer keeps a reference to this presenter.
            Ixrerio.MP.Global.ViewModel.CompanyHeaderSLViewModel vm = sender as Ixrerio.MP.Global.ViewModel.CompanyHeaderSLViewModel;
            if (vm != null)
            {
                vm.ViewModelFinished -= HandleCompanyHeaderFinished;
            }
        }

         /// <summary>
         /// Set while a price-list picker is pending, including the async profile fetch before it
         /// opens. Clicks in that window are ignored, and the flag is cleared only in the
         /// dialog-closing handler.
         /// </summary>
         private bool showingPriceList = false;
        private void OnShowPriceList(object parameter)
        {
            if (!showingPriceList)
            {
                showingPriceList = true;

                Ixrerio.Interface.ITables.IXm8State xState = parameter as Ixrerio.Interface.ITables.IXm8State ?? _model.Xm8State;

                // The profile list is fetched asynchronously. The picker is built in the callback
                // with a none link and with the current displayed price list as its preselection.
                xState.GetPriceListProfilesAsync(true, delegate(IEnumerable<string> returnedProfiles)
                {
                    SelectPLViewModel vm = new SelectPLViewModel(
                        xState,
                        SelectPLFlags.SHOW_NONE_LINK,
                        new List<string> { PriceList },
                        new List<string>(returnedProfiles),
                        PLSelectionRestriction.None,
                        null,
                        false);

                    // Closing the dialog is the only place where the reopen guard is reset.
                    vm.DialogClosing += SelectPLViewModelOnDialogClosing;

                    SysAction.RunAction(OpenPriceListSL, vm);
                });
            }
        }

        private void SelectPLViewModelOnDialogClosing(Core.MP.ViewModel.DialogSmartListViewModelBase<Ixrerio.Data.SmartListRows.PriceListRow> dialogSmartListViewModelBase)
        {
            // Only an accepted dialog changes the value. Accepting with no row selected stores an
            // empty string, and that path also clears the tax jurisdiction through the `PriceList`
            // setter.
            if (dialogSmartListViewModelBase.DialogResult)
            {
                if (dialogSmartListViewModelBase.SelectedRows.Count > 0)
                {
                    PriceList = (dialogSmartListViewModelBase.SelectedRows[0] as Ixrerio.Data.SmartListRows.PriceListRow).Name;
                }
                else
                {
                    PriceList = string.Empty;
                }
            }
            // Cleared whether the dialog was accepted or cancelled, so the picker can be opened
            // again.
            showingPriceList = false;
        }

        private void OnShowTaxJurisdiction(object parameter)
        {
            Ixrerio.Interface.ITables.IXm8State state = parameter as Ixrerio.Interface.ITables.IXm8State ?? _model.Xm8State;

            // The dialog model receives the current displayed price list and jurisdiction, which
            // can be the `NONE` text.
            Ixrerio.MP.Proj.Model.TaxJurisdiction.TaxJurisdictionSLModel model = new Ixrerio.MP.Proj.Model.TaxJurisdiction.TaxJurisdictionSLModel(
                    null,
                    state,
                    PriceList,
                    TaxJurisdiction,
                    null, null, Core.MP.Model.SmartListModel.SLFlags.SL_NONE); // no estimate here: no sales-taxes doc or ZIP list

            model.WindowClosedEvent += delegate(JurisdictionList jurisdictions)
            {
                // A null list leaves the jurisdiction unchanged. A non-null list stores its
                // smart-field text.
                if (jurisdictions != null)
                {
                    TaxJurisdiction = jurisdictions.SmartFieldText;
                }
                // Runs whether or not a list came back, so the dialog model's memory is always
                // cleaned up on close.
                model.CleanUpMemory();
            };

            Ixrerio.MP.Proj.Presenter.TaxJurisdiction.TaxJurisdictionSLPresenter presenter = new Ixrerio.MP.Proj.Presenter.TaxJurisdiction.TaxJurisdictionSLPresenter(model);
            OpenTaxJurisdictionSL(presenter);
        }

        private void OnShowPriceListFilter()
        {
            // Reads the raw model value rather than the display text, so `NONE` is never passed as
            // a price-list name.
            string plName = _model.PriceList;
            if (string.IsNullOrEmpty(plName))
            {
                // With no price list chosen, the filter data is built from the most recently
                // modified price list among the state's price-list profiles.
                plName = _model.Xm8State.Xm8Tables.PriceList.GetMostRecentlyModifiedPL(_model.Xm8State.GetPriceListProfiles(true));
            }

            PriceListFilterSLModel smartListModel = new PriceListFilterSLModel(
                new Ixrerio.Busi.PL.PLFilterData(_model.Xm8State, plName),
                PriceListFilter,
                null,
                true,
                _model.Xm8State);

            PriceListFilterSLPresenter priceListFilterPresenter = new PriceListFilterSLPresenter(smartListModel);
            priceListFilterPresenter.WindowClosedEvent += delegate(Ixrerio.MP.Global.Model.PriceListFilterSLModel model)
            {
                // A rejected or null dialog leaves the filter unchanged. Choosing "none", or a
                // null selection, clears it to an empty string, which then displays as `NONE`.
                if (model != null && model.DialogAccepted)
                {
                    if (model.NoneSelected || model.Selections == null)
                    {
                        PriceListFilter = string.Empty;
                    }
                    else
                    {
                        // Selected filter names are joined with commas and the trailing comma is
                        // removed. For example, rows A and B give "A,B", and an empty selection
                        // gives "".
                        StringBuilder sb = new StringBuilder();
                        foreach (PriceListFilterHeaderRow item in model.Selections)
                        {
                            sb.Append(item.Name).Append(",");
                        }

                        if (sb.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                        }

                        PriceListFilter = sb.ToString();
                    }
                }
            };

            OpenPriceListFilterSL(priceListFilterPresenter);
        }

        private void OnShowClaimRep(object parameter)
        {
            Ixrerio.Interface.ITables.IXm8State state = parameter as Ixrerio.Interface.ITables.IXm8State ?? _model.Xm8State;

            ContactTypeEnum contactType;
            Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel model;

            // Availability is checked on the model's state even when a different state was passed
            // in. The contact type and smart list are chosen together so that they match.
            if (_model.Xm8State.IsAvailable(AvailableEnum.Register08))
            {
                contactType = ContactTypeEnum.Estimator;
                model =  new Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel(Core.MP.Model.SmartListModel.SmartListIDEnum.XM8EstimatorSmartListID)
                    {CheckForContactNotFound = true};
            }
            else
            {
                contactType = ContactTypeEnum.ClaimRep;
                model = new Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel(Core.MP.Model.SmartListModel.SmartListIDEnum.XM8ClaimRepSmartListID)
                    { CheckForContactNotFound = true };
            }

            model.Initialize(
                contactType, 
                state, 
                state.Translator, 
                new string[] { ClaimRep }, 
                Core.MP.Model.SmartListModel.SLFlags.SL_NONE); // DIALOG_REQUIRED: SLFlags has no such flag and nothing reads it

            Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter presenter = new Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter(model);

            // An accepted close stores the selected value. The contact dialog is asked to close
            // whether or not the selection was accepted.
            presenter.EventCloseForm += delegate(bool accept)
                {
                    if (accept)
                    {
                        ClaimRep = presenter.SelectedType;
                    }
                    SysAction.RunAction(CloseContactSL);
                };

            OpenContactSL(presenter);
        }

        private void OnShowReference(object parameter)
        {
            Ixrerio.Interface.ITables.IXm8State state = parameter as Ixrerio.Interface.ITables.IXm8State ?? _model.Xm8State;
            // The company table object comes from the state's tables and is shared. `Type` is set
            // on each use so that a value left by the contractor picker does not carry over.
            Ixrerio.Interface.ITables.ICompany company = state.Xm8Tables.Company;

            company.Type = "Reference";

            // The source smart list is used when that availability is present, and the company
            // smart list otherwise.
            Core.MP.Model.SmartListModel.SmartListIDEnum smartListId =
                (state.IsAvailable(AvailableEnum.Register04)
                    ? Core.MP.Model.SmartListModel.SmartListIDEnum.XM8SourceSmartListID
                    : Core.MP.Model.SmartListModel.SmartListIDEnum.XM8CompanySmartListID);

            Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel model =
                new Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel(smartListId) {CheckForContactNotFound = true};

            model.Initialize(
                company, 
                state, 
                state.Translator, 
                new[] { Reference }, 
                Core.MP.Model.SmartListModel.SLFlags.SL_NONE); // DIALOG_REQUIRED: SLFlags has no such flag and nothing reads it

            Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter presenter = new Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter(model);

            // Same close handling as the claim-rep picker: store only on accept, and always ask
            // the contact dialog to close.
            presenter.EventCloseForm += delegate(bool accept)
                {
                    if (accept)
                    {
                        Reference = presenter.SelectedType;
                    }
                    SysAction.RunAction(CloseContactSL);
                };

            OpenContactSL(presenter);
        }

        private void OnShowContractor(object parameter)
        {
            Ixrerio.Interface.ITables.IXm8State state = parameter as Ixrerio.Interface.ITables.IXm8State ?? _model.Xm8State;

            Ixrerio.Interface.ITables.ICompany company = state.Xm8Tables.Company;

            // The shared company object is retyped to contractors before the smart list model
            // reads it.
            company.Type = "Contractor";

            Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel model =
                new Ixrerio.MP.Contact.Model.AdministrativeSmartlistModel(Core.MP.Model.SmartListModel.SmartListIDEnum.XM8ContractorSmartListID) 
                    { CheckForContactNotFound = true };

            model.Initialize(
                company, 
                state, 
                state.Translator, 
                new[] { Contractor }, 
                Core.MP.Model.SmartListModel.SLFlags.SL_NONE); // DIALOG_REQUIRED: SLFlags has no such flag and nothing reads it

            Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter presenter = new Ixrerio.MP.Contact.Presenter.ContactSmartListPresenter(model);

            // Same close handling as the other contact pickers: store only on accept, and always
            // ask the contact dialog to close.
            presenter.EventCloseForm += delegate(bool accept)
                {
                    if (accept)
                    {
                        Contractor = presenter.SelectedType;
                    }
                    SysAction.RunAction(CloseContactSL);
                };

            OpenContactSL(presenter);
        }

        private void CategorySpeficicAddonsCommandHandler(string parameter)
        {
            Ixrerio.MP.Global.Enums.AddonTypeEnum addonType = Ixrerio.MP.Global.Enums.AddonTypeEnum.MARGIN; //init to margin just to get rid of the compile error
            // Only the exact lowercase strings "markup" and "margin" are accepted. Any other
            // parameter, including null, makes the command do nothing.
            bool isValid = false;
            if ("markup" == parameter)
            { addonType = Ixrerio.MP.Global.Enums.AddonTypeEnum.MARKUP; isValid = true; }
            else if ("margin" == parameter)
            { addonType = Ixrerio.MP.Global.Enums.AddonTypeEnum.MARGIN; isValid = true; }

            if (isValid)
            {
                // The price-list document is loaded through the model's callback. The handler is
                // snapshotted into a local, and the dialog is shown only when both the document
                // and a subscriber exist.
                _model.GetPLDoc(delegate(PLDoc doc)
                {
                    ShowCatAddonDelegate method = ShowCatAddonDialog;

                    if (doc != null && method != null)
                    {
                        method(doc, addonType, _model.Xm8State);
                    }
                });
            }
        } 

        #endregion

        //----------------------------------------------------------------------

        public void CleanUpPresenter()
        {
            // The handler is copied, invoked, then cleared, so subscribers run at most once. A
            // second call finds no handler and does nothing.
            PresenterClosed handler = PresenterClosedEvent;
            if (handler != null)
            {
                handler();
                PresenterClosedEvent = null;
            }
        }

        #region Commands
        /// <summary>
        /// Intentionally empty: the smart button's enabled state is never changed from its initial
        /// value.
        /// </summary>
        private void UpdateSmartButtonCommand()
        {
        }

        private void UpdateShowTaxJurisdictionCommand()
        {
            // Each Update helper copies a derived flag into its command's `IsEnabled`. They must
            // be called again whenever an input to that flag changes.
            ShowTaxJurisdictionCommand.IsEnabled = TaxJurisdictionEnabled;
        }

        private void UpdateShowPriceListCommand()
        {
            // Depends on both `HasDefaultPriceList` and `EnableInputControls`, and is refreshed
            // from both setters.
            ShowPriceListCommand.IsEnabled = EnablePriceListSelection;
        }

        private void UpdateShowCompanyHeaderCommand()
        {
            ShowCompanyHeaderCommand.IsEnabled = EnableInputControls;
        }

        private void UpdateShowPriceListFilterCommand()
        {
            ShowPriceListFilterCommand.IsEnabled = EnableInputControls;
        }

        private void UpdateShowClaimRepCommand()
        {
            ShowClaimRepCommand.IsEnabled = EnableInputControls; 
        }

        private void UpdateShowReferenceCommand()
        {
            ShowReferenceCommand.IsEnabled = EnableInputControls;
        }

        private void UpdateShowContractorCommand()
        {
            ShowContractorCommand.IsEnabled = EnableInputControls;
        }
  
        private void UpdateMarginCategorySpecificAddonsCommand()
        {
            // The flag includes the model's margin flag, so this is refreshed whenever the
            // margin/markup choice changes as well as when input controls change.
            MarginCategorySpecificAddonsCommand.IsEnabled = MarginCatSpecificEnabled;
        }

        private void UpdateMarkupCategorySpecificAddonsCommand()
        {
            // Mirrors the margin helper for the markup add-on button.
            MarkupCategorySpecificAddonsCommand.IsEnabled = MarkupCatSpecificEnabled;
        }
        #endregion
    }
}
