/*
 * Acts as the view model behind the loss-information panel of an estimate. RefreshData copies the
 * estimate's coverage and loss data into bindable properties and sets visibility, read-only and
 * required-field flags from the state's availability switches. The Save methods write edits back,
 * usually with an audit-trail entry. Notifications go to the host through the
 * LossInfoPropertyChanged callback, keyed by property name. The constructor keeps _initializing
 * set until a chain of profile-data lookups completes, and a policy-type change can be vetoed by
 * Reverting. Required-field checks are delegated to CheckRequiredInputAsync, whose answer arrives
 * in UpdateFields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using System.Collections.ObjectModel;
using Core.Interface.ITables;


namespace Ixrerio.MP.EWD.Model
{
	#region LossInfoControlModel

	/// <summary>
	/// Holds the panel's state in private fields, reads availability through IsAvailable, and
	/// treats the EstData passed to the constructor as the single source and target of every saved
	/// value.
	/// </summary>
	public class LossInfoControlModel: IInspectionModel
	{
		/// <summary>
		/// Receives events whose arguments carry the new value of the estimate's
		/// ApplyDeductibleAcrossAllCoveragesUI flag.
		/// </summary>
		public delegate void DeductibleTypeChangedEventHandler(object sender, DeductibleTypeChangedEventArgs e);

		/// <summary>
		/// Bit tested in _tolFlags with SysMath.IsFlagOn; when it is set, the type of loss, claim
		/// number and policy number become read-only unless the matching availability switch
		/// permits editing.
		/// </summary>
		private const uint FLG_UPD = 2;

		/// <summary>
		/// Estimate whose CoverageLossInfo and Adm sections are read by RefreshData and written by
		/// the Save methods.
		/// </summary>
		private EstData _estData;
		private IXm8State _xm8State;

		/// <summary>
		/// Model-side forms collection, created only when SupportsMultipleForms is available or
		/// SaveForms runs; SetFormsText reads its count.
		/// </summary>
		private FormsDoc _forms;

		/* Data */
		private uint _tolFlags;
		/// <summary>
		/// True from the start of the constructor until UpdateCausesOnComplete first runs; while it
		/// is set, Reverting lets any policy-type change through without checking coverages.
		/// </summary>
		private bool _initializing = false;
	    /// <summary>
	    /// Set only around the revert step inside Reverting; while it is true, a nested Reverting
	    /// call answers true at once.
	    /// </summary>
	    private bool _revertingProjectType = false;
	    /// <summary>
	    /// Stops CheckReqInput from starting a second validation while one is pending; it is
	    /// cleared only when UpdateFields runs.
	    /// </summary>
	    private bool _checkingReqInput = false;
		/// <summary>
		/// Fixed at construction; when false, every *ReqVisible getter returns false and
		/// CheckReqInput does nothing.
		/// </summary>
		private bool _showErrors = false;
		
	    /* Visibility and Read Only Properties */
	    private bool _claimNoReadOnly = false;
	    private bool _policyNoEnabled = true;
	    private bool _policyNoReadOnly = false;
	    private bool _adjFileNumEnabled = true;
	    private bool _catCodeReadOnly = false;
	    private bool _afoEnabled = false;
        private bool _policyTypeEnabled = false;
	    private bool _isAllCoverages = false;
	    private bool _isSpecificCoverage = false;
	    private bool _isCoInsurance = false;
	    private bool _coverageEnabled = true;
        private bool _causeOfLossReadOnly = false;

        private bool _roofDamageVisible = false;
        private bool _waterCategoryVisible = false;
        private bool _waterClassVisible = false;
        private bool _afoVisible = false;
        private bool _adjFileNumVisible = true;
        private bool _coInsuranceVisible = true;
        private bool _noAffectedVisible = false;
        private bool _formNumbersVisible = true;

        private bool _claimNoReqVisible = false;
        private bool _policyNoReqVisible = false;
        private bool _tolReqVisible = false;
        private bool _colReqVisible = false;
        private bool _catCodeReqVisible = false;
        private bool _formReqVisible = false;
        private bool _noAffectedReqVisible = false;
        private bool _roofDamageReqVisible = false;
        private bool _waterCategoryReqVisible = false;
        private bool _policyDatesReqVisible = false;
        private bool _adjFileNoReqVisible = false;
        private bool _waterClassReqVisible = false;

        /// <summary>
        /// The getters of these dates return null for both a null and an IsEmpty value, so callers
        /// see a single "no date" state.
        /// </summary>
        private XWDateTime _dateFrom = null;
        private XWDateTime _dateTo = null;
        private XWDateTime _dateInitial = null;
        private string _formNum = "";

	    private ObservableCollection<string> _roofDamage = null;
	    private ObservableCollection<string> _waterCategory = null;
	    private ObservableCollection<string> _waterClass = null;
	    /// <summary>
	    /// Selected positions in the matching item lists; -1 means no selection, and each Save
	    /// method returns early on it.
	    /// </summary>
	    private int _roofDamageIndex = -1;
        private int _waterCategoryIndex = -1; 
        private int _waterClassIndex = -1; 

	    private string _tolCode = "";
	    private string _tolDesc = "";
	    private bool _tolReadOnly = false;
		private string _causeOfLoss = "";
		private string _causeOfLossOtherDesc = "";

		// Req Text
		private string _claimNoReqErrorText = "";
		private string _policyNoReqErrorText = "";
		private string _tolReqErrorText = "";
		private string _colReqErrorText = "";
		private string _catCodeReqErrorText = "";
		private string _formReqErrorText = "";
		private string _noAffectedReqErrorText = "";
		private string _roofDamageReqErrorText = "";
		private string _adjFileNoReqErrorText = "";
		private string _policyDatesReqErrorText = "";
		private string _waterCategoryReqErrorText = "";
		private string _waterClassReqErrorText = "";

		// Validator
		public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }
		/// <summary>
		/// ShowWarningModel and AskYesNoQuestion are used by Reverting and WarnSubcoverages to talk
		/// to the user through the host.
		/// </summary>
		public Action<string> ShowWarningModel;
		public Action<string, Action<bool>> AskYesNoQuestion;
		/// <summary>
		/// Gets the property name for each change; OnChange is the only place that invokes it.
		/// </summary>
		public Action<string> LossInfoPropertyChanged;
        /// <summary>
        /// Raised once, from UpdateCausesOnComplete, when the first profile-data lookup chain ends.
        /// </summary>
        public Action ModelsFinishedLoading;

		public IXm8State Xm8State { get { return _xm8State; } }
		[NotNull]
		public EstData ED { get { return _estData; } }

		[NotNull]
		public ObservableCollection<DeductibleChoice> DeductibleChoices { get; set; }
		public int DeductibleChoicesSelectedIndex { get; set; }
		[NotNull]
		public EstimateTypeOfLossModel TolModel { get; set; }
		[NotNull]
		public EstimateCauseOfLossModel ColModel { get; set; }

		public FormsDoc Forms { get { return _forms; } }

		/// <summary>
		/// Raised by OnDeductibleTypeChanged after the coverages' shared-deductible references have
		/// been updated.
		/// </summary>
		public event DeductibleTypeChangedEventHandler DeductibleTypeChanged;
		/// <summary>
		/// Called by SaveApplyDeductible after the flag changes. In all-coverages mode it shows the
		/// first coverage's deductible and points the shared reference at that coverage; otherwise
		/// it removes every shared reference, so each coverage keeps its own deductible.
		/// </summary>
		private void OnDeductibleTypeChanged()
		{
			if (_estData.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI) //All coverages
			{
				CoverageDoc firstCov;
				if (_estData.Adm.CoverageLossInfo.Coverages.GetFirst(false, out firstCov))
				{
					DeductibleValue = firstCov.Deductible;
					// DeductibleValue is an auto-property with no notification of its own, so the
					// change is reported explicitly.
					OnChange("DeductibleValue");
				}
				_estData.Adm.CoverageLossInfo.Coverages.SetSharedDeductibleRefIDToFirstCoverage();
			}
			else
			{
				_estData.Adm.CoverageLossInfo.Coverages.RemoveAllSharedDeductibleReferences();
			}

			if (DeductibleTypeChanged != null) DeductibleTypeChanged(this, new DeductibleTypeChangedEventArgs(_estData.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI));
		}

		// Visibility and Read Only
		public bool ClaimNoReadOnly
		{
			get { return _claimNoReadOnly; }
			set { _claimNoReadOnly = value; OnChange("ClaimNoReadOnly"); }
		}
		public bool PolicyNoEnabled
		{
			get { return _policyNoEnabled; }
			set { _policyNoEnabled = value; OnChange("PolicyNoEnabled"); }
		}
		public bool PolicyNoReadOnly
		{
			get { return _policyNoReadOnly; }
			set { _policyNoReadOnly = value; OnChange("PolicyNoReadOnly"); }
		}
		/// <summary>
		/// A DateFrom setter that runs while DateTo is unset fills DateTo one year later. A start
		/// on 28 February, or on 29 February in a leap year, maps to the last day of February in
		/// the next year: 2019-02-28 gives 2020-02-29, and 2020-02-29 gives 2021-02-28.
		/// </summary>
		public XWDateTime DateFrom
		{
		    get
		    {
		        return ((_dateFrom == null) || _dateFrom.IsEmpty) ? null : _dateFrom;
		    }
			set
			{
				_dateFrom = value;
				OnChange("DateFrom");

				// A null start stores and notifies but leaves DateTo alone.
				if (_dateFrom == null)
				{
					return;
				}

				if ((_dateTo == null) || _dateTo.IsEmpty)
				{
					bool bFeb = false;
				    if (_dateFrom.Month == 2)
				    {
				        int iFebDay = _dateFrom.Day;
				        bFeb = (DateTime.IsLeapYear(_dateFrom.Year) && iFebDay == 29) || iFebDay == 28;
				    }

					int iYear;
					int iDay;

					iYear = _dateFrom.Year+1;
					iDay = _dateFrom.Day;

					if (bFeb)
					{
						iDay = (DateTime.IsLeapYear(iYear))?29:28;
					}

					// Assigned through the property rather than the field so that a DateTo
					// notification is also raised.
					DateTo = new XWDateTime(iYear, _dateFrom.Month, iDay);
				}
			}
		}
		public XWDateTime DateTo
		{
		    get
		    {
		        return ((_dateTo == null) || _dateTo.IsEmpty) ? null : _dateTo;
		    }
		    set
		    {
		        _dateTo = value;
		        OnChange("DateTo");
		    }
		}
		[NotNull]
		public XWDateTime DateInitial
		{
		    get
		    {
		        return ((_dateInitial == null) || _dateInitial.IsEmpty) ? null : _dateInitial;
		    }
		    set
		    {
		        _dateInitial = value;
		        OnChange("DateInitial");
		    }
		}
		public bool AdjFileNumEnabled
		{
			get { return _adjFileNumEnabled; }
			set { _adjFileNumEnabled = value; OnChange("AdjFileNumEnabled"); }
		}
		public bool CatCodeReadOnly
		{
			get { return _catCodeReadOnly; }
			set { _catCodeReadOnly = value; OnChange("CatCodeReadOnly"); }
		}
		public bool AFOEnabled
		{
			get { return _afoEnabled; }
			set { _afoEnabled = value; OnChange("AFOEnabled"); }
		}

        /// <summary>
        /// Replaced as a whole by FillPolicyTypeComboBox; PolicyTypes has no setter and raises no
        /// notification of its own.
        /// </summary>
        private ObservableCollection<PolicyTypeItem> _policyTypes;
        public ObservableCollection<PolicyTypeItem> PolicyTypes { get { return _policyTypes; } }

        /// <summary>
        /// Reads straight from the estimate, so the control always shows the stored type. The
        /// setter acts only on a real change, then passes it through SavePolicyType, where
        /// Reverting may drop it. The notification is raised in either case, which makes bindings
        /// re-read the stored type.
        /// </summary>
        public CovLossInfoDoc.PolicyTypeEnum SelectedPolicyType
        {
            get
            {
                return _estData.Adm.CoverageLossInfo.PolicyType;
            }
            set
            {
                if (value != _estData.Adm.CoverageLossInfo.PolicyType)
                {
                    SavePolicyType(value);
                    OnChange("SelectedPolicyType");
                }
            }
        }

        public bool PolicyTypeEnabled
        {
            get { return _policyTypeEnabled; }
            set { _policyTypeEnabled = value; OnChange("PolicyTypeEnabled"); }
        }
	    /// <summary>
	    /// IsAllCoverages and IsSpecificCoverage are independent flags; RefreshData sets one of
	    /// them true and SaveApplyDeductible reads only IsAllCoverages.
	    /// </summary>
	    public bool IsAllCoverages
	    {
	        get { return _isAllCoverages; }
	        set
	        {
	            _isAllCoverages = value;
	            OnChange("IsAllCoverages");
	        }
	    }
        public bool IsSpecificCoverage
        {
            get { return _isSpecificCoverage; }
            set
            {
                _isSpecificCoverage = value;
                OnChange("IsSpecificCoverage");
            }
        }
	    public bool IsCoInsurance
	    {
	        get { return _isCoInsurance; }
	        set
	        {
	            _isCoInsurance = value;
	            OnChange("IsCoInsurance");
	        }
	    }
	    public bool CoverageEnabled
	    {
	        get { return _coverageEnabled; }
	        set
	        {
	            _coverageEnabled = value;
	            OnChange("CoverageEnabled");
	        }
	    }

        /// <summary>
        /// Set true by UpdateCausesOnComplete, just after ModelsFinishedLoading is raised.
        /// </summary>
        public bool ChildModelsCreated = false;

		/// <summary>
		/// Each assignment reruns the required-input check before notifying, so SetFormsText also
		/// triggers validation.
		/// </summary>
		[NotNull] public string FormNoText
		{
			get
			{
				return _formNum;
			}
			set
			{
				_formNum = value;
				CheckReqInput();
				OnChange("FormNoText");
			}
		}
	    /// <summary>
	    /// Lists of display strings whose order matches the index mapping in the Update*Value and
	    /// Save* methods.
	    /// </summary>
	    [NotNull] public ObservableCollection<string> RoofDamage
	    {
	        get
	        {
	            return _roofDamage;
	        }
            set
            {
                _roofDamage = value;
                OnChange("RoofDamage");
            }
	    }
        public int RoofDamageIndex
		{
            get
            {
                return _roofDamageIndex;
            }
            set
            {
                _roofDamageIndex = value;
                OnChange("RoofDamageIndex");
            }
	    }
        /// <summary>
        /// Unlike RoofDamage, assigning this list raises no change notification; the same holds for
        /// WaterClass.
        /// </summary>
        [NotNull]
        public ObservableCollection<string> WaterCategory
        {
            get
            {
                return _waterCategory;
            }
            set
            {
                _waterCategory = value;
            }
        }
        public int WaterCategoryIndex
        {
            get
            {
                return _waterCategoryIndex;
            }
            set
            {
                _waterCategoryIndex = value;
                OnChange("WaterCategoryIndex");
            }
        }
        [NotNull]
        public ObservableCollection<string> WaterClass
        {
            get
            {
                return _waterClass;
            }
            set
            {
                _waterClass = value;
            }
        }
        public int WaterClassIndex
        {
            get
            {
                return _waterClassIndex;
            }
            set
            {
                _waterClassIndex = value;
                OnChange("WaterClassIndex");
            }
        }
		/// <summary>
		/// TOLCode and TOLDesc are the values SaveTypeOfLoss compares against the stored type of
		/// loss and copies into a new TOLDoc.
		/// </summary>
		[NotNull] public string TOLCode
		{
			get { return _tolCode; }
            set
            {
                _tolCode = value;
                OnChange("TOLCode");
            }
		}
		[NotNull] public string TOLDesc
		{
			get
			{
				return _tolDesc;
			}
			set
			{
				_tolDesc = value;
				OnChange("TOLDesc");
			}
		}
		public bool TOLReadOnly
		{
			get { return _tolReadOnly; }
			set { _tolReadOnly = value; OnChange("TOLReadOnly"); }
		}

		/// <summary>
		/// Cause-of-loss text and its "other" description, written back unchanged by
		/// SaveCauseOfLossAfterChange.
		/// </summary>
		[NotNull] public string COL
		{
			get { return _causeOfLoss; }
			set { _causeOfLoss = value; OnChange("COL"); }
		}
		[NotNull] public string COLOtherDesc
		{
			get { return _causeOfLossOtherDesc; }
			set { _causeOfLossOtherDesc = value; OnChange("COLOtherDesc"); }
		}
		public bool COLReadOnly
		{
			get { return _causeOfLossReadOnly; }
			set { _causeOfLossReadOnly = value; OnChange("COLReadOnly"); }
		}

		public bool AdjFileNumVisible
		{
			get { return _adjFileNumVisible; }
			set { _adjFileNumVisible = value; OnChange("AdjFileNumVisible"); }
		}
        public bool CoInsuranceVisible
		{
            get { return _coInsuranceVisible; }
            set { _coInsuranceVisible = value; OnChange("CoInsuranceVisible"); }
		}

        public bool FormNumbersVisible
        {
            get { return _formNumbersVisible; }
            set { _formNumbersVisible = value; OnChange("FormNumbersVisible"); }
        }
        public bool RoofDamageVisible
        {
            get { return _roofDamageVisible; }
            set { _roofDamageVisible = value; OnChange("RoofDamageVisible"); }
        }
	    public bool WaterCategoryVisible
	    {
	        get { return _waterCategoryVisible; }
            set { _waterCategoryVisible = value; OnChange("WaterCategoryVisible"); }
	    }
        public bool WaterClassVisible
        {
            get { return _waterClassVisible; }
            set { _waterClassVisible = value; OnChange("WaterClassVisible"); }
        }
		public bool AFOVisible
		{
			get { return _afoVisible; }
			set { _afoVisible = value; OnChange("AFOVisible"); }
		}
	    public bool NoAffectedVisible
		{
	        get { return _noAffectedVisible;  }
	        set { _noAffectedVisible = value; OnChange("NoAffectedVisible"); }
	    }

        #region Required Fields
        /// <summary>
        /// Each required-field getter ANDs its stored flag with _showErrors, so setting a flag has
        /// no visible effect when errors are not shown.
        /// </summary>
        public bool ClaimNoReqVisible 
        {
            get { return _showErrors && _claimNoReqVisible; }
            set
            {
                _claimNoReqVisible = value;
                OnChange("ClaimNoReqVisible");
            }
        }
        public bool PolicyNoReqVisible 
        {
            get { return _showErrors && _policyNoReqVisible; }
            set
            {
                _policyNoReqVisible = value;
                OnChange("PolicyNoReqVisible");
            }
        }
        public bool TOLReqVisible
        {
            get { return _showErrors && _tolReqVisible; }
            set { _tolReqVisible = value; OnChange("TOLReqVisible"); }
        }
        public bool COLReqVisible
        {
            get { return _showErrors && _colReqVisible; }
            set { _colReqVisible = value; OnChange("COLReqVisible"); }
        }
        public bool CatCodeReqVisible 
        {
            get { return _showErrors && _catCodeReqVisible; }
            set
            {
                _catCodeReqVisible = value;
                OnChange("CatCodeReqVisible");
            }
        }
        public bool FormReqVisible 
		{
            get { return _showErrors && _formReqVisible; }
            set { _formReqVisible = value; OnChange("FormReqVisible"); }
        }
        public bool NoAffectedReqVisible 
		{
            get { return _showErrors && _noAffectedReqVisible; }
            set { _noAffectedReqVisible = value; OnChange("NoAffectedReqVisible"); }
        }
        public bool RoofDamageReqVisible 
		{
            get { return _showErrors && _roofDamageReqVisible; }
            set { _roofDamageReqVisible = value; OnChange("RoofDamageReqVisible"); }
        }
        public bool WaterCategoryReqVisible 
		{
            get { return _showErrors && _waterCategoryReqVisible; }
            set { _waterCategoryReqVisible = value; OnChange("WaterCategoryReqVisible"); }
        }
        public bool WaterClassReqVisible
        {
            get { return _showErrors && _waterClassReqVisible; }
            set { _waterClassReqVisible = value; OnChange("WaterClassReqVisible"); }
        }
        public bool PolicyDatesReqVisible 
		{
            get { return _showErrors && _policyDatesReqVisible; }
            set { _policyDatesReqVisible = value; OnChange("PolicyDatesReqVisible"); }
        }
        public bool AdjFileNoReqVisible 
		{
            get { return _showErrors && _adjFileNoReqVisible; }
            set { _adjFileNoReqVisible = value; OnChange("AdjFileNoReqVisible"); }
        }
        #endregion

        #region Required Field Text
        /// <summary>
        /// Set by CheckReqInput (cleared) and by UpdateFields (the description for a violation).
        /// </summary>
        [NotNull]
        public string ClaimNoReqErrorText 
        {
            get { return _claimNoReqErrorText; }
            set
            {
                _claimNoReqErrorText = value;
                OnChange("ClaimNoReqErrorText");
            }
        }
        [NotNull]
        public string PolicyNoReqErrorText
        {
            get { return _policyNoReqErrorText; }
            set
            {
                _policyNoReqErrorText = value;
                OnChange("PolicyNoReqErrorText");
            }
        }
        [NotNull]
        public string TOLReqErrorText
        {
            get { return _tolReqErrorText; }
            set { _tolReqErrorText = value; OnChange("TOLReqErrorText"); }
        }
        [NotNull]
        public string COLReqErrorText
        {
            get { return _colReqErrorText; }
            set { _colReqErrorText = value; OnChange("COLReqErrorText"); }
        }
        [NotNull]
        public string CatCodeReqErrorText 
        {
            get { return _catCodeReqErrorText; }
            set
            {
                _catCodeReqErrorText = value;
                OnChange("CatCodeReqErrorText");
            }
        }
        [NotNull] 
		public string FormReqErrorText 
		{
            get { return _formReqErrorText; }
            set { _formReqErrorText = value; OnChange("FormReqErrorText"); }
        }
        [NotNull] 
		public string NoAffectedReqErrorText 
		{
            get { return _noAffectedReqErrorText; }
            set { _noAffectedReqErrorText = value; OnChange("NoAffectedReqErrorText"); }
        }
        [NotNull]
        public string PolicyDatesReqErrorText 
        {
            get { return _policyDatesReqErrorText; }
            set
            {
                _policyDatesReqErrorText = value;
                OnChange("PolicyDatesReqErrorText");
            }
        }
        public string WaterCategoryReqErrorText 
		{
            get { return _waterCategoryReqErrorText; }
            set { _waterCategoryReqErrorText = value; OnChange("WaterCategoryReqErrorText"); }
        }
        public string WaterClassReqErrorText
        {
            get { return _waterClassReqErrorText; }
            set { _waterClassReqErrorText = value; OnChange("WaterClassReqErrorText"); }
        }
        [NotNull] 
		public string RoofDamageReqErrorText 
		{
            get { return _roofDamageReqErrorText; }
            set { _roofDamageReqErrorText = value; OnChange("RoofDamageReqErrorText"); }
        }
        [NotNull]
        public string AdjFileNoReqErrorText 
        {
            get { return _adjFileNoReqErrorText; }
            set
            {
                _adjFileNoReqErrorText = value;
                OnChange("AdjFileNoReqErrorText");
            }
        }
        #endregion

        #region Hook UpdateActionData Properties
        /// <summary>
        /// These are plain auto-properties with no notification. RefreshData fills them from the
        /// estimate, and the matching Save methods read them back.
        /// </summary>
        [NotNull] public string CatCode { get; set; }
        [NotNull] public string PolicyNumber { get; set; }
        [NotNull] public string ClaimNumber { get; set; }
        [NotNull] public string AdjustingFieldOffice { get; set; }
        [NotNull] public string NumberAffected { get; set; }
        [NotNull] public string AdjusterFileNumber { get; set; }
        public double DeductibleValue { get; set; }
        #endregion

        /// <summary>
        /// Child models are created before the asynchronous lookup starts. The lookup continues in
        /// InitChildModelsOnComplete and ends in UpdateCausesOnComplete.
        /// </summary>
        private void InitializeChildModels()
        {
            TolModel = new EstimateTypeOfLossModel(_estData);
            ColModel = new EstimateCauseOfLossModel(_estData);
			
	        _xm8State.Xm8Tables.ProfileData.GetSelectionItemsAsync(ProfileDataTypes.TypeOfLoss, InitChildModelsOnComplete);
        }

	    /// <summary>
	    /// Ignores the returned items and requests the profile entry for the estimate's current
	    /// type-of-loss code; that answer goes to UpdateCausesOnComplete.
	    /// </summary>
	    private void InitChildModelsOnComplete([NotNull] ObservableCollection<ProfileDataSelectionItem> lossItems)
	    {
		    _xm8State.Xm8Tables.ProfileData.GetByCodeAsync(ProfileDataTypes.TypeOfLoss, _estData.Adm.CoverageLossInfo.TOLCode, UpdateCausesOnComplete);
	    }

	    /// <summary>
	    /// The order here matters. _initializing is set first, and _showErrors is set before
	    /// RefreshData, whose final CheckReqInput depends on it. A validator delegate can only be
	    /// assigned after construction, so that first check just clears the required-field flags
	    /// and returns.
	    /// </summary>
	    public LossInfoControlModel([NotNull] IXm8State state, [NotNull] EstData estData, uint tolFlags, bool showErrors)
		{
			_initializing = true;

			_estData = estData;
			_xm8State = state;
			_tolFlags = tolFlags;
			_showErrors = showErrors;

			InitializeChildModels();

			if (IsAvailable(AvailableEnum.IsAssignment))
			{
				CatCode = RS.CLAIM_GROUP_CODE;
			}

			TagEm();
			RefreshData();
		}

	    /// <summary>
	    /// Re-reads the estimate and restarts the profile lookup. Once initialization has finished,
	    /// the completion no longer raises ModelsFinishedLoading.
	    /// </summary>
	    public void Refresh()
	    {
		    RefreshData();
			_xm8State.Xm8Tables.ProfileData.GetSelectionItemsAsync(ProfileDataTypes.TypeOfLoss, InitChildModelsOnComplete);
	    }

        /// <summary>
        /// Applies the same read-only rules as RefreshData, plus a caller-supplied override. It
        /// only ever sets flags to true, so calling it again with false does not make a field
        /// editable.
        /// </summary>
        public void SetReadOnly(bool readOnly)
		{
			if (readOnly || IsTOLReadOnly )
			{
				if (_estData.Info.IsAsgn && !IsAvailable(AvailableEnum.IsAvailableToUpdateClaimGroup))
				{
					CatCodeReadOnly = true;
				}

				TOLReadOnly = true;
			}

			if (!readOnly && SysMath.IsFlagOn(_tolFlags, FLG_UPD) &&
                !IsAvailable(AvailableEnum.IsAvailableToUpdateClaimNumber))
			{
				ClaimNoReadOnly = true;
			}

			if (!readOnly && SysMath.IsFlagOn(_tolFlags, FLG_UPD) &&
                !IsAvailable(AvailableEnum.IsAvailableToUpdatePolicyNumber))
			{
				// A policy number made only of dashes and spaces, such as "- -", trims to "" and
				// stays editable.
				String tmp = PolicyNumber.Replace('-', ' ').Trim();
				if (IsAvailable(AvailableEnum.IsXMExSinglePolNum) && IsAvailable(AvailableEnum.IsXMExPolNumRef) &&
					tmp.Length > 0)
				{
					PolicyNoReadOnly  = true;
				}
			}
		}

		/// <summary>
		/// True when the update bit is set and neither TypeOfLossModification nor SupportsCAT is
		/// available.
		/// </summary>
		internal bool IsTOLReadOnly
        {
            get { return SysMath.IsFlagOn(_tolFlags, FLG_UPD) &&
                !IsAvailable(AvailableEnum.TypeOfLossModification) &&
                !IsAvailable(AvailableEnum.SupportsCAT); }   
		}

        /// <summary>
        /// Returns true without touching the estimate; the individual Save methods do the writing.
        /// </summary>
        internal bool SaveData()
		{
					
			return true;
		}

		/// <summary>
		/// The lookup's result, description and bytes are not used. Only the first completion,
		/// reached during initialization, raises ModelsFinishedLoading and clears _initializing.
		/// Later completions, such as those started by SaveTypeOfLoss, do nothing here.
		/// </summary>
		private void UpdateCausesOnComplete(bool result, [CanBeNull] string description, [CanBeNull] byte[] bytes)
		{
			if (_initializing)
			{
                if (ModelsFinishedLoading != null) ModelsFinishedLoading();

				ChildModelsCreated = true;
				_initializing = false;
			}
		}

        /// <summary>
        /// Copies the estimate into the model and sets the visibility and read-only flags. The type
        /// of loss is read first, and the water and roof updates, which read the stored
        /// type-of-loss code, run before the cause of loss is restored.
        /// </summary>
        private void RefreshData()
        {
            TOLDesc = _estData.Adm.CoverageLossInfo.TOLDesc;
            TOLCode = _estData.Adm.CoverageLossInfo.TOLCode;

            var covLossInfo = _estData.Adm.CoverageLossInfo;

			// In all-coverages mode the shared reference is pointed at the first coverage before
			// that coverage's deductible is shown.
			if (!_estData.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI) IsSpecificCoverage = true;
	        else
	        {
		        IsAllCoverages = true;
		        _estData.Adm.CoverageLossInfo.Coverages.SetSharedDeductibleRefIDToFirstCoverage();
		        CoverageDoc firstCov;
		        if (_estData.Adm.CoverageLossInfo.Coverages.GetFirst(false, out firstCov))
		        {
			        DeductibleValue = firstCov.Deductible;
					OnChange("DeductibleValue");
		        }
	        }

		    // check if TOL should be read-only
		    if (SysMath.IsFlagOn(_tolFlags, FLG_UPD) &&
                !IsAvailable(AvailableEnum.TypeOfLossModification) &&
                !IsAvailable(AvailableEnum.SupportsCAT))
            {
                // assignments cannot be modified if 'UpdateClaim' option is turned off at the client
                if (_estData.Info.IsAsgn && !IsAvailable(AvailableEnum.IsAvailableToUpdateClaimGroup))
                {
                    CatCodeReadOnly = true;
                }

                TOLReadOnly = true;
            }

		    if (SysMath.IsFlagOn(_tolFlags, FLG_UPD) &&
                !IsAvailable(AvailableEnum.IsAvailableToUpdateClaimNumber))
            {
                ClaimNoReadOnly = true;
            }

			// With clean numbers on, dashes and spaces are stripped from the claim, so "12-34 5"
			// becomes "12345", and the policy number is fetched in its cleaned form.
			if (((ICoreState) Xm8State).IsAvailable(AvailableEnum.IsXMExCleanNumbers))
			{
				ClaimNumber = covLossInfo.Claim.Replace("-", "").Replace(" ", "");
				PolicyNumber = covLossInfo.GetPolicyUnformatted(true);
			}
			else
			{
				ClaimNumber = covLossInfo.Claim;
				PolicyNumber = covLossInfo.GetPolicyUnformatted(false);
			}

			if (SysMath.IsFlagOn(_tolFlags, FLG_UPD) &&
                !IsAvailable(AvailableEnum.IsAvailableToUpdatePolicyNumber))
			{
				String tmp = PolicyNumber.Replace('-', ' ').Trim();
				if (IsAvailable(AvailableEnum.IsXMExSinglePolNum) && IsAvailable(AvailableEnum.IsXMExPolNumRef) &&
					tmp.Length > 0)
				{
					PolicyNoReadOnly = true;
				}
			}

            // Several flags here are only switched in one direction, so a later refresh never
            // reverses them.
            if (IsAvailable(AvailableEnum.IsXMExPolicyType)) PolicyTypeEnabled = true;

            if (!IsAvailable(AvailableEnum.IsXMExAdjFileNumber)) AdjFileNumVisible = false;

			// Co-insurance is shown only for commercial-type policies; otherwise the flag is
			// forced off.
			if(covLossInfo.IsCommercialTypePolicy)
			{
				IsCoInsurance = covLossInfo.CommercialPenaltyAfterDeduct;
				CoInsuranceVisible = true;
			}
			else
			{
				IsCoInsurance = false;
                CoInsuranceVisible = false;
			}

			// DateFrom goes first, so its setter may default DateTo. The next line then replaces
			// that default with the stored end date, even when the stored value is null.
			DateFrom = covLossInfo.PolicyStart;
			DateTo = covLossInfo.PolicyEnd;
			DateInitial = covLossInfo.DateInitCoverage;

            if (IsAvailable(AvailableEnum.SupportsMultipleForms))
			{
				// Without SupportsMultipleForms, _forms is never created here and the form number
				// field is hidden.
				_forms = new FormsDoc(covLossInfo.Forms);
				SetFormsText();
			}
			else
			{
                FormNumbersVisible = false;
			}

            if (!IsAvailable(AvailableEnum.SupportsAFO)) AFOVisible = false;

			// Coverage editing is allowed on a non-assignment estimate, or on an assignment when
			// bidding is available.
			CoverageEnabled = !_estData.Info.IsAsgn || IsAvailable(AvailableEnum.Bidding);
			CatCode = covLossInfo.Catastrophe;
			AdjustingFieldOffice = covLossInfo.AdjustingFieldOffice;
			// The local variable hides the COL property, so the value is later restored with
			// this.COL.
			string COL = covLossInfo.CauseOfLoss;

			// Each update is passed true so that its item list is rebuilt before the stored value
			// is mapped to an index.
			UpdateWaterClassValue(true);
			UpdateWaterCategoryValue(true);
			UpdateRoofReplacementValue(true);

			this.COL = COL; // The Cause of Loss was getting re-set after set to blank from above lines
			COLOtherDesc = covLossInfo.OtherCause;

            // The list is filled before the selection is set. Because the stored type is assigned
            // back unchanged, the setter does not save or revert anything.
            FillPolicyTypeComboBox();
		    SelectedPolicyType = covLossInfo.PolicyType;

			// NoAffectedVisible is only ever turned on here, never off.
			var isNoAffectedVisible = IsAvailable(AvailableEnum.SupportsNumberOfRoomsAffected);
			if (isNoAffectedVisible)
			{
				NoAffectedVisible = true;
			}

			NumberAffected = _estData.Adm.NumRoomsAffected;

			AdjusterFileNumber = _estData.Adm.FileNumber;
			// The ASIIEx switch hides the adjuster file number even when IsXMExAdjFileNumber would
			// show it.
			if (IsAvailable(AvailableEnum.IsASIIExAdjFileNumber))
			{
				AdjFileNumVisible = false;
			}

			// Runs the required-field check on the freshly loaded values.
			CheckReqInput();
		}

		private void TagEm()
		{
		    
		}

		/* Fill comboBoxes per job (based on available flags) */
		private void FillRoofReplacementTypeComboBox()
		{
		    // The order gives None index 0, partial replacement 1 and total replacement 2,
		    // matching UpdateRoofReplacementValue.
		    RoofDamage = new ObservableCollection<string>
		    {
		        RS.GLOBAL_NONE,
                RS.ROOF_PARTIAL_REPLACEMENT,
                RS.ROOF_TOTAL_REPLACEMENT,
            };
		}
		private void FillWaterCategoryComboBox()
		{
            // Without SupportsWaterDamageClass the list keeps its previous value, which is null on
            // first load; UpdateWaterCategoryValue checks the same switch before using it.
            if (IsAvailable(AvailableEnum.SupportsWaterDamageClass))
			{
                WaterCategory = new ObservableCollection<string>
                {
                    RS.CATEGORY_ONE,
                    RS.CATEGORY_TWO,
                    RS.CATEGORY_THREE,
                    RS.GLOBAL_UNKNOWN,
                };
			}
		}
		private void FillWaterClassComboBox()
		{
            if (IsAvailable(AvailableEnum.SupportsWaterDamageClass))
			{
                // Classes one to four take indices 0 to 3 and Unknown takes 4.
                WaterClass = new ObservableCollection<string>
                {
                    RS.CLASS_ONE,
                    RS.CLASS_TWO,
                    RS.CLASS_THREE,
                    RS.CLASS_FOUR,
                    RS.GLOBAL_UNKNOWN,
                };
			}
		}

		/// <summary>
		/// A FEMA flood estimate gets three flood policy types; any other estimate gets personal
		/// property and commercial.
		/// </summary>
		private void FillPolicyTypeComboBox()
		{
            if(_estData.Info.IsFemaFlood)
            {
                _policyTypes = new ObservableCollection<PolicyTypeItem>
                {
                    new PolicyTypeItem(CovLossInfoDoc.PolicyTypeEnum.Flood),
                    new PolicyTypeItem(CovLossInfoDoc.PolicyTypeEnum.SFIP_A),
                    new PolicyTypeItem(CovLossInfoDoc.PolicyTypeEnum.SFIP_B), 
                };
            }
            else
            {
                _policyTypes = new ObservableCollection<PolicyTypeItem>
                    {
                        new PolicyTypeItem(CovLossInfoDoc.PolicyTypeEnum.PersonalProperty),
                        new PolicyTypeItem(CovLossInfoDoc.PolicyTypeEnum.Commercial), 
                    };
            }
		}

		/// <summary>
		/// Runs only when roof replacement is supported. It maps the stored type to an index, and
		/// any unrecognised stored type is reset to None with index 0. With fillComboBox false, it
		/// relies on RoofDamage having been filled by an earlier call.
		/// </summary>
		private void UpdateRoofReplacementValue(bool fillComboBox)
        {
            if (IsAvailable(AvailableEnum.SupportsRoofReplacement))
            {
                if (fillComboBox)
                {
                    FillRoofReplacementTypeComboBox();
                }

                RoofDamageVisible = true;

                if (RoofDamage.Count > 0)
                {
                    switch (_estData.Adm.CoverageLossInfo.RoofDamageType)
                    {
                        case CovLossInfoDoc.RoofReplacementType.None:
                            RoofDamageIndex = 0;
                            break;
                        case CovLossInfoDoc.RoofReplacementType.PartialReplacement: // Partial
                            RoofDamageIndex = 1;
                            break;
                        case CovLossInfoDoc.RoofReplacementType.TotalReplacement: // Total
                            RoofDamageIndex = 2;
                            break;
                        default:
                            _estData.Adm.CoverageLossInfo.RoofDamageType = CovLossInfoDoc.RoofReplacementType.None;
                            RoofDamageIndex = 0;
                            break;
                    }
                }
            }
		}

		/// <summary>
		/// Runs only when water damage classes are supported. For a water type of loss it shows the
		/// control and maps the stored class, for example Four to index 3, or any other value to
		/// -1. For a non-water type it stores None and clears the selection but leaves the
		/// control's visibility alone.
		/// </summary>
		private void UpdateWaterClassValue(bool fillComboBox)
        {
            if (IsAvailable(AvailableEnum.SupportsWaterDamageClass))
            {
                if (fillComboBox)
                {
                    FillWaterClassComboBox();
                }

                int count = WaterClass.Count;

                // Reads the stored code, not the TOLCode property, so it reflects what
                // SaveTypeOfLoss actually wrote.
                if (TypeOfLoss.CodeIsWaterType(_estData.Adm.CoverageLossInfo.TOLCode))
				{
					WaterClassVisible = true;
					if (count > 0)
					{
					    switch (_estData.Adm.CoverageLossInfo.WaterLossClassType)
					    {							
					        case CovLossInfoDoc.WaterLossClass.One:
					            WaterClassIndex = 0;
					            break;
					        case CovLossInfoDoc.WaterLossClass.Two:
					            WaterClassIndex = 1;
					            break;
					        case CovLossInfoDoc.WaterLossClass.Three:
					            WaterClassIndex = 2;
					            break;
					        case CovLossInfoDoc.WaterLossClass.Four:
					            WaterClassIndex = 3;
					            break;
					        case CovLossInfoDoc.WaterLossClass.Unknown:
					            WaterClassIndex = 4;
					            break;
					        default:
					            WaterClassIndex = -1;
					            break;
					    }
					}
				}
				else
				{
					_estData.Adm.CoverageLossInfo.WaterLossClassType = CovLossInfoDoc.WaterLossClass.None;
					if (count > 0)
					{
                        WaterClassIndex = -1;
					}
				}
			}
		}
		/// <summary>
		/// Mirrors UpdateWaterClassValue for the water category: One to Three map to indices 0 to
		/// 2, Cat_4 to 3 (the Unknown entry), and anything else to -1.
		/// </summary>
		private void UpdateWaterCategoryValue(bool fillComboBox)
		{
            if (IsAvailable(AvailableEnum.SupportsWaterDamageClass))
            {
                if (fillComboBox)
                {
                    FillWaterCategoryComboBox();
                }

                int count = WaterCategory.Count;

			    if(TypeOfLoss.CodeIsWaterType(_estData.Adm.CoverageLossInfo.TOLCode))
                {   
                    WaterCategoryVisible = true;
			        if (count > 0)
			        {
                        switch (_estData.Adm.CoverageLossInfo.WaterLossCatType)
                        {
                            case CovLossInfoDoc.WaterLossCategory.One: // Clean
                                WaterCategoryIndex = 0;
                                break;
                            case CovLossInfoDoc.WaterLossCategory.Two: // Gray
                                WaterCategoryIndex = 1;
                                break;
                            case CovLossInfoDoc.WaterLossCategory.Three: // Black
                                WaterCategoryIndex = 2;
                                break;
							case CovLossInfoDoc.WaterLossCategory.Cat_4: // Unknown
								WaterCategoryIndex = 3;
								break;
                            default:
                                WaterCategoryIndex = -1;
                                break;
                        }
			        }
                }
                else
                {
                    // A non-water type of loss writes None back to the estimate, so changing the
                    // type of loss away from water clears any stored category.
                    _estData.Adm.CoverageLossInfo.WaterLossCatType = CovLossInfoDoc.WaterLossCategory.None;
                    if (count > 0)
                    {
                        WaterCategoryIndex = -1;
                    }
                }
            }
		}

	    /// <summary>
	    /// Single outlet for change notifications; when the host has not set
	    /// LossInfoPropertyChanged, changes are silently dropped.
	    /// </summary>
	    private void OnChange(string propName)
		{
			if (LossInfoPropertyChanged != null) LossInfoPropertyChanged(propName);
		}

		/// <summary>
		/// Rule identifiers sent to the validator on every check. The list is static, so it is
		/// shared by all instances.
		/// </summary>
		private static List<string> Rules = new List<string>()
		{ 
			"INSPECT_LOSS_INFO_TOL",                      
			"INSPECT_LOSS_INFO_COL",                      
			"INSPECT_LOSS_INFO_CLAIM_NUM",                
			"INSPECT_LOSS_INFO_POLICY_NUM",               
			"INSPECT_LOSS_INFO_CATASTROPHE",              
			"INSPECT_LOSS_INFO_AFO",                      
			"INSPECT_ADM_WATER_LOSS_CAT",                 
            "INSPECT_LOSS_INFO_WATER_CLASS",
			"INSPECT_ADM_ROOMS_AFFECTED",                 
			"INSPECT_ADM_ROOF_REPLACEMENT",               
			"INSPECT_LOSS_INFO_POLICY_DATES",             
			"INSPECT_LOSS_INFO_ADJ_FILE_NO"
		};

        /// <summary>
        /// Clears nine required-field indicators and their texts, then starts the asynchronous
        /// check. The water category, water class and roof damage indicators are not reset here;
        /// they change only when UpdateFields receives a violation for them.
        /// </summary>
        public void CheckReqInput()
		{
			if( _showErrors && !_checkingReqInput )
			{
                ClaimNoReqVisible = false;
				ClaimNoReqErrorText = "";

                PolicyNoReqVisible = false;
				PolicyNoReqErrorText = "";

                TOLReqVisible = false;
                TOLReqErrorText = "";

                COLReqVisible = false;
                COLReqErrorText = "";

                CatCodeReqVisible = false;
                CatCodeReqErrorText = "";

                FormReqVisible = false;
                FormReqErrorText = "";

                NoAffectedReqVisible = false;
                NoAffectedReqErrorText = "";

                AdjFileNoReqVisible = false;
                AdjFileNoReqErrorText = "";

                PolicyDatesReqVisible = false;
                PolicyDatesReqErrorText = "";

				// The flags stay cleared when no validator is attached. _checkingReqInput is set
				// only after this test, so an early return cannot block later checks.
				if (CheckRequiredInputAsync == null || Xm8State == null) return;

				_checkingReqInput = true;
				CheckRequiredInputAsync(Rules, UpdateFields);
			}
		}

		/// <summary>
		/// Applies each violation to its field's text and flag; a field is flagged unless its
		/// status is NOTNEEDED. Fields with no violation keep their state from the clearing step.
		/// Clearing _checkingReqInput at the end lets the next CheckReqInput run.
		/// </summary>
		private void UpdateFields(List<Violation> violations)
		{
			foreach (Violation violation in violations)
			{
				RequiredFieldStatus requiredFieldStatus = violation.RequiredFieldStatus;
				// A violation without a field status is skipped; later violations are still applied.
				if (requiredFieldStatus == null) continue;
				RequiredInputStatus status = requiredFieldStatus.InputStatus;
				string desc = RequiredFieldStatus.GetDesc(requiredFieldStatus, Xm8State);

				switch (requiredFieldStatus.Field)
				{                    
					case RequiredField.LOSS_INFO_TOL:
						TOLReqErrorText = desc;
						TOLReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;                    
					case RequiredField.LOSS_INFO_COL:
						COLReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						// A missing required option shows the validator's description; any other
						// non-NOTNEEDED status shows the "can't be empty" message for the "other"
						// description.
						if (COLReqVisible) COLReqErrorText = status == RequiredInputStatus.MISSINGREQUIREDOPT ? desc : RS.EWD2__CANT_BE_EMPTY(RS.OTHER);

						break;                    
					case RequiredField.LOSS_INFO_CLAIM_NUM:
						ClaimNoReqErrorText = desc;
						ClaimNoReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;                    
					case RequiredField.LOSS_INFO_POLICY_NUM:
						PolicyNoReqErrorText = desc;
						PolicyNoReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;                    
					case RequiredField.LOSS_INFO_CATASTROPHE:
						CatCodeReqErrorText = desc;
						CatCodeReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;                    
					case RequiredField.LOSS_INFO_POLICY_DATES:
						PolicyDatesReqErrorText = desc;
						PolicyDatesReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;                    
					case RequiredField.ADM_WATER_LOSS_CAT:
						WaterCategoryReqErrorText = desc;
						WaterCategoryReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;                    
					case RequiredField.LOSS_INFO_WATER_CLASS:
						WaterClassReqErrorText = desc;
						WaterClassReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;                    
					case RequiredField.ADM_ROOMS_AFFECTED:
						NoAffectedReqErrorText = desc;
						NoAffectedReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;                    
					case RequiredField.ADM_ROOF_REPLACEMENT:
						RoofDamageReqErrorText = desc;
						RoofDamageReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;                    
					case RequiredField.LOSS_INFO_ADJ_FILE_NO:
						AdjFileNoReqErrorText = desc;
						AdjFileNoReqVisible = !(status == RequiredInputStatus.NOTNEEDED);
						break;    
					// Pre-damage details appear in the violations but have no field on this panel.
					case RequiredField.PRE_DAMAGE_DETAILS:
						break;
					default:
						break;
				}
			}

			_checkingReqInput = false;
		}

		/// <summary>
		/// Calls onComplete with true when a policy-type change must be undone and false when it
		/// may proceed. The check is skipped during initialization and for PCS_REBUILD projects.
		/// Otherwise the change is refused when any additional coverage under any primary coverage
		/// is in use. When coverages are used and subcoverages exist, the user is asked first. When
		/// no coverage is used, the change proceeds without asking.
		/// </summary>
		private void Reverting(Action<bool> onComplete)
		{
			if (!_initializing && !_revertingProjectType && _estData.Info.ProjType != ProjectType.PCS_REBUILD)
			{
				List<int> coveragesUsed = _estData.GetCoveragesUsed(true);
				if (coveragesUsed.Count > 0)
				{
					CoverageDoc primaryCov;
					if (_estData.Adm.CoverageLossInfo.Coverages.GetFirst(false, out primaryCov))
					{
						do
						{
							List<int> additionalCovs = _estData.Adm.CoverageLossInfo.Coverages.GetAdditionalCoverageIDs(primaryCov.ID);
							foreach (int id in additionalCovs)
							{
								if (coveragesUsed.Contains(id))
								{
									// The guard is held around the revert and the warning, so any
									// Reverting call reached meanwhile answers true.
									_revertingProjectType = true;
									SelectedPolicyType = _estData.Adm.CoverageLossInfo.PolicyType;
									if (ShowWarningModel != null)
										ShowWarningModel(string.Format(RS.COVS_IN_USE));
									_revertingProjectType = false;
									SysAction.RunAction(onComplete, true);
									return;
								}
							}
						} while (_estData.Adm.CoverageLossInfo.Coverages.GetNext(false, ref primaryCov));
					}

					if (_estData.SubCoveragesExist())
					{
						WarnSubcoverages(onComplete);
					}
					else
					{
						SysAction.RunAction(onComplete, false);
					}
				}
				else 
				{
					SysAction.RunAction(onComplete, false);
				}
			}
			else if (_revertingProjectType)
			{
				SysAction.RunAction(onComplete, true);
			}
		    else
		    {
		        SysAction.RunAction(onComplete, false);
		    }
		}

		/// <summary>
		/// A yes answer is passed on inverted, as false, so the change goes ahead; a no answer
		/// reverts it. AskYesNoQuestion is invoked without a null test, so the host must assign it.
		/// </summary>
		private void WarnSubcoverages(Action<bool> oncomplete)
		{
			AskYesNoQuestion(RS.EWD2_SUBCOVERAGES_WILL_BE_REMOVED,
				containsSubCovs => 
                    SysAction.RunAction(oncomplete, !containsSubCovs)
                );
		}

		/// <summary>
		/// Does nothing while the claim number is read-only. It compares the trimmed model value
		/// with the stored claim and audits before writing. With clean numbers on, a stored "12-34"
		/// against a model "1234" counts as a change and saves the cleaned form.
		/// </summary>
		public void SaveClaimNumber()
		{
			if (ClaimNoReadOnly) return;
			String value = _estData.Adm.CoverageLossInfo.Claim;
			String newvalue = ClaimNumber.Trim();

			if (newvalue != value)
			{
                _estData.ProjectAuditTrailFromTo(AuditType.CoverageLossInfo_Claim_FromTo, value, newvalue);
				_estData.Adm.CoverageLossInfo.Claim = newvalue;
			}
		}

		/// <summary>
		/// Same pattern as SaveClaimNumber for the policy number, which RefreshData loaded in
		/// unformatted form.
		/// </summary>
		public void SavePolicyNumber()
		{
			if (PolicyNoReadOnly)
				return;
			String value = _estData.Adm.CoverageLossInfo.Policy;
			String newvalue = PolicyNumber.Trim();

			if (newvalue != value)
			{
                _estData.ProjectAuditTrailFromTo(AuditType.CoverageLossInfo_Policy_FromTo, value, newvalue);
				_estData.Adm.CoverageLossInfo.Policy = newvalue;
			}
		}
	
		/// <summary>
		/// The catastrophe code is compared and saved untrimmed, and a change reruns the
		/// required-input check.
		/// </summary>
		public void SaveCatastropheCode()
		{			
			if (CatCodeReadOnly) return;
			String value = _estData.Adm.CoverageLossInfo.Catastrophe;
			String newvalue = CatCode;

			if (newvalue != value)
			{
                _estData.ProjectAuditTrailFromTo(AuditType.CoverageLossInfo_Catastrophe_FromTo, value, newvalue);
                _estData.Adm.CoverageLossInfo.Catastrophe = newvalue;
				CheckReqInput();
			}
		}
		/// <summary>
		/// Writes on change only, with no read-only test and no audit entry.
		/// </summary>
		public void SaveAdjustingFieldOffice()
		{
			CovLossInfoDoc cli = _estData.Adm.CoverageLossInfo;
			String value = cli.AdjustingFieldOffice;
			String newvalue = AdjustingFieldOffice;
			if (newvalue != value)
			{
				cli.AdjustingFieldOffice = newvalue;
			}
		}

		/// <summary>
		/// Writes both cause-of-loss fields unconditionally, without an audit entry, then
		/// revalidates.
		/// </summary>
		public void SaveCauseOfLossAfterChange()
		{
			_estData.Adm.CoverageLossInfo.CauseOfLoss = COL;
			_estData.Adm.CoverageLossInfo.OtherCause = COLOtherDesc;
			CheckReqInput();
		}

		/// <summary>
		/// Saves the type of loss, then recomputes the water and roof visibility from the TOLCode
		/// property. The value updates run after the check and are passed false because their lists
		/// already exist; for a non-water type they may reset the stored water values to None.
		/// </summary>
		public void SaveTypeOfLossAfterChange()
		{
			SaveTypeOfLoss();

            WaterCategoryVisible = IsAvailable(AvailableEnum.SupportsWaterDamageClass) &&
                                        TypeOfLoss.CodeIsWaterType(TOLCode);
            WaterClassVisible = IsAvailable(AvailableEnum.SupportsWaterDamageClass) &&
                                        TypeOfLoss.CodeIsWaterType(TOLCode);
            RoofDamageVisible = IsAvailable(AvailableEnum.SupportsRoofReplacement);

            CheckReqInput();
            UpdateRoofReplacementValue(false);
            UpdateWaterCategoryValue(false);
            UpdateWaterClassValue(false);
		}

		/// <summary>
		/// Skipped while read-only or when the code is unchanged. The audit entry is written before
		/// the new TOLDoc replaces the old one, and the profile lookup is restarted for the new
		/// code.
		/// </summary>
		private void SaveTypeOfLoss()
		{
			if (TOLReadOnly) return;

			String value = _estData.Adm.CoverageLossInfo.TOL.Code;
			String newvalue = TOLCode;

			if (newvalue != value)
			{
				_estData.ProjectAuditTrailFromTo(AuditType.CoverageLossInfo_TOL_CODE_FromTo, value, newvalue);
			    if (newvalue != null && TOLDesc != null)
			    {
			        _estData.Adm.CoverageLossInfo.TOL = new TOLDoc
			        {
			            Code = newvalue,
			            Desc = TOLDesc,
			        };

					_xm8State.Xm8Tables.ProfileData.GetByCodeAsync(ProfileDataTypes.TypeOfLoss, _estData.Adm.CoverageLossInfo.TOL.Code, UpdateCausesOnComplete);
			    }
			}
		}

		/// <summary>
		/// Acts only when the radio choice differs from the stored flag. It audits the flag as "1"
		/// or "0", then updates the coverages' shared deductible references.
		/// </summary>
		public void SaveApplyDeductible()
		{
			bool newValue = IsAllCoverages;
			if (newValue != _estData.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI)
			{
				_estData.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI = newValue;
				_estData.ProjectAuditTrail(AuditType.CoverageLossInfo_ApplyDeductibleAcrossAllCoveragesUI,
                    newValue ? "1" : "0");
				OnDeductibleTypeChanged();
			}
		}
		/// <summary>
		/// SaveFirstCoverageDeductible reports whether anything changed and returns the old value
		/// and the price schedule, which are recorded in the audit entry before the estimate is
		/// marked changed.
		/// </summary>
		public void SaveDeductible()
		{
		    double oldValue;
		    string priceSchedule;
			if (_estData.Adm.CoverageLossInfo.Coverages.SaveFirstCoverageDeductible(DeductibleValue, out oldValue, out priceSchedule))
			{
                _estData.ProjectAuditTrailFromTo(AuditType.CoverageLossInfo_Coverages_Deductible_FromTo, oldValue.ToString(), DeductibleValue.ToString(), extra1: priceSchedule);

				_estData.Changed = true;
			}
		}
        /// <summary>
        /// Stores the argument it is given, not the AdjusterFileNumber property.
        /// </summary>
        public void SaveAdjFileNum(string adjFileNum)
        {
            _estData.Adm.FileNumber = adjFileNum;
        }

		/// <summary>
		/// The new type is written only if Reverting answers false, which may happen after the user
		/// answers a question. PolicyTypeChanged and the co-insurance visibility then follow from
		/// the stored type.
		/// </summary>
		public void SavePolicyType(CovLossInfoDoc.PolicyTypeEnum policyType)
        {
            Reverting((reverting =>
            {
                if (!reverting)
                {
                    _estData.Adm.CoverageLossInfo.PolicyType = policyType;
                    SysAction.RunAction(PolicyTypeChanged);
                    CoInsuranceVisible = _estData.Adm.CoverageLossInfo.IsCommercialTypePolicy;
                }
            }));
		}

        /// <summary>
        /// Invoked only after a policy-type change has actually been written.
        /// </summary>
        public Action PolicyTypeChanged;
        		
		public void SaveCoinPenalty()
		{
			_estData.Adm.CoverageLossInfo.CommercialPenaltyAfterDeduct = IsCoInsurance;
		}

        public void SaveNoAffected()
        {
            _estData.Adm.NumRoomsAffected = NumberAffected;
        }

		/// <summary>
		/// Stores the start date even when it is null. If the end date is unset or its year is
		/// below 1000, and the start year is above 1000, it defaults the end to one year later. If
		/// that constructor throws, the day is reduced by one, so a start of 29 February is retried
		/// as the 28th; a second failure is only logged.
		/// </summary>
		public void SaveDateFrom()
		{
			XWDateTime newvalue = DateFrom;
			
			_estData.Adm.CoverageLossInfo.PolicyStart = newvalue;
			if (newvalue != null)
			{
				if ((DateTo == null) || (DateTo.Year < 1000))
				{
				    if (newvalue.Year > 1000)
				    {
				        // If an empty DateTo just set it to 1 year later than the DateFrom. 
				        try
				        {
				            DateTo = new XWDateTime(newvalue.Year + 1, newvalue.Month, newvalue.Day);
				        }
				        catch
				        {
				            try
				            {
				                DateTo = new XWDateTime(newvalue.Year + 1, newvalue.Month, newvalue.Day - 1);
				            }
				            catch (Exception err)
				            {
				                Log.LogException(err);
				            }
				        }
				    }
				}

				// Pushes the end date, defaulted or not, into the estimate only when it is
				// non-null and differs from the stored one.
				if ((_estData.Adm.CoverageLossInfo.PolicyEnd != DateTo) && (DateTo != null))
				{
					_estData.Adm.CoverageLossInfo.PolicyEnd = DateTo;
				}
			}
		}
		/// <summary>
		/// A cleared end date, which the getter reports as null, is not written, so the stored
		/// value remains.
		/// </summary>
		public void SaveDateTo()
		{
			if (DateTo != null)
			{
				_estData.Adm.CoverageLossInfo.PolicyEnd = DateTo;
			}
		}
		public void SaveDateInitial()
		{
			if (DateInitial != null)
			{
				_estData.Adm.CoverageLossInfo.DateInitCoverage = DateInitial;
			}
		}

		/// <summary>
		/// Builds a new FormsDoc from the argument for the model and another from that one for the
		/// estimate, then refreshes the summary text.
		/// </summary>
		public void SaveForms(FormsDoc forms)
		{
			_forms = new FormsDoc(forms);
			_estData.Adm.CoverageLossInfo.Forms = new FormsDoc(_forms);
			SetFormsText();
		}
		/// <summary>
		/// More than one form shows the "multiple" placeholder, exactly one shows its name, and
		/// none shows an empty string. _forms must already exist.
		/// </summary>
		public void SetFormsText()
		{
			if (_forms.Count > 1)
			{
				FormNoText = RS.XC_MULT_BRACKET;
			}
			else if (_forms.Count == 1)
			{
                FormDoc firstForm;
                _forms.GetFirst(out firstForm);
				FormNoText = firstForm.Name;
			}
			else
			{
				FormNoText = "";
			}
		}

		/// <summary>
		/// Maps the selected text back to an enum value. An out-of-range index returns without
		/// saving. A text matching no entry leaves the stored class unchanged, and a non-water type
		/// of loss stores None. Unlike the category and roof methods, it does not revalidate
		/// afterwards.
		/// </summary>
		public void SaveWaterClass()
		{
            int index = WaterClassIndex;
            if (WaterClass == null || index < 0 || index >= WaterClass.Count) return;
	        String newvalue = WaterClass[index];

            if (IsAvailable(AvailableEnum.SupportsWaterDamageClass) &&
                TypeOfLoss.CodeIsWaterType(TOLCode))
            {
                if (newvalue.Length == 0 || newvalue == RS.GLOBAL_NONE)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossClassType = CovLossInfoDoc.WaterLossClass.None;
                }

                else if (newvalue == RS.CLASS_ONE)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossClassType = CovLossInfoDoc.WaterLossClass.One;
                }
                else if (newvalue == RS.CLASS_TWO)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossClassType = CovLossInfoDoc.WaterLossClass.Two;
                }
                else if (newvalue == RS.CLASS_THREE)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossClassType = CovLossInfoDoc.WaterLossClass.Three;
                }
                else if (newvalue == RS.CLASS_FOUR)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossClassType = CovLossInfoDoc.WaterLossClass.Four;
                }
                else if (newvalue == RS.GLOBAL_UNKNOWN)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossClassType = CovLossInfoDoc.WaterLossClass.Unknown;
                }
            }
            else
            {
                _estData.Adm.CoverageLossInfo.WaterLossClassType = CovLossInfoDoc.WaterLossClass.None;
            }
		}
		/// <summary>
		/// Same mapping as SaveWaterClass for the category, with the Unknown text stored as Cat_4,
		/// followed by a required-input check.
		/// </summary>
		public void SaveWaterCategory()
		{
            int index = WaterCategoryIndex;
            if (WaterCategory == null || index < 0 || index >= WaterCategory.Count) return;
            String newvalue = WaterCategory[index];
            if (IsAvailable(AvailableEnum.SupportsWaterDamageClass) &&
                TypeOfLoss.CodeIsWaterType(TOLCode))
            {
                if (newvalue.Length == 0 || newvalue == RS.GLOBAL_NONE)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossCatType = CovLossInfoDoc.WaterLossCategory.None;
                }
                else if( newvalue == RS.CATEGORY_ONE)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossCatType = CovLossInfoDoc.WaterLossCategory.One;
                }
                else if (newvalue == RS.CATEGORY_TWO) 
                {
                    _estData.Adm.CoverageLossInfo.WaterLossCatType = CovLossInfoDoc.WaterLossCategory.Two;
                }
                else if (newvalue == RS.CATEGORY_THREE)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossCatType = CovLossInfoDoc.WaterLossCategory.Three;
                }
                else if (newvalue == RS.GLOBAL_UNKNOWN)
                {
                    _estData.Adm.CoverageLossInfo.WaterLossCatType = CovLossInfoDoc.WaterLossCategory.Cat_4;
                }
            }
            else
            {
                _estData.Adm.CoverageLossInfo.WaterLossCatType = CovLossInfoDoc.WaterLossCategory.None;
            }
			CheckReqInput();
		}
		/// <summary>
		/// Partial and total replacement map to their enum values and any other text to None. When
		/// roof replacement is unsupported, the stored type becomes Unknown rather than None.
		/// </summary>
		public void SaveRoofDamage()
		{
            int index = RoofDamageIndex;
            if (RoofDamage == null || index < 0 || index >= RoofDamage.Count) return;
            String newvalue = RoofDamage[index];
			if (IsAvailable(AvailableEnum.SupportsRoofReplacement))
			{
				if ( newvalue == RS.ROOF_PARTIAL_REPLACEMENT )
				{
					_estData.Adm.CoverageLossInfo.RoofDamageType = CovLossInfoDoc.RoofReplacementType.PartialReplacement;
				}
				else if ( newvalue == RS.ROOF_TOTAL_REPLACEMENT )
				{
					_estData.Adm.CoverageLossInfo.RoofDamageType = CovLossInfoDoc.RoofReplacementType.TotalReplacement;
				}
				else
				{
					_estData.Adm.CoverageLossInfo.RoofDamageType = CovLossInfoDoc.RoofReplacementType.None;
				}
			}
			else
			{
                _estData.Adm.CoverageLossInfo.RoofDamageType = CovLossInfoDoc.RoofReplacementType.Unknown;
            }
			CheckReqInput();
		}

		/// <summary>
		/// Casts the state to ICoreState on every call; a state that does not implement it throws
		/// InvalidCastException.
		/// </summary>
		protected bool IsAvailable(AvailableEnum avail)
		{
			return ((ICoreState)_xm8State).IsAvailable(avail);
		}

	}
	#endregion

}
