/*
 * Backs one editable line of a coverage grid with bindable properties over a CoverageDoc and the
 * estimate data ED. Each setter passes the edit to a private Save method, which writes the
 * document only when the value differs and the governing feature is available. On success the
 * setter marks ED changed (unless SuppressChanges is set), raises PropertyChanged and may invoke
 * one of the public Action callbacks so the owner can react. Deductible and policy limit choices
 * can link this coverage to another coverage by ID, which changes which fields show. The owner
 * fills the choice lists through the Add/Clear methods and calls CleanUpCoverageRow to unhook any
 * coverage dialogs opened from the row.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;

#endregion

namespace Ixrerio.MP.EWD.Model
{
	////A coverage row will remind you of the cells of a spread sheet
	public class CoverageRow : INotifyPropertyChanged
	{
		#region Delegates

		/// <summary>
		/// Signature of the private close notification that CleanUpCoverageRow raises.
		/// </summary>
		public delegate void ClosedEventHandler();

		#endregion

		#region Public Events

		/// <summary>
		/// Called with this row after a coverage selection is saved, and after the coverage dialog
		/// closes by OK or Cancel.
		/// </summary>
		public Action<CoverageRow> CoverageIndexChanged;

		public event PropertyChangedEventHandler PropertyChanged;

		public Action DeductibleChoiceIndexChanged;

		/// <summary>
		/// Invoked after a policy limit choice is applied and also after a co-insurance change is
		/// saved.
		/// </summary>
		public Action PolicyLimitChoiceIndexChanged;

		/// <summary>
		/// Receives the row and the site text it had before the change.
		/// </summary>
		public Action<CoverageRow, string> CoverageSiteChanged;

		/// <summary>
		/// Receives the presenter built by CoverageSLActionClick; it is invoked without a null
		/// check, so it must be assigned before CoverageSLCommand runs.
		/// </summary>
		public Action<CoverageSLPresenter> CoverageSLAction;

		/// <summary>
		/// Receives a coverage ID and its factor: this row's own after a factor edit, or the linked
		/// coverage's after a shared policy limit choice.
		/// </summary>
		public Action<int, int> CoverageFactorChanged;
		
		public Action CoverageLimitChanged;

		#endregion

		#region Private Events

		/// <summary>
		/// Holds one unhook handler per coverage dialog opened from this row; CleanUpCoverageRow
		/// runs them and then drops them.
		/// </summary>
		private event ClosedEventHandler CoverageRowClosed;

		#endregion

		#region Commands

		public ICommand CoverageSLCommand { get; set; }

		/// <summary>
		/// Both lost-focus commands write audit entries; the Deductible and FactorValue setters
		/// never audit.
		/// </summary>
		public ICommand DeductibleLostFocus { get; set; }
		public ICommand FactorLostFocus { get; set; }

		#endregion

		#region Private Variables

		private int _coverageSelIndex;

		private bool _removeLinkEnabled = true;

		private int _applyToSelectedIndex;

		/// <summary>
		/// While one of these is set by an Add/Remove/Clear method, the matching selected-index
		/// setter ignores any write.
		/// </summary>
		private bool _updatingCoverageItems = false;
		private bool _updatingDeductibleChoices = false;
		private bool _updatingPolicyLimitChoices = false;

		private int _deductibleChoiceSelectedIndex = 0;
		private int _policyLimitChoiceSelectedIndex = 0;
		private bool _isReadOnly;
		private string _sharedDeductibleCoverage;
		private string _sharedPolicyLimitCoverage;
		private readonly bool _isInspectionMode;

		/// <summary>
		/// The value most recently audited, used as the "from" side of the next audit entry.
		/// </summary>
		private double _lastAuditDeductible = 0;
		private double _lastAuditFactor = 0;

		#region Private Fields

		private CoverageDoc _coverageDoc;

		#endregion

		#endregion

		#region Constructors

		public CoverageRow(CoverageDoc coverageDoc, EstData estData, bool isLossOfUseRow, bool isInspectionMode, bool suppressChanges = false)
		{
			SuppressChanges = suppressChanges;
			// A null estData makes the row read-only, but most members still dereference ED.
			_isReadOnly = estData == null || estData.IsReadOnlyStatus();
			_isInspectionMode = isInspectionMode;
			Coverage = coverageDoc;
			ED = estData;
			IsLossOfUseRow = isLossOfUseRow;

			// Audit baselines start at the loaded values, so the first lost-focus entry runs from
			// the value the row was built with.
			_lastAuditDeductible = Coverage.Deductible;
			_lastAuditFactor = Coverage.Factor;
			// Only CoverageItems is created here; DeductibleChoices and PolicyLimitChoices must be
			// assigned before their Add or Clear methods are called.
			CoverageItems = new ObservableCollection<CoverageItem>();
			CoverageSLCommand = new Core.Sys.RelayCommand(CoverageSLActionClick);
			DeductibleLostFocus = new Core.Sys.RelayCommand(DoDeductibleAuditTrail);
			FactorLostFocus = new Core.Sys.RelayCommand(DoFactorAuditTrail);
		}

		#endregion

		/// <summary>
		/// When true, edits still reach the document and raise notifications, but ED.Changed is
		/// left untouched.
		/// </summary>
		public bool SuppressChanges { get; set; }

		#region Public Properties

		public CoverageDoc Coverage
		{
			get
			{
				return _coverageDoc;
			}
			set
			{
				if (value != _coverageDoc)
				{
					_coverageDoc = value;
					OnChange("Coverage");
				}
			}
		}

		public EstData ED { get; set; }

		public ObservableCollection<CoverageItem> CoverageItems { get; set; }

		public ObservableCollection<string> ApplyToItems { get; set; }

		public bool IsLossOfUseRow { get; set; }

		public ObservableCollection<DeductibleChoice> DeductibleChoices { get; set; }

		public ObservableCollection<PolicyLimitChoice> PolicyLimitChoices { get; set; }

		public bool NeedToUpdateFavoriteCoveragesList { get; set; }

		#endregion

		#region More Properties that Could Perhaps be Moved to the ViewModel
		
        /// <summary>
        /// Changing the read-only flag re-raises the option text and the enable and visibility
        /// flags that read _isReadOnly.
        /// </summary>
        public bool IsReadyOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;

                OnChange("OptionsText");
                OnChange("IsRemoveVisible");
                OnChange("IsCoverageSelectionEnabled");
                OnChange("IsCoverageEnabled");
                OnChange("IsSiteEnabled");
                OnChange("IsCoInsEnabled");
                OnChange("IsLossOfUseEnabled");

            }
        }

		public string SharedDeductibleCoverage
		{
			get { return _sharedDeductibleCoverage; }
			set
			{
				_sharedDeductibleCoverage = value;
				OnChange("SharedDeductibleCoverage");
			}
		}
		
		public string SharedPolicyLimitCoverage
		{
			get { return _sharedPolicyLimitCoverage; }
			set
			{
				_sharedPolicyLimitCoverage = value;
				OnChange("SharedPolicyLimitCoverage");
			}
		}

		public int CoverageSelIndex
		{
			get
			{
				return _coverageSelIndex;
			}
			set
			{
				// Writes that arrive while CoverageItems is being edited are dropped, so a
				// selection reset caused by the list change cannot rename the coverage.
				if (!_updatingCoverageItems)
				{
					_coverageSelIndex = value;
					OnChange("CoverageSelIndex");
					OnChange("Coverage");
					OnChange("SublimitAdditionalCoveragesToolTipText");
					OnChange("IsSublimitAdditionalCoveragesToolTipVisible");
					// Notifications go out before the save. Only a real coverage change refreshes
					// the enable flags, flags ED and calls CoverageIndexChanged; -1 or an index
					// past the list is stored but changes nothing else.
					if (SaveCoverageChange(value))
					{
						UpdateEnableDisable();
						EstDataChanged(true);

						if (CoverageIndexChanged != null)
							CoverageIndexChanged(this);
					}
				}
			}
		}

		public int DeductibleChoicesSelectedIndex
		{
			get
			{
				return _deductibleChoiceSelectedIndex;
			}
			set
			{
				// As with coverage selection, writes made while the choice list is being filled or
				// cleared are ignored.
				if (!_updatingDeductibleChoices)
				{
					_deductibleChoiceSelectedIndex = value;
					OnChange("DeductibleChoicesSelectedIndex");
					HandleDeductibleComboBoxChanged();
				}
			}
		}

		public int PolicyLimitChoicesSelectedIndex
		{
			get
			{
				return _policyLimitChoiceSelectedIndex;
			}
			set
			{
				if (!_updatingPolicyLimitChoices)
				{
					_policyLimitChoiceSelectedIndex = value;
					OnChange("PolicyLimitChoicesSelectedIndex");
					HandlePolicyLimitComboBoxChanged();
				}
			}
		}

		/// <summary>
		/// Fixed bounds exposed for binding; no setter in this class checks values against them.
		/// </summary>
		public int MaxCoverageSiteLength
		{
			get
			{
				return 21;
			}
		}

		public int MaxCoInsValue
		{
			get
			{
				return 100;
			}
		}

		public int MaxCoverageFactorValue
		{
			get
			{
				return 100;
			}
		}

		public string Site
		{
			get
			{
				return Coverage.Site;
			}
			set
			{
				// The old site is captured before saving so CoverageSiteChanged can report what
				// the row had before.
				string oldSite = Coverage.Site;
				if (SaveSite(value))
				{
					EstDataChanged(true);
					OnChange("Site");

					if (CoverageSiteChanged != null)
						CoverageSiteChanged(this, oldSite);
				}
			}
		}
		
		public double PolicyLimit
		{
			get
			{
				// A loss-of-use row reads and writes the estimate-level loss-of-use limit instead
				// of its CoverageDoc.
				if (IsLossOfUseRow)
				{
					return LossOfUsePolicyLimit;
				}

				// The shown limit comes from ED.GetPolicyLimitAmount, and SavePolicyLimit compares
				// against that same amount, so a set equal to it is a no-op.
				return ED.GetPolicyLimitAmount(Coverage);
			}
			set
			{
				if (IsLossOfUseRow)
				{
					LossOfUsePolicyLimit = value;
				}
				else
				{
					if (SavePolicyLimit(value))
					{
						EstDataChanged(true);
						Core.Sys.SysAction.RunAction(CoverageLimitChanged);
						OnChange("PolicyLimit");					
					}
				}
			}
		}

		public double Deductible
		{
			get
			{
				return Coverage.Deductible;
			}
			set
			{
				// Passing false saves without auditing; the DeductibleLostFocus command writes the
				// audit entry later.
				if (SaveDeductible(value, false))
				{
					EstDataChanged(true);
					OnChange("Deductible");
				}
			}
		}

		public int ApplyToSelectedIndex
		{
			get
			{
				return _applyToSelectedIndex;
			}
			set
			{
				if (SaveApplyTo(value))
				{
					EstDataChanged(true);
					OnChange("ApplyToSelectedIndex");
				}
			}
		}

		public int CoInsValue
		{
			get 
			{ 
				return Coverage.CoInsurancePercent; 
			}
			set
			{
				if (SaveCoInsurance(value))
				{
					EstDataChanged(true);
					OnChange("CoInsValue");

					// Co-insurance edits reuse the policy limit callback so the owner reacts as it
					// does to a limit choice.
					if (PolicyLimitChoiceIndexChanged != null)
						PolicyLimitChoiceIndexChanged();
				}
			} 
		}

		public int FactorValue
		{
			get
			{
				return Coverage.Factor;
			}
			set
			{
				// SaveFactor already flags ED itself before returning true.
				if (SaveFactor(value, false))
				{
					EstDataChanged(true);
					OnChange("FactorValue");

					if (CoverageFactorChanged != null)
						CoverageFactorChanged(Coverage.ID, Coverage.Factor);
				}
			}
		}

		public double ReserveAmount
		{
			get
			{
				if (IsLossOfUseRow)
				{
					return LossOfUseReserve;
				}

				return Coverage.ReserveAmount;
			}
			set
			{
				if (IsLossOfUseRow)
				{
					LossOfUseReserve = value;
				}
				else
				{
					if (SaveReserve(value))
					{
						EstDataChanged(true);
						OnChange("ReserveAmount");
					}
				}
			}
		}

		/// <summary>
		/// Shared across the estimate and stored on ED's coverage collection, not on this row's
		/// CoverageDoc.
		/// </summary>
		public double LossOfUsePolicyLimit
		{
			get
			{
				return ED.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit;
			}
			set
			{
				if (SaveLossOfUsePolicyLimit(value))
				{
					EstDataChanged(true);
					OnChange("LossOfUsePolicyLimit");
				}
			}
		}

		public double LossOfUseReserve
		{
			get
			{
				return ED.Adm.CoverageLossInfo.Coverages.LossOfUseReserve;
			}
			set
			{
				if (SaveLossOfUseReserve(value))
				{
					EstDataChanged(true);
					OnChange("LossOfUseReserve");
				}
			}
		}

		public string OptionsText
		{
			get
			{
				if (!_isReadOnly)
				{
					// Shows the edit text once the coverage has sublimits or additional associated
					// coverages, otherwise the add text; read-only rows always get the view text.
					if (Coverage.SubLimits.Count > 0 || ED.Adm.CoverageLossInfo.Coverages.HasAdditionalAssocCov(Coverage.ID))
						return RS.OPTIONS_EDIT;

					return RS.OPTIONS_ADD;
				}

				return RS.OPTIONS_VIEW;
			}
		}

		public string RemoveText
		{
			get
			{
				return RS.REMOVE;
			}
		}

		public bool RemoveLinkEnabled
		{
			get { return _removeLinkEnabled; }
			set { _removeLinkEnabled = value; OnChange("RemoveLinkEnabled"); }
		}

		public bool IsSharedDeductibleCoverageVisible
		{
			// A positive ID links this deductible to another coverage; 0 means the row's own
			// amount, which is the only case where IsDeductibleVisible shows the amount field.
			get { return Coverage.SharedDeductibleRefID > 0; }
		}

		public bool IsDeductibleChoicesVisible
		{
			get { return !IsLossOfUseRow; }
		}

		public bool IsSharedPolicyLimitCoverageVisible
		{
			get { return Coverage.SharedLimitRefID > 0; }
		}

		public bool IsPolicyLimitChoicesVisible
		{
            get { return !IsLossOfUseRow; }
 		}

		public bool IsSiteVisible
		{
			get { return !IsLossOfUseRow; }
		}

		public bool IsDeductibleVisible 
		{
			get { return !IsLossOfUseRow && (Coverage.SharedDeductibleRefID == 0); }
		}

		public bool IsPolicyLimitVisible
		{
			get { return !IsLossOfUseRow && (Coverage.SharedLimitRefID == 0); }
		}

		public bool IsApplyToVisible
		{
			get { return !IsLossOfUseRow; }
		}

		public bool IsCoInsVisible
		{
            get { return !IsLossOfUseRow; }
		}

		public bool IsFactorVisible
		{
			get { return !IsLossOfUseRow; }
		}

		public bool IsOptionsVisible
		{
			get { return !IsLossOfUseRow; }
		}

		public bool IsRemoveVisible
		{
			get { return !_isReadOnly && !IsLossOfUseRow; }
		}

		public bool IsCoverageSelectionEnabled 
		{ 
			get { return !_isReadOnly && !IsLossOfUseRow; }
		}

		public bool IsCoverageEnabled
		{ 
			// Fields stay disabled until the coverage has a name.
			get { return !_isReadOnly && !string.IsNullOrEmpty(Coverage.Name); }
		}

		public bool IsSiteEnabled
		{
			get { return !_isReadOnly && !IsLossOfUseRow; }
		}

		public bool IsCoInsEnabled
		{
			// Co-insurance also locks while ED reports that this coverage's ID shares a limit.
			get { return IsCoverageEnabled && !ED.Adm.CoverageLossInfo.Coverages.IsCoverageSharingLimit(Coverage.ID); }
		}

		public bool IsFactorEnabled
		{
			get { return IsCoverageEnabled && Coverage.SharedLimitRefID == 0; }
		}


		public bool IsLossOfUseEnabled
		{
			get { return !_isReadOnly; }
		}

		public bool IsOptionsEnabled
		{
			get { return !string.IsNullOrEmpty(Coverage.Name); }
		}

		public string SublimitAdditionalCoveragesToolTipText
		{
			get { return GetCoverageSublimitAdditionalCoverageToolTipText(); }
		}

		public bool IsSublimitAdditionalCoveragesToolTipVisible
		{
			get { return GetCoverageSublimitAdditionalCoverageToolTipText().Length > 0; }
		}

		/// <summary>
		/// Builds a sublimit section and then an additional-coverage section, each a header plus
		/// one indented line per item with currency-formatted single and aggregate amounts. A blank
		/// line separates the sections when both exist; with neither, the result is empty, which
		/// hides the tooltip.
		/// </summary>
		private string GetCoverageSublimitAdditionalCoverageToolTipText()
		{
			string toolTipText = string.Empty;
			SubLimitsDoc sublimits = Coverage.SubLimits;
			SubLimitDoc sublimitItem;
			CoverageDoc covItem;
			var cac = ED.Adm.CoverageLossInfo.Coverages;

			// GetFirst/GetNext walk the sublimits; the do-while runs only when a first item
			// exists.
			if (sublimits.GetFirst(out sublimitItem))
			{
				toolTipText += RS.SUBLIMIT + ":";
				do
				{
					toolTipText += "\r\n"
					               + "   \"" + ED.Translator.CoverageDescToDisplay(sublimitItem.Feature) + "\" " + RS.SINGLE + ": "
					               + sublimitItem.SingleAmount.ToString("c") + ", " + RS.AGGREGATE + ": "
					               + sublimitItem.AggregateAmount.ToString("c");
				} while (sublimits.GetNext(ref sublimitItem));
			}

			if (cac.GetFirstAdditionalCoverage(Coverage.ID, out covItem))
			{
				if (toolTipText.Length > 0)
				{
					toolTipText += "\r\n\r\n";
				}

				toolTipText += RS.ADDL_COVERAGE_COL + ":";
				do
				{
					toolTipText += "\r\n"
					               + "   \"" + ED.Translator.CoverageDescToDisplay(covItem.Name) + "\" " + RS.SINGLE + ": "
					               + covItem.AdditionalCoverageSingleItemLimit.ToString("c") +  ", " + RS.AGGREGATE + ": "
					               + covItem.PolicyLimit.ToString("c");
				} while (cac.GetNextAdditionalCoverage(Coverage.ID, ref covItem));
			}

			return toolTipText;
		}

        #endregion

		/// <summary>
		/// Central place that honours SuppressChanges; passing false never clears ED.Changed.
		/// </summary>
		private void EstDataChanged(bool changed)
		{
			if (changed && !SuppressChanges)
				ED.Changed = true;
		}

		private bool SaveSite(string site)
		{
			if (Coverage.Site != site)
			{
				Coverage.Site = site;
				return true;
			}
			else
			{
				return false;
			}
		}

		private bool SaveCoverageChange(int value)
		{
			// -1 or an index past the list means the selection was cancelled or points nowhere, so
			// nothing is saved.
			if (value >= CoverageItems.Count || value == -1)
				return false;		//We sent them somewhere bad, don't do anything. The user canceled the CoverageSL

			string coverageOptionsCode = CoverageItems[value].CoverageOptionsCode;
			if (!string.IsNullOrEmpty(coverageOptionsCode))
			{
				// A selection with an options code replaces the coverage only when the code
				// differs from the stored one; an item without a code is compared by its stored
				// name.
				if (Coverage.CoverageOptionsCode == null || string.Compare(Coverage.CoverageOptionsCode, coverageOptionsCode) != 0)
				{
					string part1;
					string part2;
					string part3;
					string part4;

					// Builds the stored name and returns the four parts, which are then saved
					// together with the code.
					Coverage.Name = CoverageOptionsDoc.GetCombinedCoverageNameEnglish(ED.CoverageOptions, coverageOptionsCode, out part1, out part2, out part3, 
																						out part4);

					Coverage.Type = Data.Coverage.GetTypeFromDescription(CoverageItems[value].Type);
					Coverage.SetCoverageOptionProperties(coverageOptionsCode, part1, part2, part3, part4);
					return true;
				}
			}
			else
			{
				// The item's display description is converted back to the stored description
				// before comparing with Coverage.Name.
				string newCov = ED.Xm8State.Translator.CoverageDescFromDisplay(CoverageItems[value].Description);
				if (string.Compare(Coverage.Name, newCov) != 0)
				{
					Coverage.Name = newCov;
					Coverage.Type = Data.Coverage.GetTypeFromDescription(CoverageItems[value].Type);
					Coverage.SetCoverageOptionProperties("", "", "", "", "");
					return true;
				}
			}
			return false;
		}
		
		private bool SavePolicyLimit(double policyLimit)
		{
			if (SysMath.CompareDoubles(ED.GetPolicyLimitAmount(Coverage), policyLimit) != 0)
			{
				Coverage.PolicyLimit = policyLimit;
				return true;
			}
			else
			{
				return false;
			}
		}

		private void DoDeductibleAuditTrail()
		{
			SaveDeductible(Coverage.Deductible, true);
		}

		/// <summary>
		/// Example: loaded at 500, the user enters 750 and the setter saves it unaudited; on lost
		/// focus this is called with 750, which equals the stored value, so the else branch logs
		/// 500 to 750 and the baseline becomes 750.
		/// </summary>
		private bool SaveDeductible(double deductible, bool WriteToAuditTrail)
		{
			// While this state is available, no deductible edit is saved or audited and the method
			// returns false.
			if (!ED.Xm8State.IsAvailable(AvailableEnum.CozyCoverageNoChanges))
			{
				// Any exception from the compare, audit or save is caught, and the method then
				// returns false.
				try
				{
					if (SysMath.CompareDoubles(Coverage.Deductible, deductible) != 0)
					{
						if (WriteToAuditTrail)
						{
							ED.ProjectAuditTrailFromTo(AuditType.Deductible, _lastAuditDeductible.ToString(), deductible.ToString(), extra1: Coverage.Name);
							_lastAuditDeductible = deductible;
						}
						Coverage.Deductible = deductible;
						return true;
					}
					else if (WriteToAuditTrail)
					{
						ED.ProjectAuditTrailFromTo(AuditType.Deductible, _lastAuditDeductible.ToString(), deductible.ToString(), extra1: Coverage.Name);
						_lastAuditDeductible = deductible;
					}
				}
				catch (Exception) {}
			}
			return false;
		}

		private bool SaveApplyTo(int selectedIndex)
		{
			// Indexes 0, 1 and 2 map to Building, Contents and BOTH; any other index leaves
			// ApplyTo as it was but is still stored and reported as saved.
			if (ED.Xm8State.IsAvailable(AvailableEnum.CoverageApplyTo))
			{
				switch (selectedIndex)
				{
					case 0:
						Coverage.ApplyTo = CovApplyTo.Building;
						break;
					case 1:
						Coverage.ApplyTo = CovApplyTo.Contents;
						break;
					case 2:
						Coverage.ApplyTo = CovApplyTo.BOTH;
						break;
				}
				_applyToSelectedIndex = selectedIndex;
				return true;
			}
			
			return false;
		}

		private bool SaveCoInsurance(int coIns)
		{
			if (ED.Xm8State.IsAvailable(AvailableEnum.CoverageChangeCoInsurance) && (Coverage.CoInsurancePercent != coIns))
			{
				Coverage.CoInsurancePercent = coIns;
				// Each saved co-insurance change is counted as a coverage edit in usage counts.
				Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.OpAdmCovEdit);
				return true;
			}
			return false;
		}

		private void DoFactorAuditTrail()
		{
			SaveFactor(Coverage.Factor, true);
		}

		private bool SaveFactor(int factor, bool WriteToAuditTrail)
		{
			if (ED.Xm8State.IsAvailable(AvailableEnum.CoverageChangeFactor))
			{
				// Same audit pattern as SaveDeductible: the lost-focus call passes the current
				// factor, takes the else branch and logs from the previous baseline.
				if (!Coverage.Factor.Equals(factor))
				{
					if (WriteToAuditTrail)
					{
						ED.ProjectAuditTrailFromTo(AuditType.Factor, _lastAuditFactor.ToString(), factor.ToString(), extra1: Coverage.Name);
						_lastAuditFactor = factor;
					}
					Coverage.Factor = factor;
					EstDataChanged(true);
					return true;
				}
				else
				{
					if (WriteToAuditTrail)
					{
						ED.ProjectAuditTrailFromTo(AuditType.Factor, _lastAuditFactor.ToString(), factor.ToString(), extra1: Coverage.Name);
						_lastAuditFactor = factor;
					}
				}
			}
			
			return false;
		}

		private bool SaveReserve(double reserveAmount)
		{
			if (SysMath.CompareDoubles(Coverage.ReserveAmount, reserveAmount) != 0)
			{
				Coverage.ReserveAmount = reserveAmount;
				// Each saved reserve change is counted in usage counts.
				Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.EstCoverageReserve);
				return true;
			}
			else
			{
				return false;
			}
		}

		private bool SaveLossOfUsePolicyLimit(double lossOfUsePolicyLimit)
		{
			if (SysMath.CompareDoubles(ED.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit, lossOfUsePolicyLimit) != 0)
			{
				ED.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit = lossOfUsePolicyLimit;
				return true;
			}
			else
			{
				return false;
			}
		}

		private bool SaveLossOfUseReserve(double lossOfUseReserve)
		{
			if (SysMath.CompareDoubles(ED.Adm.CoverageLossInfo.Coverages.LossOfUseReserve, lossOfUseReserve) != 0)
			{
				ED.Adm.CoverageLossInfo.Coverages.LossOfUseReserve = lossOfUseReserve;
				return true;
			}
			else
			{
				return false;
			}
		}

		private void HandleDeductibleComboBoxChanged()
		{
			// -1 clears only the shared coverage text; SharedDeductibleRefID and the amount are
			// left as they were.
			if (_deductibleChoiceSelectedIndex == -1)
			{
				SharedDeductibleCoverage = null;
				return;
			}
			if (DeductibleChoices != null && DeductibleChoices.Count > _deductibleChoiceSelectedIndex)
			{
				DeductibleChoice deductibleChoice = DeductibleChoices[_deductibleChoiceSelectedIndex];
				// Example: a choice with ShareCoverageID 7 links this deductible to coverage 7 and
				// shows that coverage's display name; a choice with 0 unlinks it.
				if (deductibleChoice.ShareCoverageID > 0)
				{
					Coverage.SharedDeductibleRefID = deductibleChoice.ShareCoverageID;
					CoverageDoc sharedCoverage;
					if (ED.Adm.CoverageLossInfo.Coverages.GetByID(deductibleChoice.ShareCoverageID, out sharedCoverage))
					{
						string sharedLimitCoverage = sharedCoverage.CoverageOptionsCode;
						// The display name falls back from the options code to the plain name; "|"
						// marks a combined options code, otherwise the name is translated for
						// display.
						if (sharedLimitCoverage.Length == 0)
						{
							sharedLimitCoverage = sharedCoverage.Name;
						}
						if (sharedLimitCoverage.Contains("|"))
						{
							sharedLimitCoverage = CoverageOptionsDoc.GetCombinedCoverageName(ED.CoverageOptions, sharedLimitCoverage);
						}
						else
						{
							sharedLimitCoverage = ED.Xm8State.Translator.CoverageDescToDisplay(sharedLimitCoverage);
						}
						SharedDeductibleCoverage = sharedLimitCoverage;
					}
				}
				else
				{
					SharedDeductibleCoverage = null;
					Coverage.SharedDeductibleRefID = 0;
				}
				// Applied through the Deductible setter, so it is skipped when deductible changes
				// are unavailable.
				Deductible = deductibleChoice.Amount;
				UpdateEnableDisable();
				EstDataChanged(true);

				if (DeductibleChoiceIndexChanged != null)
					DeductibleChoiceIndexChanged();
			}
		}

		private void HandlePolicyLimitComboBoxChanged()
		{
			// Policy limit choices are ignored entirely for FEMA flood estimates.
			if (ED.Info.IsFemaFlood)
				return;

			if (PolicyLimitChoices != null && PolicyLimitChoices.Count > _policyLimitChoiceSelectedIndex && _policyLimitChoiceSelectedIndex != -1)
			{
				PolicyLimitChoice policyLimitChoice = PolicyLimitChoices[_policyLimitChoiceSelectedIndex];
				if (policyLimitChoice.ShareCoverageID > 0)
				{
					Coverage.SharedLimitRefID = policyLimitChoice.ShareCoverageID;
					CoverageDoc sharedCoverage;
					if (ED.Adm.CoverageLossInfo.Coverages.GetByID(policyLimitChoice.ShareCoverageID, out sharedCoverage))
					{
						string sharedLimitCoverage = sharedCoverage.CoverageOptionsCode;
						if (sharedLimitCoverage.Length == 0)
						{
							sharedLimitCoverage = sharedCoverage.Name;
						}
						if (sharedLimitCoverage.Contains("|"))
						{
							sharedLimitCoverage = CoverageOptionsDoc.GetCombinedCoverageName(ED.CoverageOptions, sharedLimitCoverage);
						}
						else
						{
							sharedLimitCoverage = ED.Xm8State.Translator.CoverageDescToDisplay(sharedLimitCoverage);
						}
						SharedPolicyLimitCoverage = sharedLimitCoverage;
					}
				}
				else
				{
					SharedPolicyLimitCoverage = null;
					Coverage.SharedLimitRefID = 0;
				}
				// Selecting a choice resets the row's limit to 0 through the setter, which saves
				// only when the current amount differs.
				PolicyLimit = 0;
				EstDataChanged(true);

				if (PolicyLimitChoiceIndexChanged != null)
					PolicyLimitChoiceIndexChanged();

				CoverageDoc capCoverage;
				// When the limit is shared, the linked coverage's factor is reported so the owner
				// can show it for this row.
				if (Coverage.SharedLimitRefID != 0 && ED.Adm.CoverageLossInfo.Coverages.GetByID(Coverage.SharedLimitRefID, out capCoverage))
				{
					if (CoverageFactorChanged != null)
						CoverageFactorChanged(capCoverage.ID, capCoverage.Factor);
				}

				UpdateEnableDisable();
			}
		}

		public void UpdateOptionText(CovOptionsFormModel model)
		{
			OnChange("OptionsText");
			OnChange("SublimitAdditionalCoveragesToolTipText");
			OnChange("IsSublimitAdditionalCoveragesToolTipVisible");
		}

		/// <summary>
		/// Opens the coverage smart list preloaded with the current name and site; the chosen
		/// coverage comes back through the OK handler.
		/// </summary>
		private void CoverageSLActionClick()
		{
			IProfileLists coverageProfiles = ED.Xm8Tables.Core.ProfileLists.ConstructFilteredCopy(ProfileListType.Coverage);
			CoverageSLModel modelCoverageSL = new CoverageSLModel(ED, ED.Xm8State, ProfileListType.Coverage, coverageProfiles,
			                                                       Coverage.Name, Core.MP.Model.SmartListModel.SLFlags.SL_NONE);

			modelCoverageSL.CoverageToSetSite = Coverage.Site;
			CoverageSLPresenter presCoverageSL = new CoverageSLPresenter(modelCoverageSL);
			presCoverageSL.OkClicked += coverageSLPresenter_OkClicked;
			presCoverageSL.CancelClicked += coverageSLPresenter_CancelClicked;

			// Each click adds another unhook lambda; they accumulate until CleanUpCoverageRow
			// runs.
			CoverageRowClosed += () =>
			                     	{
										presCoverageSL.OkClicked -= coverageSLPresenter_OkClicked;
										presCoverageSL.CancelClicked -= coverageSLPresenter_CancelClicked;
			                     	};
			CoverageSLAction(presCoverageSL);
		}

		/// <summary>
		/// Cancel changes no data but still asks the owner to refresh the row and its favorites
		/// list.
		/// </summary>
		private void coverageSLPresenter_CancelClicked(object sender, EventArgs e)
		{
			NeedToUpdateFavoriteCoveragesList = true;
			if (CoverageIndexChanged != null)
				CoverageIndexChanged(this);
		}

		/// <summary>
		/// A null model or a current item that is not a CoverageSLRow ends the handler without
		/// changes.
		/// </summary>
		private void coverageSLPresenter_OkClicked(CoverageSLModel modelCoverageSL, EventArgs e)
		{
			if (modelCoverageSL != null)
			{
				NeedToUpdateFavoriteCoveragesList = true;
				CoverageSLRow row = modelCoverageSL.CurrentItem as CoverageSLRow;
				if (row == null)
					return;

				string coverageName = row.Coverage;
				CovBaseType type = (CovBaseType)row.Value;

				// A row with an options code takes the combined-code path; otherwise the plain
				// name is stored, the option properties are cleared and the roofing factor default
				// is copied.
				if (row.CoverageOptionsCode != null)
				{
					SetCoverageOptionsPropertiesFromSL(row.CoverageOptionsCode, type);
				}
				else
				{
					Coverage.Name = coverageName ?? string.Empty;
					Coverage.Type = type;
					Coverage.SetCoverageOptionProperties("", "", "", "", "");
					Coverage.SetRoofingFactorDefault = row.SetRoofingFactorDefault;
				}

				if (CoverageIndexChanged != null)
					CoverageIndexChanged(this);

				UpdateEnableDisable();
			}
		}

		/// <summary>
		/// Mirrors the options-code branch of SaveCoverageChange, but with the type supplied by the
		/// smart list.
		/// </summary>
		private void SetCoverageOptionsPropertiesFromSL(string delimitedCode, CovBaseType type)
		{
			string part1;
			string part2;
			string part3;
			string part4;

			Coverage.Name = CoverageOptionsDoc.GetCombinedCoverageNameEnglish(ED.CoverageOptions, delimitedCode, out part1, out part2, out part3, out part4);

			Coverage.Type = type;
			Coverage.SetCoverageOptionProperties(delimitedCode, part1, part2, part3, part4);
		}

		/// <summary>
		/// Raises the close event so every opened dialog is unhooked, then drops the handlers so a
		/// repeat call does nothing.
		/// </summary>
		public void CleanUpCoverageRow()
		{
			if (CoverageRowClosed != null)
				CoverageRowClosed();
			CoverageRowClosed = null;
		}

		public void AddCoverageItemToList(CoverageItem item)
		{
			// The flag brackets the collection change so selection writes it triggers are ignored;
			// an exception in Add would leave it set.
			_updatingCoverageItems = true;
			CoverageItems.Add(item);
			_updatingCoverageItems = false;
		}

		public void RemoveCoverageItemFromList(CoverageItem item)
		{
			_updatingCoverageItems = true;
			CoverageItems.Remove(item);
			_updatingCoverageItems = false;
		}

		public void ClearCoverageItemList()
		{
			_updatingCoverageItems = true;
			CoverageItems.Clear();
			_updatingCoverageItems = false;
		}

		public void AddDeductibleChoice(DeductibleChoice choice)
		{
			_updatingDeductibleChoices = true;
			DeductibleChoices.Add(choice);
			_updatingDeductibleChoices = false;
		}
		
		public void ClearDeductibleChoicesList()
		{
			_updatingDeductibleChoices = true;
			DeductibleChoices.Clear();
			_updatingDeductibleChoices = false;
		}

		public void AddPolicyLimitChoice(PolicyLimitChoice choice)
		{
			_updatingPolicyLimitChoices = true;
			PolicyLimitChoices.Add(choice);
			_updatingPolicyLimitChoices = false;
		}
		
		public void ClearPolicyLimitChoicesList()
		{
			_updatingPolicyLimitChoices = true;
			PolicyLimitChoices.Clear();
			_updatingPolicyLimitChoices = false;
		}

		/// <summary>
		/// Re-raises the flags that depend on the coverage name and the shared IDs; call it after
		/// changing either.
		/// </summary>
		public void UpdateEnableDisable()
		{
			OnChange("IsCoverageEnabled");
			OnChange("IsLossOfUseEnabled");
			OnChange("IsOptionsEnabled");
			OnChange("IsFactorEnabled");
			OnChange("IsCoInsEnabled");
			OnChange("IsSharedDeductibleCoverageVisible");
			OnChange("IsSharedPolicyLimitCoverageVisible");
			OnChange("IsDeductibleVisible");
			OnChange("IsPolicyLimitVisible");
		}

		public void OnChange(string name)
		{
			// Copying the handler first keeps an unsubscribe between the null check and the call
			// from causing a null call.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
