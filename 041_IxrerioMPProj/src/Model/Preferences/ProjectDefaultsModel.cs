/*
 * Edits a project-defaults document in place and records in a shared ProjectDefaultsChangeFlags
 * which fields differ from a snapshot (built with new ProjDefaultsDoc(doc)) taken at construction.
 * Each setter writes the current doc and then recomputes its flag against the snapshot, so a flag
 * clears again when a value returns to its starting value. The public constructor reads feature
 * availability through the state's IsAvailable, builds the choice lists, seeds the depreciation
 * and activity values through their setters, and starts an asynchronous price-list lookup.
 * Visibility properties query availability on every read. The overhead and profit properties use
 * flags cached once at construction. CleanUp drops the lists and the tag pane but leaves the doc
 * and flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Core.Data;
using Core.Data.Estimation;
using static Core.Data.PreferenceChanges;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;

using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;


namespace Ixrerio.MP.Proj.Model.Preferences
{
	public class ProjectDefaultsModel : IPreferenceModel
	{
#region Private fields
		
		/// <summary>
		/// Assigned only by the public constructor; every availability check in this class goes
		/// through it.
		/// </summary>
		private readonly Func<AvailableEnum, bool> IsAvailable;
		private readonly ProjDefaultsDoc _currentDoc;
		/// <summary>
		/// Baseline for every change flag; setters compare against it and never write to it.
		/// </summary>
		private readonly ProjDefaultsDoc _origDoc;
		private readonly bool _isSystem;
		/// <summary>
		/// These three are cached once by LoadAvailSettings, so later availability changes are not
		/// seen by the overhead and profit properties.
		/// </summary>
		private bool _availOPDefaultModification;
		private bool _availOPDefault;
		private bool _availOverheadAndProfit;

		private readonly ProjectDefaultsChangeFlags _changeFlags;
		private readonly bool _readOnly;

		/// <summary>
		/// Backing value for UsePriceListDefaults; it starts true exactly when the doc's Activity
		/// is empty.
		/// </summary>
		private bool _usePriceListDefaults;
#endregion

		public IXm8State Xm8State { get; private set; }

		/// <summary>
		/// Chains to the private constructor and then repeats its assignments. The calls below must
		/// keep their order because later steps read what earlier ones set.
		/// </summary>
		public ProjectDefaultsModel(
			bool readOnly, bool isSystem,
			[NotNull] ProjDefaultsDoc doc,
			[NotNull] ObservableCollection<Tag> allTags,
			IXm8State xm8State,
			ProjectDefaultsChangeFlags changeFlags,
			SettingsUserSet selectedUser) : this(readOnly, isSystem, xm8State, changeFlags)
		{
			_changeFlags = changeFlags;
			_currentDoc = doc;
			_origDoc = new ProjDefaultsDoc(doc);
			Xm8State = xm8State;

			// Must come before LoadAvailSettings and SetComboLists, which both call IsAvailable.
			IsAvailable = xm8State.IsAvailable;

			SelectedUser = selectedUser;

			LoadAvailSettings();

			SetComboLists();

			PopulateActivity();
			_readOnly = readOnly;
			_isSystem = isSystem;
			Enabled = !_readOnly;
			// These go through the setters, which write back the doc's own values and so leave the
			// flags false. The DepreciateBy step needs DepreciateByChoices from SetComboLists, and
			// the stored type must be one of the three listed, or the index becomes -1.
			SelectedDepreciation = _currentDoc.DepreciateRecover ? 0 : 1;
			DeprecTypeComboValue = _currentDoc.DepreciateBy;

			// Without the tags feature PaneModel stays null, and UpdatePaneModelInformation then
			// returns early.
			if (LineItemTagsVisible)
				PaneModel = new TagPaneModel(new TagItemSync(allTags) { HideDateTag = true },
											doc.Tags, Xm8State);

			// The callback may run after the constructor returns. When no price-list doc is found,
			// PriceList is blanked directly on the doc, so no change flag is set for it.
			GetPLDoc(plDoc =>
			         {
			         	if (plDoc == null)
			         		_currentDoc.PriceList = string.Empty;
			         });

			// Runs after PopulateActivity, whose list the setter may index, and reads
			// Activity.Length, so Activity must be non-null.
			SetupInitialUsePriceList();
		}

		/// <summary>
		/// Goes through the UsePriceListDefaults setter, so an empty Activity also recomputes
		/// DefaultActivityChanged.
		/// </summary>
		private void SetupInitialUsePriceList()
		{
			UsePriceListDefaults = 0 == _currentDoc.Activity.Length;
		}

		/// <summary>
		/// Only ZipCodeMatchingVisible reads this; the row stays visible unless a caller sets it
		/// false.
		/// </summary>
		public bool tempTest = true;

		/// <summary>
		/// Sets only the fields that need no doc; the public constructor supplies the rest.
		/// </summary>
		private ProjectDefaultsModel(bool readOnly, bool isSystem, IXm8State xm8State, ProjectDefaultsChangeFlags changeFlags)
		{
			_changeFlags = changeFlags;
			_readOnly = readOnly;
			_isSystem = isSystem;

			Enabled = !_readOnly;
			Xm8State = xm8State;
		}

		private void LoadAvailSettings()
		{
			_availOPDefaultModification = IsAvailable(AvailableEnum.OPDefaultModification);
			_availOPDefault = IsAvailable(AvailableEnum.OPDefault);
			_availOverheadAndProfit = IsAvailable(AvailableEnum.OverheadAndProfit);
		}

		/// <summary>
		/// Keeps every LegalActivityList entry that is not EstimateOnly, in its original order. The
		/// first kept entry becomes the fallback activity in UsePriceListDefaults and
		/// SelectedActivity.
		/// </summary>
		private void PopulateActivity()
		{
			var activityInfos = Act.LegalActivityList;
			int activityCount = activityInfos.Length;
			ActivityChoices = new List<ActivityInfo>();

			for (int i = 0; i < activityCount; i++)
			{
				var ai = activityInfos[i];

				if (!ai.EstimateOnly)
					ActivityChoices.Add(ai);
			}
		}

		/// <summary>
		/// The labor dictionary is keyed by display text, and only the RSR label depends on
		/// LimitOneR. Add throws on a repeated key, so the two labels must differ.
		/// </summary>
		private void SetComboLists()
		{
			LaborEfficienciesTypes = new Dictionary<string, LaborEfficienciesParamType>();
			if (IsAvailable(AvailableEnum.LimitOneR))
			{
				LaborEfficienciesTypes.Add(RS.LBR_EFF_REM_PRM_TXT, LaborEfficienciesParamType.RSR);
			}
			else
			{
				LaborEfficienciesTypes.Add(RS.LBR_EFF_RSR_PRM_TXT, LaborEfficienciesParamType.RSR);
			}
			LaborEfficienciesTypes.Add(RS.LBR_EFF_NC_PRM_TXT, LaborEfficienciesParamType.New);
			
			// Index 0 is recoverable and index 1 non-recoverable, matching the mapping in
			// SelectedDepreciation.
			DepreciationChoices = new ObservableCollection<string>
			{
				RS.DEPR_RECOVERABLE, RS.DEPR_NON_RECOVERABLE
			};
			
			// A throwaway doc is built only to read its display texts.
			EnumDbUIList<DeprecType> deprecDisplays = new ProjDefaultsDoc().DeprecTypeList;
			// The order of these entries defines the indexes used by DepreciateByChoice, e.g. 2
			// selects PercentageEQ.
			DepreciateByChoices = new ObservableCollection<DictionaryEntry>
			{
				new DictionaryEntry(DeprecType.Amount, deprecDisplays.GetDisplayText(DeprecType.Amount)),
				new DictionaryEntry(DeprecType.Percent, deprecDisplays.GetDisplayText(DeprecType.Percent)),
				new DictionaryEntry(DeprecType.PercentageEQ, deprecDisplays.GetDisplayText(DeprecType.PercentageEQ))
			};
		}

		/// <summary>
		/// Brings the doc's tags in line with the pane: it drops valueless tags, renames the rest
		/// in place, joins them into one '^'-separated string and rebuilds the doc's TagCollection.
		/// </summary>
		public void UpdatePaneModelInformation()
		{
			if (PaneModel == null)
				return;

			if (PaneModel.HasValuelessTag)
				PaneModel.RemoveValuelessTags();
			if (PaneModel.CurrentTags == null)
				return;

			// Each rename changes the pane's own Tag objects, not copies.
			foreach (Tag tag in PaneModel.CurrentTags)
				tag.Name = Xm8State.Translator.TagTypeDescFromDisplay(tag.Name);

			// Tags A, B, C fold as "" then "A", then "A^B", then "A^B^C". A null tag returns "",
			// which discards everything joined before it.
			string xml = PaneModel.CurrentTags.Aggregate("", (s, t) =>
			
			{
				if (s != null)
					s = s.Length == 0 ? "" : (s + '^');
				
				if (t != null)
					return s + (t);
				else
					return "";
			}
			
			);

			_currentDoc.Tags = new TagCollection(xml);

			// The flag is true whenever CompareTo reports any difference from the snapshot's tags.
			_changeFlags.TagsChanged = 0 != _currentDoc.Tags.CompareTo(_origDoc.Tags);
		}

		/// <summary>
		/// Exposed as object, so callers cast it back to ProjectDefaultsChangeFlags.
		/// </summary>
		public object ChangeFlags
		{
			get { return _changeFlags; }
		}

		/// <summary>
		/// The profile list arrives asynchronously through onComplete.
		/// </summary>
		void GetPriceListProfileFilter(Action<IEnumerable<string>> onComplete)
		{
			Xm8State.GetPriceListProfilesAsync(true, onComplete);
		}

		#region Properties

		public TagPaneModel PaneModel { get; set; }

		public bool Enabled { get; set; }

		public string PriceList
		{
			get { return _currentDoc.PriceList; }
			set
			{
				_currentDoc.PriceList = value;
				_changeFlags.PriceListChanged = _origDoc.PriceList != value;
			}
		}

		/// <summary>
		/// Inverse of ZipCodeMatching. The flag compares the two doc values rather than the
		/// incoming bool.
		/// </summary>
		public bool HasDefaultPriceList
		{
			get { return !_currentDoc.ZipCodeMatching; }
			set
			{
				_currentDoc.ZipCodeMatching = !value;
				_changeFlags.ZipCodeMatchingChanged = !(_origDoc.ZipCodeMatching == _currentDoc.ZipCodeMatching);
			}
		}

		public string TaxJurisdiction
		{
			get { return _currentDoc.PriceListJurisdiction; }
			set
			{
				_currentDoc.PriceListJurisdiction = value;
				_changeFlags.TaxJurisdictionChanged = _origDoc.PriceListJurisdiction != value;
			}
		}

		/// <summary>
		/// The doc stores the exact code and the UI sees display text. The change test compares
		/// codes, so two display strings that map to the same code count as unchanged.
		/// </summary>
		public string PriceListFilter
		{
			get
			{
				return Xm8State.Translator.PLFilterExactCodeToDisplay(_currentDoc.PriceListFilter);
			}
			set
			{
				var newValue = Xm8State.Translator.PLFilterExactCodeFromDisplay(value);
				_currentDoc.PriceListFilter = newValue;
				_changeFlags.PriceListFilterChanged = _origDoc.PriceListFilter != newValue;
			}
		}

		internal Dictionary<string, LaborEfficienciesParamType> LaborEfficienciesTypes { get; private set; }

		/// <summary>
		/// The doc holds the standard form, so both directions convert, and the flag compares
		/// standard values.
		/// </summary>
		public LaborEfficienciesParamType SelectedLaborEfficiency
		{
			get { return LaborEfficienciesParam.ConvertStdToParam(_currentDoc.LaborEfficienciesType); }
			set
			{
				_currentDoc.LaborEfficienciesType = LaborEfficienciesParam.ConvertParamToStd(value);
				_changeFlags.SelectedLaborEfficiencyChanged = !(_origDoc.LaborEfficienciesType == _currentDoc.LaborEfficienciesType);
			}
		}

		public bool ApplyLaborMinimums
		{
			get { return _currentDoc.ApplyLaborMinimums; }
			set
			{
				_currentDoc.ApplyLaborMinimums = value;
				_changeFlags.ApplyLaborMinimumsChanged = !(_origDoc.ApplyLaborMinimums == value);
			}
		}

		public LCMChoice LaborCostModel
		{
			get { return _currentDoc.LaborCostModel; }
		}

		public bool ZipCodeMatchingVisible
		{
			get { return tempTest; }
		}

		/// <summary>
		/// A null or empty price list disables the tax jurisdiction field.
		/// </summary>
		public bool TaxJurisdictionEnabled
		{
			get { return string.IsNullOrEmpty(PriceList) == false; }
		}

		public ObservableCollection<string> DepreciationChoices
		{
			get; private set;
		}

		/// <summary>
		/// Reads 0 for recoverable and 1 otherwise. Any written value other than 0, e.g. 1 or 5,
		/// means non-recoverable.
		/// </summary>
		public int SelectedDepreciation
		{
			get { return _currentDoc.DepreciateRecover ? 0 : 1; }
			set
			{
				_currentDoc.DepreciateRecover = value == 0;
				_changeFlags.DepreciateRecoverChanged = !(_origDoc.DepreciateRecover == _currentDoc.DepreciateRecover);
			}
		}

		public ObservableCollection<DictionaryEntry> DepreciateByChoices
		{
			get;
			private set;
		}

		/// <summary>
		/// The getter returns the index of the entry whose key matches the doc, or -1 when none
		/// does, and 0 once CleanUp has cleared the list. The setter uses the value directly as a
		/// list index.
		/// </summary>
		public int DepreciateByChoice
		{
			get
			{
				if (DepreciateByChoices != null)
				{
					var choice = DepreciateByChoices.FirstOrDefault(c => (DeprecType)c.Key == DeprecTypeComboValue);
					return DepreciateByChoices.IndexOf(choice);
				}
				return 0;
			}
			set
			{
				_currentDoc.DepreciateBy = (DeprecType)DepreciateByChoices[value].Key;
				_changeFlags.DepreciateByChanged = !(_origDoc.DepreciateBy == _currentDoc.DepreciateBy);
			}
		}
		/// <summary>
		/// Setting it does nothing when the list is null; otherwise it routes through
		/// DepreciateByChoice, which also updates the flag.
		/// </summary>
		DeprecType DeprecTypeComboValue
		{
			get { return _currentDoc.DepreciateBy; }
			set
			{
				if (DepreciateByChoices != null)
				{
					var choice = DepreciateByChoices.FirstOrDefault(c => (DeprecType)c.Key == value);
					DepreciateByChoice = DepreciateByChoices.IndexOf(choice);
				}
			}
		}

		public bool DepreciationDefaultVisible
		{
			get
			{
				return IsAvailable(AvailableEnum.DepreciationDefault) && IsAvailable(AvailableEnum.Depreciation);
			}
		}

		public bool MarginOrMarkUpVisible
		{
			get
			{
				return IsAvailable(AvailableEnum.MarginMarkup);
			}
		}
		public bool UseMargin
		{
			get { return _currentDoc.IsMargin; }
			set
			{
				_currentDoc.IsMargin = value;
				_changeFlags.UseMarginChanged = !(_origDoc.IsMargin == value);
			}
		}
		/// <summary>
		/// Reads PriceList.Length, so PriceList must be non-null here and in
		/// MarkupCatSpecificEnabled.
		/// </summary>
		public bool MarginCatSpecificEnabled
		{
			get
			{
				return UseMargin && MarginOrMarkUpVisible && PriceList.Length > 0;
			}
		}
		public bool MarkupCatSpecificEnabled
		{
			get 
			{
				return !UseMargin && MarginOrMarkUpVisible && PriceList.Length > 0;
			}
		}

		public double Margin
		{
			get { return _currentDoc.Margin; }
			set 
			{
				_currentDoc.Margin = value;
				// Uses CompareDoubles rather than ==, so the flag follows that method's notion of
				// equality.
				_changeFlags.MarginChanged = !(0 == SysMath.CompareDoubles(_origDoc.Margin, value));
			}
		}
		public double Markup
		{
			get { return _currentDoc.Markup; }
			set
			{
				_currentDoc.Markup = value;
				_changeFlags.MarkupChanged = !(0 == SysMath.CompareDoubles(_origDoc.Markup, value));
			}
		}

		/// <summary>
		/// Needs all three cached flags, while reads and writes of overhead and profit check only
		/// two of them.
		/// </summary>
		public bool OpDefaultEnabled
		{
			get
			{
				return _availOPDefaultModification
					&& _availOPDefault 
					&& _availOverheadAndProfit;
			}
		}

		public bool DefaultOpVisible
		{
			get { return _availOverheadAndProfit && !MarginOrMarkUpVisible; }
		}

		/// <summary>
		/// Without both OPDefault and OverheadAndProfit, reads return 0 and writes are dropped,
		/// leaving the doc and flag untouched. ProfitPercent and CumulativeOp follow the same rule.
		/// </summary>
		public double OverheadPercent
		{
			get
			{ 
				if (!_availOPDefault || !_availOverheadAndProfit)
					return 0;
				return _currentDoc.Overhead;
			}
			set 
			{
				if (_availOPDefault && _availOverheadAndProfit)
				{
					_currentDoc.Overhead = value;
					_changeFlags.OverheadPctChanged = !(0 == SysMath.CompareDoubles(_origDoc.Overhead, value));
				}
			}
		}

		public double ProfitPercent
		{
			get
			{
				if (!_availOPDefault || !_availOverheadAndProfit)
					return 0;
				return _currentDoc.Profit;
			}
			set
			{
				if (_availOPDefault && _availOverheadAndProfit)
				{
					_currentDoc.Profit = value;
					_changeFlags.ProfitPctChanged = !(0 == SysMath.CompareDoubles(_origDoc.Profit, value));
				}
			}
		}

		public bool CumulativeOp
		{
			get
			{
				return _availOPDefault && _availOverheadAndProfit && _currentDoc.CumulativeOP;
			}
			set
			{
				if (_availOPDefault && _availOverheadAndProfit)
				{
					_currentDoc.CumulativeOP = value;
					_changeFlags.CumulativeOPChanged = !(_origDoc.CumulativeOP == value);
				}
			}
		}

		/// <summary>
		/// True clears Activity. False keeps any existing activity, or else stores
		/// ActivityChoices[0].Act; e.g. an empty activity set to false takes the first choice.
		/// Either way the flag compares strings with the snapshot.
		/// </summary>
		public bool UsePriceListDefaults
		{
			get { return _usePriceListDefaults; }
			set
			{
				_usePriceListDefaults = value;
				if (value)
					_currentDoc.Activity = string.Empty;
				else
					_currentDoc.Activity = !String.IsNullOrEmpty(_currentDoc.Activity) ? _currentDoc.Activity : ActivityChoices[0].Act;

				_changeFlags.DefaultActivityChanged = (_origDoc.Activity != _currentDoc.Activity);
			}
		}

		public List<ActivityInfo> ActivityChoices { get; private set; }

		/// <summary>
		/// Reports an empty activity as null. Writing null clears Activity but leaves HasBeenSet as
		/// it was.
		/// </summary>
		[CanBeNull]
		internal string SelectedActivity
		{
			get
			{
				if (!string.IsNullOrEmpty(_currentDoc.Activity))
					return _currentDoc.Activity;
				return null;
			}
			set
			{
				if (value == null)
				{
					_currentDoc.Activity = string.Empty;
				}
				else
				{
					// A blank value stores ActivityChoices[0], any other value is stored as given;
					// it marks the doc as set either way.
					_currentDoc.Activity = !String.IsNullOrEmpty(value) ? value : ActivityChoices[0].Act;
					_currentDoc.HasBeenSet = true;
				}
				_changeFlags.DefaultActivityChanged = (_origDoc.Activity != _currentDoc.Activity);
			}
		}

		public string CompanyHeader
		{
			get { return _currentDoc.CompanyHeader; }
			set
			{
				_currentDoc.CompanyHeader = value;
				_changeFlags.CompanyHeaderChanged = _origDoc.CompanyHeader != value;
			}
		}

		public string ClaimRep
		{
			get { return _currentDoc.ClaimRep; }
			set
			{
				_currentDoc.ClaimRep = value;
				_changeFlags.ClaimRepChanged = _origDoc.ClaimRep != value;
			}
		}

		public string Reference
		{
			get { return _currentDoc.Reference; }
			set
			{
				_currentDoc.Reference = value;
				_changeFlags.ReferenceChanged = _origDoc.Reference != value;
			}
		}

		public string Contractor
		{
			get { return _currentDoc.Contractor; }
			set
			{
				_currentDoc.Contractor = value;
				_changeFlags.ContractorChanged = _origDoc.Contractor != value;
			}
		}

		public bool CatastropheCodeRequired
		{
			get { return _currentDoc.CatastropheRequired; }
			set
			{
				_currentDoc.CatastropheRequired = value;
				_changeFlags.CatastropheCodeRequiredChanged = !(_origDoc.CatastropheRequired == value);
			}
		}

		public bool InsideClaimHandler
		{
			get { return _currentDoc.InsideClaimHandler; }
			set
			{
				_currentDoc.InsideClaimHandler = value;
				_changeFlags.InsideClaimHandlerChanged = !(_origDoc.InsideClaimHandler == value);
			}
		}

		public bool InsideRep
		{
			get { return _currentDoc.InsideRep; }
			set
			{
				_currentDoc.InsideRep = value;
				_changeFlags.InsideRepChanged = !(_origDoc.InsideRep == value);
			}
		}

		public bool IncludeAdvancePayments
		{
			get { return _currentDoc.IncludeAdvancePayments; }
			set
			{
				_currentDoc.IncludeAdvancePayments = value;
				_changeFlags.IncludeAdvPaymentsChanged = !(_origDoc.IncludeAdvancePayments == value);
			}
		}

		/// <summary>
		/// Inverse of DoNotPreserveOrigItemDesc; the flag compares the stored inverted values.
		/// </summary>
		public bool PreserveItemDescription
		{
			get { return !_currentDoc.DoNotPreserveOrigItemDesc; }
			set
			{
				_currentDoc.DoNotPreserveOrigItemDesc = !value;
				_changeFlags.PreserveItemDescChanged = !(_origDoc.DoNotPreserveOrigItemDesc == _currentDoc.DoNotPreserveOrigItemDesc);
			}
		}

		public bool DistributeMarketConditions
		{
			get { return _currentDoc.ApportionSoftCosts; }
			set
			{
				_currentDoc.ApportionSoftCosts = value;
				_changeFlags.DistributeMarketConditionsChanged = !(_origDoc.ApportionSoftCosts == value);
			}
		}

		public bool InspectionNotPerformed
		{
			get { return _currentDoc.InspectionNotPerformed; }
			set
			{
				_currentDoc.InspectionNotPerformed = value;
				_changeFlags.InspectionNotPerformedChanged = !(_origDoc.InspectionNotPerformed == value);
			}
		}

		public bool PromptPayAcvOnComplete
		{
			get { return _currentDoc.PromptPayAcvOnComplete; }
			set
			{
				_currentDoc.PromptPayAcvOnComplete = value;
				_changeFlags.PromptPayAcvOnCompleteChanged = !(_origDoc.PromptPayAcvOnComplete == value);
			}
		}

		/// <summary>
		/// Maps to the doc's BackupInterval field.
		/// </summary>
		public int SaveInterval
		{
			get { return _currentDoc.BackupInterval; }
			set
			{
				_currentDoc.BackupInterval = value;
				_changeFlags.SaveIntervalChanged = !(_origDoc.BackupInterval == value);
			}
		}

		/// <summary>
		/// Shown for system settings even when the ClaimRep feature is unavailable.
		/// </summary>
		public bool ClaimRepVisible
		{
			get { return IsAvailable(AvailableEnum.ClaimRep) || _isSystem; }
		}

		public bool ReferenceVisible
		{
			get { return IsAvailable(AvailableEnum.Reference); }
		}

		public bool ContractorVisible
		{
			get { return IsAvailable(AvailableEnum.Contractor); }
		}

		public bool CatastropheCodeRequiredVisible
		{
			get { return IsAvailable(AvailableEnum.CatastropheCode); }
		}

		public bool InsideClaimHandlerVisible
		{
			get { return IsAvailable(AvailableEnum.InsideClaimHandler); }
		}

		public bool InsideRepVisible
		{
			get { return IsAvailable(AvailableEnum.InsideRep); }
		}

		public bool IncludeAdvancePaymentsVisible
		{
			get { return IsAvailable(AvailableEnum.IncludeAdvPayments); }
		}

		public bool InspectionNotPerformedVisible
		{
			get { return IsAvailable(AvailableEnum.ProjectWithoutInspection); }
		}

		public bool PreserveItemDescriptionVisible
		{
			get
			{
				return IsAvailable(AvailableEnum.NewLineItemDesc)
				&& IsAvailable(AvailableEnum.QualityControl);
			}
		}

		public bool LineItemTagsVisible
		{
			get { return IsAvailable(AvailableEnum.ShowLineItemTags); }
		}

		/// <summary>
		/// Refreshes from the pane only when the tag counts differ. It reads PaneModel.Tags, so it
		/// needs a pane built at construction that CleanUp has not yet cleared.
		/// </summary>
		public TagCollection LineItemTags
		{
			get
			{
				if (_currentDoc.Tags.NumTags != PaneModel.Tags.Count)
				{
					UpdatePaneModelInformation();
				}
				return _currentDoc.Tags;
			}
		}

		public bool ShowTags
		{
			get { return !_currentDoc.TagsTurnedOff; }
			set
			{
				_currentDoc.TagsTurnedOff = !value;
				_changeFlags.ShowTagsChanged = !(_origDoc.TagsTurnedOff == _currentDoc.TagsTurnedOff);
			}
		}

		/// <summary>
		/// Writing false stores Homeowner, so any other stored value reads false and becomes
		/// Homeowner on the next write.
		/// </summary>
		public bool RepairedByContractor
		{
			get { return _currentDoc.RepairedByPreferenceDefault == RepairedBy.Contractor; }
			set
			{
				_currentDoc.RepairedByPreferenceDefault = value ? RepairedBy.Contractor : RepairedBy.Homeowner;
				_changeFlags.RepairedByChanged = !(_origDoc.RepairedByPreferenceDefault == _currentDoc.RepairedByPreferenceDefault);
			}
		}

		public bool RepairedByVisible
		{
			get { return IsAvailable(AvailableEnum.RepairedBy); }
		}

		public bool AerialImageryDownloadVisible
		{
			get { return IsAvailable(AvailableEnum.AerialImageryDownload) && !Xm8State.IsXactContentsOnline; }
		}

		internal bool AutoDownloadAerialImages
		{
			get { return _currentDoc.AutoDownloadAerialImages; }
			set
			{
				_currentDoc.AutoDownloadAerialImages = value;
				_changeFlags.AutoDownloadAerialImagesChanged = !(_origDoc.AutoDownloadAerialImages == value);
			}
		}

		internal bool UseGeoCodeDownloadAerialImages
		{
			get { return _currentDoc.UseGeoCodeDownloadAerialImages; }
			set
			{
				_currentDoc.UseGeoCodeDownloadAerialImages = value;
				_changeFlags.GeoCodeDownloadAerialImagesChanged = !(_origDoc.UseGeoCodeDownloadAerialImages == value);
			}
		}

		public bool AerialSketchHelpVisible
		{
			get { return !Xm8State.IsXactContentsOnline; }
		}

		internal bool ShowAerialSketchHelp
		{
			get { return _currentDoc.ShowAerialSketchHelp; }
			set
			{
				_currentDoc.ShowAerialSketchHelp = value;
				_changeFlags.ShowAerialSketchHelpChanged = !(_origDoc.ShowAerialSketchHelp == value);
			}
		}

		/// <summary>
		/// Kept outside the doc and its flags. A user-data record for the current user and build
		/// version means unchecked. Checking deletes that record and unchecking adds it, both
		/// immediately.
		/// </summary>
		public bool ShowNewFeaturesChecked
		{
			get { return !Xm8State.CoreTables.UserData.Exists(Xm8State.UserCode, UserDataType.PreferencesIndFile, BuildNo.EXE_VERSION); }
			set
			{
				if (value)
				{
					Xm8State.CoreTables.UserData.Delete(Xm8State.UserCode, UserDataType.PreferencesIndFile, BuildNo.EXE_VERSION);
				}
				else
				{
					Xm8State.CoreTables.UserData.AddOrUpdate(null, Xm8State.UserCode,
						UserDataType.PreferencesIndFile, BuildNo.EXE_VERSION, null, null);
				}
			}
		}

		public SettingsUserSet SelectedUser { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Captures PriceList at call time, so a later edit does not change which doc is looked up.
		/// </summary>
		internal void GetPLDoc(Action<PLDoc> onComplete)
		{
			var plCode = PriceList;

			GetPriceListProfileFilter(
				list =>
					Xm8State.Xm8Tables.PriceList.SelectDocIfExists(plCode, list.ToList(),
						(doc, error) =>
						{
							// A failed lookup does not reach the callback; a missing doc reaches
							// it as null with an empty error.
							if (string.IsNullOrEmpty(error) && onComplete != null)
								onComplete(doc);
						})
				);
		}

		/// <summary>
		/// Later reads of DepreciateByChoice return 0, and code that indexes these lists or reads
		/// PaneModel must not run after this.
		/// </summary>
		internal void CleanUp()
		{
			LaborEfficienciesTypes = null;
			PaneModel = null;
			DepreciateByChoices = null;
			DepreciationChoices = null;
			ActivityChoices = null;
		}

		#endregion
	}
}
