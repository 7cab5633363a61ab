using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;

using static Core.MP.Model.SmartListModel;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.Proj;
using Ixrerio.MP.ProjPLShared;
using Ixrerio.MP.ProjPLShared.Model;
using Ixrerio.MP.ProjPLShared.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.Busi;
using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter
{
	/// <summary>
	/// Presenter for LossInfo control
	/// </summary>
	public class LossInfoControlPresenter : Presenter<LossInfoControlModel>, IInspectionPresenter
	{
		// ----------------------------------------------------------------------------------------
		#region Fields
		// ----------------------------------------------------------------------------------------

		/// <summary>Whether the deductible combobox list is being built</summary>
		private bool _buildingDeductibleChoicesList;

		// Whether or not we are in readonly/inspection mode
		private readonly bool _isInspectionMode;

		/// <summary>
		/// Flag to indicate if estimate is locked
		/// </summary>
		private bool _isReadOnly;
		
		/// <summary>Warning delegate, can be null</summary>
		[CanBeNull] public Action<string> ShowWarning;

		/// <summary>Mode models finished loading callback. Can be null</summary>
		[CanBeNull] public Action ModelsFinishedLoading;

		/// <summary>Form smart list show event</summary>
		private Action<FormSLPresenter> _showFormSmartList;

		private FormSLPresenter CurrentFormSLPresenter { get; set; }

		#endregion	// Fields

		// ----------------------------------------------------------------------------------------
		#region Notification Events
		// ----------------------------------------------------------------------------------------

		/// <summary>
		/// Show Form Smart List.
		/// </summary>
		public event Action<FormSLPresenter> ShowFormSmartList
		{
			add { _showFormSmartList += value; }
			remove { _showFormSmartList -= value; }
		}

		/// <summary>
		/// On is all coverages changed
		/// </summary>
		public event EventHandler IsAllCoveragesChanged;
		#endregion	// Notification Events

		// ----------------------------------------------------------------------------------------
		#region Properties
		// ----------------------------------------------------------------------------------------

		/// <summary>
		/// Gets whether the child models of the loss info model have been created or not.
		/// Only used by LossOverview.xaml.cs to defer risk type presenter initialization until
		/// after the loss info child models are created.
		/// </summary>
		public bool ChildModelsCreated
		{
			get { return _model.ChildModelsCreated; }
		}

		/// <summary>
		/// Gets/sets whether control is readonly or not.
		/// </summary>
		public bool IsReadOnly
		{
			get { return _isReadOnly; }
			set
			{
				_isReadOnly = value;

				// Setting this flag causes lots of stuff to become enabled and disabled.
				// Notify the XAML, and this will refresh all the appropriate controls.
				OnChange(() => IsReadOnly);
				OnChange(() => ClaimNoReadOnly);
				OnChange(() => PolicyNoReadOnly);
				OnChange(() => CatCodeReadOnly);
				OnChange(() => AFOEnabled);
				OnChange(() => DateToEnabled);
				OnChange(() => DateFromEnabled);
				OnChange(() => DateInitialEnabled);
				OnChange(() => FormNumberEnabled);
				OnChange(() => NoAffectedReadOnly);
				OnChange(() => AdjFileNumReadOnly);
				OnChange(() => RoofDamageEnabled);
				OnChange(() => WaterCategoryEnabled);
				OnChange(() => WaterClassEnabled);
				OnChange(() => ApplyCoinsuranceEnabled);
				OnChange(() => IsAllCoveragesEnabled);
				OnChange(() => IsSpecificCoverageEnabled);
				OnChange(() => IsDeductibleNumberReadOnly);
				OnChange(() => DeductibleChoicesEnabled);
				OnChange(() => CoInsuranceEnabled);
				OnChange(() => PolicyTypeEnabled);
				
			}
		}

		#region Child Presenters

		/// <summary>Type of Loss Presenter</summary>
		private TOLControlPresenter _tolPresenter;
		/// <summary>Gets the type of loss presenter control.</summary>
		[NotNull]
		public TOLControlPresenter TolPresenter
		{
			get
			{
				if (_tolPresenter == null)
					InitializeTOLControlPresenter();
				return _tolPresenter;
			}
		}

		/// <summary>
		/// initialize type of loss presenter
		/// </summary>
		private void InitializeTOLControlPresenter()
		{
			// Init the type of loss presenter.
			_tolPresenter = new TOLControlPresenter(TolModel, _model.ED.Adm.CoverageLossInfo, _model.Xm8State, _model.IsTOLReadOnly || IsReadOnly);
			// The handler is attached once, when the presenter is first created lazily, and is
			// detached in CleanUpPresenter.
			_tolPresenter.TypeOfLossChanged += TolModel_TypeOfLossChanged;
		}

		/// <summary>
		/// Gets the type of loss model
		/// </summary>
		[NotNull]
		private EstimateTypeOfLossModel TolModel
		{
			get { return _model.TolModel; }	// delegate keeps models "hooked up"
		}

		/// <summary>Cause of Loss Presenter</summary>
		private CauseOfLossControlPresenter _colPresenter;
		/// <summary>Gets the cause of loss presenter control.</summary>
		[NotNull]
		public CauseOfLossControlPresenter ColPresenter
		{
			get
			{
				if (_colPresenter == null)
				{
					InitializeCOLControlPresenter();
				}
				return _colPresenter;
			}
		}
		/// <summary>
		/// Init col
		/// </summary>
		private void InitializeCOLControlPresenter()
		{
			// With no selected type of loss, the cause-of-loss presenter starts with an empty
			// type-of-loss code.
			TypeOfLossInfo tol = _model.TolModel.SelectedTypeOfLoss;
			string tolCode = string.Empty;
			if (tol != null)
				tolCode = tol.Code;
			// Init the cause of loss presenter.
			_colPresenter = new CauseOfLossControlPresenter(_model.ColModel, _model.ED.Adm.CoverageLossInfo, tolCode, IsReadOnly);
			_colPresenter.CauseOfLossChanged += ColModel_CauseOfLossChanged;
		}

		#endregion // Child Presenters

		#region Masks

		/// <summary>Gets the claim number mask</summary>
		[NotNull]
		public string ClaimNumberMask
		{
			get
			{
				// When claim/policy masks are available the project mask is used. Otherwise any 30
				// characters are accepted.
				if (((ICoreState)_model.Xm8State).IsAvailable(AvailableEnum.ClaimPolicyMasks))
					return ProjectUtils.GetClaimNumberMask(true);
				return new string('c', 30);
			}
		}

		/// <summary>Gets the policy number mask type</summary>
		[NotNull]
		public MaskType PolicyNumberMaskType
		{
			get
			{
				if (((ICoreState)_model.Xm8State).IsAvailable(AvailableEnum.ClaimPolicyMasks))
					return MaskType.PolicyNumber;
				return MaskType.Custom;
			}
		}

		/// <summary>Gets the policy number mask</summary>
		[CanBeNull]
		public string PolicyNumberMask
		{
			get
			{
				// Null leaves formatting to the PolicyNumber mask type returned by
				// PolicyNumberMaskType under the same condition.
				if (((ICoreState)_model.Xm8State).IsAvailable(AvailableEnum.ClaimPolicyMasks))
					return null;
				return new string('c', 20);
			}
		}

		/// <summary>Gets the CAT code mask</summary>
		[NotNull]
		public string CatCodeMask
		{
			get
			{
				if (((ICoreState)_model.Xm8State).IsAvailable(AvailableEnum.ClaimPolicyMasks))
					return new string('T', 2);
				// Profile "91" narrows the unmasked CAT code mask to two 'n' characters instead of
				// fifteen 'T'.
				if (_model.Xm8State.ProfileCode == "91")
					return new string('n', 2);
				return new string('T', 15);
			}
		}

		#endregion // Masks

		#region Loss Info Values

		/// <summary>Gets/sets the claim number</summary>
		[NotNull]
		public string ClaimNo
		{
			get { return _model.ClaimNumber; }
			set
			{
				// Assigning only on a real change avoids model writes and change notifications
				// when a binding reassigns the same text.
				if (ClaimNo != value)
					_model.ClaimNumber = value;
			}
		}

		/// <summary>Gets whether the claim number is read only</summary>
		public bool ClaimNoReadOnly
		{
			get { return _model.ClaimNoReadOnly || IsReadOnly; }
		}

		/// <summary>Gets/sets the policy number</summary>
		[NotNull]
		public string PolicyNo
		{
			get { return _model.PolicyNumber; }
			set
			{
				if (PolicyNo != value)
					_model.PolicyNumber = value;
			}
		}

		/// <summary>Gets/sets whether the policy number is enabled</summary>
		public bool PolicyNoEnabled
		{
			get { return _model.PolicyNoEnabled; }
			set { _model.PolicyNoEnabled = value; }
		}

		/// <summary>Gets/sets whether the policy number is read only</summary>
		public bool PolicyNoReadOnly
		{
			get { return _model.PolicyNoReadOnly || IsReadOnly; }
			set
			{
				_model.PolicyNoReadOnly = value;
				OnChange(() => PolicyNoReadOnly);
			}
		}

		/// <summary>Gets/sets the adjuster file number</summary>
		[NotNull]
		public string AdjFileNum
		{
			get { return _model.AdjusterFileNumber; }
			set
			{
				if (AdjFileNum != value)
				{
					_model.AdjusterFileNumber = value;
					// The trimmed value is saved, while the untrimmed text stays in the model for
					// display. For example, " 12 " is saved as "12".
					_model.SaveAdjFileNum(_model.AdjusterFileNumber.Trim());
				}
			}
		}

		/// <summary>Gets/sets whether the adjuster file number is enabled</summary>
		public bool AdjFileNumEnabled
		{
			get { return _model.AdjFileNumEnabled; }
			set { _model.AdjFileNumEnabled = value; }
		}

		/// <summary>Gets whether the adjuster file number is read only</summary>
		public bool AdjFileNumReadOnly
		{
			get { return IsReadOnly; }
		}

		/// <summary>Gets/sets the CAT code</summary>
		[NotNull]
		public string CatCode
		{
			get { return _model.CatCode; }
			set
			{
				if (CatCode != value)
				{
					_model.CatCode = value;
					_model.CheckReqInput();
				}
			}
		}

		/// <summary>Gets whether the CAT code is enabled</summary>
		public bool CatCodeEnabled
		{
			get { return !CatCodeReadOnly; }
		}

		/// <summary>Gets/sets whether the CAT code is read only</summary>
		public bool CatCodeReadOnly
		{
			get { return _model.CatCodeReadOnly || IsReadOnly; }
			set { _model.CatCodeReadOnly = value; }
		}

		/// <summary>Gets/sets the adjusting field office</summary>
		[NotNull]
		public string AFO
		{
			get { return _model.AdjustingFieldOffice; }
			set
			{
				_model.AdjustingFieldOffice = value;
				_model.SaveAdjustingFieldOffice();
			}
		}

		/// <summary>Gets/sets whether the adjusting field office is enabled</summary>
		public bool AFOEnabled
		{
			get { return _model.AFOEnabled && !IsReadOnly; }
			set { _model.AFOEnabled = value; }
		}

		/// <summary>Gets/sets the number affected</summary>
		[NotNull]
		public string NoAffected
		{
			get { return _model.NumberAffected; }
			set
			{
				_model.NumberAffected = value;
				_model.SaveNoAffected();
				_model.CheckReqInput();
			}
		}

		/// <summary>Gets the policy types</summary>
		public ObservableCollection<PolicyTypeItem> PolicyTypes
		{
			get { return _model.PolicyTypes; }
		}

		/// <summary>Gets/sets the selected policy type</summary>
		public CovLossInfoDoc.PolicyTypeEnum SelectedPolicyType
		{
			get { return _model.SelectedPolicyType; }
			set
			{
				_model.SelectedPolicyType = value;
				// The policy type decides IsPolicyTypeRCBAP, which feeds ApplyCoinsurance. The
				// model must hold the new type before the co-insurance is recomputed.
				SetFemaFloodCoinsurance(ApplyCoinsurance);
				OnChange(() => SelectedPolicyType);
				OnChange(() => ApplyCoinsuranceVisible);
			}
		}

		/// <summary>Gets/sets whether the policy type is enabled</summary>
		public bool PolicyTypeEnabled
		{
			get { return _model.PolicyTypeEnabled && !IsReadOnly; }
			set { _model.PolicyTypeEnabled = value; }
		}

		/// <summary>Gets whether the deductible number is enabled</summary>
		public bool IsDeductibleNumberEnabled
		{
			get { return IsAllCoverages; }
		}

		/// <summary>Gets whether the deductible number is read only</summary>
		public bool IsDeductibleNumberReadOnly
		{
			get { return IsReadOnly; }
		}

		/// <summary>Gets whether the deductible choices are visible</summary>
		public bool IsDeductibleChoicesVisible
		{
			get { return IsAllCoverages && _model.ED.Adm.CoverageLossInfo.DeductChoices.Count > 0; }
		}

		/// <summary>Gets/sets whether the deductible applies to all coverages</summary>
		public bool IsAllCoverages
		{
			get { return _model.IsAllCoverages; }
			set
			{
				_model.IsAllCoverages = value;
				_model.SaveApplyDeductible();
				// The names are passed as strings. IsDeductibleNumberVisible has no property on
				// this presenter, and IsDeductibleNumberEnabled, which reads IsAllCoverages, is
				// not raised here.
				OnChange("IsDeductibleNumberVisible");
				OnChange("IsDeductibleChoicesVisible");

				// The delegate is copied to a local so that a handler removed on another thread
				// between the null check and the call cannot cause a null call.
				EventHandler handler = IsAllCoveragesChanged;
				if (handler != null)
					handler(this, EventArgs.Empty);
			}
		}

		/// <summary>Gets/sets whether the deductible applies to a specific coverage</summary>
		public bool IsSpecificCoverage
		{
			get { return _model.IsSpecificCoverage; }
			set
			{
				_model.IsSpecificCoverage = value;
				_model.SaveApplyDeductible();
				OnChange(() => IsDeductibleNumberEnabled);
				OnChange(() => IsDeductibleChoicesVisible);
			}
		}

		/// <summary>Gets/sets the deductible value</summary>
		public double DeductibleValue
		{
			get { return _model.DeductibleValue; }
			set
			{
				_model.DeductibleValue = value;
				OnChange(() => DeductibleValue);
			}
		}

		/// <summary>Gets/sets whether co-insurance penalty applies</summary>
		public bool IsCoInsurance
		{
			get { return _model.IsCoInsurance; }
			set
			{
				_model.IsCoInsurance = value;
				_model.SaveCoinPenalty();
			}
		}

		/// <summary>Gets/sets whether coverage is enabled</summary>
		public bool CoverageEnabled
		{
			get { return _model.CoverageEnabled; }
			set { _model.CoverageEnabled = value; }
		}

		/// <summary>Gets/sets the date from</summary>
		[NotNull]
		public XWDateTime DateFrom
		{
			get { return _model.DateFrom; }
			set
			{
				_model.DateFrom = value;
				_model.SaveDateFrom();
				_model.CheckReqInput();
			}
		}

		/// <summary>Gets/sets the date to</summary>
		[NotNull]
		public XWDateTime DateTo
		{
			get { return _model.DateTo; }
			set
			{
				_model.DateTo = value;
				_model.SaveDateTo();
				_model.CheckReqInput();
			}
		}

		/// <summary>Gets/sets the initial date</summary>
		[NotNull]
		public XWDateTime DateInitial
		{
			get { return _model.DateInitial; }
			set
			{
				_model.DateInitial = value;
				_model.SaveDateInitial();
			}
		}

		/// <summary>Gets/sets the form number text</summary>
		[NotNull]
		public string FormNoText
		{
			get { return _model.FormNoText; }
			set { _model.FormNoText = value; }
		}

		/// <summary>Gets/sets the roof damage list</summary>
		[NotNull]
		public ObservableCollection<string> RoofDamage
		{
			get { return _model.RoofDamage; }
			set { _model.RoofDamage = value; }
		}

		/// <summary>Gets/sets the selected roof damage index</summary>
		public int RoofDamageIndex
		{
			get { return _model.RoofDamageIndex; }
			set
			{
				_model.RoofDamageIndex = value;
				_model.SaveRoofDamage();
			}
		}

		/// <summary>Gets/sets the water category list</summary>
		[NotNull]
		public ObservableCollection<string> WaterCategory
		{
			get { return _model.WaterCategory; }
			set { _model.WaterCategory = value; }
		}

		/// <summary>Gets/sets the selected water category index</summary>
		public int WaterCategoryIndex
		{
			get { return _model.WaterCategoryIndex; }
			set
			{
				_model.WaterCategoryIndex = value;
				_model.SaveWaterCategory();
			}
		}

		/// <summary>Gets/sets the water class list</summary>
		[NotNull]
		public ObservableCollection<string> WaterClass
		{
			get { return _model.WaterClass; }
			set { _model.WaterClass = value; }
		}

		/// <summary>Gets/sets the selected water class index</summary>
		public int WaterClassIndex
		{
			get { return _model.WaterClassIndex; }
			set
			{
				_model.WaterClassIndex = value;
				_model.SaveWaterClass();
			}
		}

		/// <summary>Gets/sets whether the type of loss is read only</summary>
		public bool TOLReadOnly
		{
			get { return _model.TOLReadOnly; }
			set { _model.TOLReadOnly = value; }
		}

		/// <summary>Gets/sets the cause of loss</summary>
		[NotNull]
		public string COL
		{
			get { return _model.COL; }
			set
			{
				_model.COL = value;
				_model.CheckReqInput();
			}
		}

		/// <summary>Gets/sets the other cause of loss description</summary>
		[NotNull]
		public string COLOtherDesc
		{
			get { return _model.COLOtherDesc; }
			set { _model.COLOtherDesc = value; }
		}

		/// <summary>Gets/sets whether the cause of loss is read only</summary>
		public bool COLReadOnly
		{
			get { return _model.COLReadOnly; }
			set { _model.COLReadOnly = value; }
		}

		#endregion // Loss Info Values

		#region Visibility and Enabled States

		public bool AdjFileNumVisible
		{
			get { return _model.AdjFileNumVisible; }
			set { _model.AdjFileNumVisible = value; }
		}

		public bool CoInsuranceVisible
		{
			get { return _model.CoInsuranceVisible; }
			set { _model.CoInsuranceVisible = value; }
		}

		public bool FormNumbersVisible
		{
			get { return _model.FormNumbersVisible; }
			set { _model.FormNumbersVisible = value; }
		}

		public bool RoofDamageVisible
		{
			get { return _model.RoofDamageVisible; }
			set { _model.RoofDamageVisible = value; }
		}

		public bool WaterCategoryVisible
		{
			get { return _model.WaterCategoryVisible; }
			set { _model.WaterCategoryVisible = value; }
		}

		public bool WaterClassVisible
		{
			get { return _model.WaterClassVisible; }
			set { _model.WaterClassVisible = value; }
		}

		public bool AFOVisible
		{
			get { return _model.AFOVisible; }
			set { _model.AFOVisible = value; }
		}

		public bool NoAffectedVisible
		{
			get { return _model.NoAffectedVisible; }
			set { _model.NoAffectedVisible = value; }
		}

		public bool DateFromEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool DateToEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool DateInitialEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool FormNumberEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool NoAffectedReadOnly
		{
			get { return IsReadOnly; }
		}

		public bool RoofDamageEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool WaterCategoryEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool WaterClassEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool CoInsuranceEnabled
		{
			get { return !IsReadOnly; }
		}

		#endregion // Visibility and Enabled States

		#region Required Input

		public bool ClaimNoReqVisible
		{
			get { return _model.ClaimNoReqVisible; }
			set { _model.ClaimNoReqVisible = value; }
		}

		public bool PolicyNoReqVisible
		{
			get { return _model.PolicyNoReqVisible; }
			set { _model.PolicyNoReqVisible = value; }
		}

		public bool TOLReqVisible
		{
			get { return _model.TOLReqVisible; }
			set { _model.TOLReqVisible = value; }
		}

		public bool COLReqVisible
		{
			get { return _model.COLReqVisible; }
			set { _model.COLReqVisible = value; }
		}

		public bool CatCodeReqVisible
		{
			get { return _model.CatCodeReqVisible; }
			set { _model.CatCodeReqVisible = value; }
		}

		public bool FormReqVisible
		{
			get { return _model.FormReqVisible; }
			set { _model.FormReqVisible = value; }
		}

		public bool NoAffectedReqVisible
		{
			get { return _model.NoAffectedReqVisible; }
			set { _model.NoAffectedReqVisible = value; }
		}

		public bool RoofDamageReqVisible
		{
			get { return _model.RoofDamageReqVisible; }
			set { _model.RoofDamageReqVisible = value; }
		}

		public bool PolicyDatesReqVisible
		{
			get { return _model.PolicyDatesReqVisible; }
			set { _model.PolicyDatesReqVisible = value; }
		}

		public bool AdjFileNoReqVisible
		{
			get { return _model.AdjFileNoReqVisible; }
			set { _model.AdjFileNoReqVisible = value; }
		}

		[NotNull]
		public string ClaimNoReqErrorText
		{
			get { return _model.ClaimNoReqErrorText; }
			set { _model.ClaimNoReqErrorText = value; }
		}

		public string WaterCategoryReqErrorText
		{
			get { return _model.WaterCategoryReqErrorText; }
			set { _model.WaterCategoryReqErrorText = value; }
		}

		public bool WaterCategoryReqVisible
		{
			get { return _model.WaterCategoryReqVisible; }
			set { _model.WaterCategoryReqVisible = value; }
		}

		public string WaterClassReqErrorText
		{
			get { return _model.WaterClassReqErrorText; }
			set { _model.WaterClassReqErrorText = value; }
		}

		public bool WaterClassReqVisible
		{
			get { return _model.WaterClassReqVisible; }
			set { _model.WaterClassReqVisible = value; }
		}

		[NotNull]
		public string PolicyNoReqErrorText
		{
			get { return _model.PolicyNoReqErrorText; }
			set { _model.PolicyNoReqErrorText = value; }
		}

		[NotNull]
		public string TOLReqErrorText
		{
			get { return _model.TOLReqErrorText; }
			set { _model.TOLReqErrorText = value; }
		}

		[NotNull]
		public string COLReqErrorText
		{
			get { return _model.COLReqErrorText; }
			set { _model.COLReqErrorText = value; }
		}

		[NotNull]
		public string CatCodeReqErrorText
		{
			get { return _model.CatCodeReqErrorText; }
			set { _model.CatCodeReqErrorText = value; }
		}

		[NotNull]
		public string FormReqErrorText
		{
			get { return _model.FormReqErrorText; }
			set { _model.FormReqErrorText = value; }
		}

		[NotNull]
		public string NoAffectedReqErrorText
		{
			get { return _model.NoAffectedReqErrorText; }
			set { _model.NoAffectedReqErrorText = value; }
		}

		[NotNull]
		public string PolicyDatesReqErrorText
		{
			get { return _model.PolicyDatesReqErrorText; }
			set { _model.PolicyDatesReqErrorText = value; }
		}

		[NotNull]
		public string RoofDamageReqErrorText
		{
			get { return _model.RoofDamageReqErrorText; }
			set { _model.RoofDamageReqErrorText = value; }
		}

		[NotNull]
		public string AdjFileNoReqErrorText
		{
			get { return _model.AdjFileNoReqErrorText; }
			set { _model.AdjFileNoReqErrorText = value; }
		}

		#endregion // Required Input

		#region Deductible and Co-insurance

		/// <summary>Gets/sets the deductible choices</summary>
		[NotNull]
		public ObservableCollection<DeductibleChoice> DeductibleChoices
		{
			get { return _model.DeductibleChoices; }
			set
			{
				_model.DeductibleChoices = value;
				OnChange(() => DeductibleChoices);
			}
		}

		/// <summary>Gets/sets the selected deductible choice index</summary>
		public int DeductibleChoicesSelectedIndex
		{
			get { return _model.DeductibleChoicesSelectedIndex; }
			set
			{
				_model.DeductibleChoicesSelectedIndex = value;
				OnChange(() => DeductibleChoicesSelectedIndex);
				// Only a selection made by the user copies the chosen amount into DeductibleValue.
				// The programmatic reset during list building is skipped.
				if (!_buildingDeductibleChoicesList)
					HandleDeductibleChoicesSelectionChanged();
			}
		}

		public bool DeductibleChoicesEnabled
		{
			get { return !IsReadOnly; }
		}

		/// <summary>Gets whether the apply deductible group box is visible</summary>
		public bool ApplyDeductibleGBVisible
		{
			get { return !(_model.ED.Info.ProjType == ProjectType.FemaFlood); }
		}

		/// <summary>Gets whether the selected policy type is RCBAP</summary>
		public bool IsPolicyTypeRCBAP
		{
			get { return SelectedPolicyType == CovLossInfoDoc.PolicyTypeEnum.RCBAP; }
		}

		/// <summary>Gets whether the apply co-insurance check box is visible</summary>
		public bool ApplyCoinsuranceVisible
		{
			get { return false; }
		}

		/// <summary>Gets/sets whether the apply co-insurance check box is checked</summary>
		public bool ApplyCoinsuranceChecked
		{
			get { return !_model.ED.Adm.CoverageLossInfo.DontApplyCoinsurance; }
			set
			{
				_model.ED.Adm.CoverageLossInfo.DontApplyCoinsurance = !value;
				// The flag is stored inverted in the document, as DontApplyCoinsurance. It is
				// written before SetFemaFloodCoinsurance so that ApplyCoinsurance reads the new
				// value.
				SetFemaFloodCoinsurance(ApplyCoinsurance);
				OnChange(() => ApplyCoinsuranceChecked);
			}
		}

		/// <summary>Gets whether co-insurance should be applied</summary>
		public bool ApplyCoinsurance
		{
			// Co-insurance applies only to an RCBAP policy whose checkbox is checked. Any other
			// policy type yields false, and on FEMA Flood projects that sets the structural
			// co-insurance to 0.
			get { return IsPolicyTypeRCBAP && ApplyCoinsuranceChecked; }
		}

		public string ApplyCoinsuranceText
		{
			get { return RS.APPLY_COINSURANCE; }
		}

		public bool ApplyCoinsuranceEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool IsAllCoveragesEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool IsSpecificCoverageEnabled
		{
			get { return !IsReadOnly; }
		}

		#endregion // Deductible and Co-insurance

		#endregion // Properties

		// ----------------------------------------------------------------------------------------
		#region Commands
		// ----------------------------------------------------------------------------------------

		/// <summary>
		/// Form Numbers Smart List Button Click
		/// </summary>
		[NotNull]
		public ICommand FormNumbersSLButtonClick { get; private set; }

		/// <summary>On losst focus deductible num</summary>
		public ICommand OnDeductibleLostFocus;
		#endregion	// Commands
		
		// ----------------------------------------------------------------------------------------
		#region Construction and Initialization
		// ----------------------------------------------------------------------------------------

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="model">Loss Info Model.</param>
		/// <param name="isInspectionMode">Whether the control is in inspection mode.</param>
		public LossInfoControlPresenter([NotNull] LossInfoControlModel model, bool isInspectionMode)
			: base(model)
		{
			_isInspectionMode = isInspectionMode;

			// Over-ride the default property changed append to support the getter masking and hidden controls.
			_model.LossInfoPropertyChanged = OnChange;

			//Assign the commands
			FormNumbersSLButtonClick = new RelayCommand(FormNumbersSLOptionClicked);
			// Losing focus on the deductible number saves it through the model. CleanUpPresenter
			// sets this command to null.
			OnDeductibleLostFocus = new RelayCommand(_model.SaveDeductible);

			FillDeductibleComboBox();
			// This runs last in the constructor, through the property setter, so every dependent
			// enabled or read-only binding is notified once the model and deductible list are
			// ready.
			IsReadOnly = _model.ED.IsReadOnlyStatus();
		}

		/// <summary>
		/// See <see cref="Presenter"/> for documentation.
		/// </summary>
		public override void Initialized()
		{
			// Initialize the delegates. Any delegate that is going to be non-null needs to 
			// be initialized here. 
			_model.ShowWarningModel = ShowWarning;
			_model.AskYesNoQuestion = AskYesNoQuestion;
			_model.ModelsFinishedLoading = ModelsFinishedLoading;

			OnChange(() => ClaimNo);
			OnChange(() => PolicyNo);
			OnChange(() => CatCode);
		}

		/// <summary>
		/// Clean up the presenter
		/// </summary>
		public void CleanUpPresenter()
		{
			// The lost-focus saves are repeated here so that values typed but not yet saved by a
			// focus change are written before the handlers are detached.
			ClaimNoLostFocus();
			CatCodeLostFocus();
			PolicyNoLostFocus();
			SetDateToAfterLeave();

			if (_tolPresenter != null)
			{
				_tolPresenter.TypeOfLossChanged -= TolModel_TypeOfLossChanged;
			}
			if (_colPresenter != null)
			{
				_colPresenter.CauseOfLossChanged -= ColModel_CauseOfLossChanged;
			}
			// Clearing the model's callbacks stops a model that outlives this presenter from
			// calling back into it.
			_model.LossInfoPropertyChanged = null;
			_model.ShowWarningModel = null;
			_model.AskYesNoQuestion = null;
			_model.ModelsFinishedLoading = null;

			OnDeductibleLostFocus = null;
		}

		/// <summary>
		/// This gets called when the type of loss has changed
		/// It sets the value and prompts the user to save
		/// </summary>
		/// <param name="typeOfLossInfo"></param>
		private void TolModel_TypeOfLossChanged([CanBeNull] TypeOfLossInfo typeOfLossInfo)
		{
			// Unset the tol.
			string tol = (typeOfLossInfo == null) ? string.Empty : typeOfLossInfo.Code;
			string tolDesc = (typeOfLossInfo == null) ? string.Empty : typeOfLossInfo.Desc;
			// Computed before the model is overwritten; the cause-of-loss presenter receives
			// whether the code really changed.
			bool tolChanged = (_model.TOLCode != tol);

			_model.TOLCode = tol;
			_model.TOLDesc = tolDesc;
			_model.SaveTypeOfLossAfterChange();
			// Reading ColPresenter here creates the cause-of-loss presenter on first use, seeded
			// with the type of loss that was just saved.
			ColPresenter.SetTypeOfLoss(tol, tolDesc, tolChanged);
			OnChange("COLEnabled");
		}

		/// <summary>
		/// Handles COL Combo Box selection change.
		/// </summary>
		private void ColModel_CauseOfLossChanged()
		{
			var c = ColPresenter;
			CauseOfLoss causeOfLoss = c.SelectedCauseOfLoss;
			string colText = string.Empty;
			if (causeOfLoss != null)
			{
				colText = causeOfLoss.Desc;
			}

			_model.COL = colText;
			_model.COLOtherDesc = c.OtherCauseText;
			
			_model.SaveCauseOfLossAfterChange();
		}

		/// <summary>
		/// Event handler for the form Smartlist.
		/// </summary>
		private void FormNumbersSLOptionClicked()
		{
			FormsDoc policyForms = _model.Forms;

			//init the smartlist model
			FormSLModel slModel = new FormSLModel(policyForms, _model.Xm8State.Xm8Tables.PolicyForm, SLFlags.Default | SLFlags.UseAllCAT| SLFlags.AddPromptfolderAllCat | SLFlags.PromptForFolders);

			FormSLPresenter sl = new FormSLPresenter(slModel);
			// The presenter is kept so the close handler can unsubscribe from the same instance.
			this.CurrentFormSLPresenter = sl;

			//add the close event handler now
			sl.WindowClosedEvent += FormSmartListClosed;

			//show the smartlist window
			SysAction.RunAction(_showFormSmartList, sl);
		}

		/// <summary>
		/// Smart List close event handler.
		/// </summary>
		/// <param name="model"></param>
		private void FormSmartListClosed([NotNull]FormSLModel model)
		{
			//remove the close event handler
			this.CurrentFormSLPresenter.WindowClosedEvent -= FormSmartListClosed;

			// if the Smart List was closed via OK
			if (model.DialogAccepted)
			{
                // Forms are saved only when the dialog was accepted. A cancelled smart list leaves
                // the current forms untouched.
                _model.SaveForms(model.SelectedForms);
				OnChange("FormNoText");
			}
		}


		/// <summary>
		/// Update any uses of masks that can change based on masking being toggled
		/// </summary>
		private void UpdateMasks()
		{
			OnChange(() => ClaimNumberMask);
			OnChange(() => PolicyNumberMaskType);
			OnChange(() => PolicyNumberMask);
			OnChange(() => CatCodeMask);
		}

		/// <summary>
		/// Fills deductible comboBox
		/// </summary>
		private void FillDeductibleComboBox()
		{
			// While this flag is set, a change of DeductibleChoicesSelectedIndex does not push a
			// choice's amount into DeductibleValue. It must be set before the collection is
			// replaced and the index reset below.
			_buildingDeductibleChoicesList = true;

			DeductChoicesDoc deductChoiceContainer = _model.ED.Adm.CoverageLossInfo.DeductChoices;

			DeductChoiceDoc tmpDeductChoice;
			DeductibleChoices = new ObservableCollection<DeductibleChoice>();

			// GetFirst/GetNext walk the document's deductible choices in order. When GetFirst
			// returns false the loop body never runs and only the "Specify Amount" entry is added.
			if (deductChoiceContainer.GetFirst(out tmpDeductChoice))
			{
				do
				{
					DeductibleChoices.Add(new DeductibleChoice(tmpDeductChoice.Description, tmpDeductChoice.Amount, false));
				}
				while (deductChoiceContainer.GetNext(ref tmpDeductChoice));
			}

			// Add additional control "Specify Amount" which will be the last item in the list
			DeductibleChoices.Add(new DeductibleChoice(RS.SPECIFY_AMOUNT, 0D, true));
			OnChange(() => IsDeductibleChoicesVisible);

			// Setting the index while _buildingDeductibleChoicesList is still true keeps the
			// setter from calling HandleDeductibleChoicesSelectionChanged, so filling the list
			// never overwrites the stored deductible value. Clear the flag only after this line.
			DeductibleChoicesSelectedIndex = -1; // Initialize the collection with -1. 
			_buildingDeductibleChoicesList = false;
		}

		/// <summary>
		/// Handles the selection changed event of the Deductible choices combobox. This method
		/// will select the appropriate amount in the deductible combobox.
		/// </summary>
		private void HandleDeductibleChoicesSelectionChanged()
		{
			// The index is checked against both ends of the list, because -1 means "nothing
			// selected". The value is only written when it differs as compared by
			// SysMath.CompareDoubles, so reselecting the current amount raises no DeductibleValue
			// change.
			if (DeductibleChoices != null && DeductibleChoicesSelectedIndex >= 0 && DeductibleChoices.Count > DeductibleChoicesSelectedIndex && SysMath.CompareDoubles(DeductibleValue, DeductibleChoices[DeductibleChoicesSelectedIndex].Amount) != 0)
				DeductibleValue = DeductibleChoices[DeductibleChoicesSelectedIndex].Amount;
		}

		/// <summary>
		/// Updates all coverages to match the co-insurance value. This is currently used
		/// to set the FEMA Flood co-insurance value.  When 'apply co-insurance' is not
		/// checked, the co-insurance is set to zero.
		/// </summary>
		/// <param name="apply">Apply the co-insurance</param>
		private void SetFemaFloodCoinsurance(bool apply)
		{
			// This does nothing for projects that are not FEMA Flood, so callers can invoke it
			// after any policy type or checkbox change.
			if (_model.ED.Info.IsFemaFlood)
			{
				// FEMA Flood co-insurance is either 80 percent or 0: 80 when apply is true,
				// otherwise 0. Only the first structural coverage is updated, and only when its
				// percent differs, which avoids writing a value that is already in place.
				const int CO_INSURANCE = 80;
				CoverageDoc c = _model.ED.Adm.CoverageLossInfo.Coverages.GetFirstStructural();
				int ins = (apply) ? CO_INSURANCE : 0;

				if (SysMath.CompareDoubles(c.CoInsurancePercent, ins) != 0)
					c.CoInsurancePercent = ins;
			}
		}
		#endregion	// Construction and Initialization

		// ----------------------------------------------------------------------------------------
		#region Events
		// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Handles event of first coverage being removed
		/// </summary>
		/// <param name="deductibleAmount">First Coverage's Deductible</param>
		public void FirstCoverageRemoved(double deductibleAmount)
		{
			DeductibleValue = deductibleAmount;
			// After the first coverage is removed, the shared deductible reference is moved to the
			// new first coverage, and its amount becomes the displayed deductible.
			_model.ED.Adm.CoverageLossInfo.Coverages.SetSharedDeductibleRefIDToFirstCoverage();
		}
		/// <summary>
		/// Calls save date from to set the date loss took place in the EDW to the first date loss took place
		/// in the Line Item & PostList WC & PostList EM
		/// </summary>
		public void SetDateToAfterLeave()
		{
			_model.SaveDateFrom();
		}

		/// <summary>
		/// Receive notification that the claim number text box has lost focus.
		/// </summary>
		public void ClaimNoLostFocus()
		{
			_model.SaveClaimNumber();
			_model.CheckReqInput();
		}

		/// <summary>
		/// Receive notification that the adjuster file number text box has lost focus.
		/// </summary>
		public void AdjusterFileNumberLostFocus()
		{
			_model.SaveAdjFileNum(AdjFileNum);
			_model.CheckReqInput();
		}

		/// <summary>
		/// Receive notification that the CAT code text box has lost focus.
		/// </summary>
		public void CatCodeLostFocus()
		{
			_model.SaveCatastropheCode();
		}

		/// <summary>
		/// Receive notification that the policy number text box has lost focus.
		/// </summary>
		public void PolicyNoLostFocus()
		{
			_model.SavePolicyNumber();
			_model.CheckReqInput();
		}

		/// <summary>
		/// Save any required data.
		/// </summary>
		/// <returns>True if successful, else false</returns>
		public bool SaveData()
		{
			return _model.SaveData();
		}

		#endregion // Events

		#region Load/Reload Data

		/// <summary>
		/// Reload the model's data and update the control
		/// </summary>
		public bool ReloadData()
		{
			UpdateMasks();
		
			// Refresh the Model
			_model.Refresh();

			// Check the model to see if it has information that is required, but is missing
			_model.CheckReqInput();

			//  Reload the type of loss  
			TolPresenter.ReloadData();

			// And finally, force an update on every property/computed property in this control.
			// This is a bit of extreme overload, but is needed to absolutely ensure that all the
			// lazy-loaded/computed parameters are refreshed on subsequent views.
			OnChange(string.Empty);

			return true;
		}

		#endregion Load/Reload Data
	}
}
