#region Usings
using Core.Sys.Windows;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Report;
using System;
using Ixrerio.Data.ProjDoc;
using ARes = Ixrerio.Data.Res.RS;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Collections;
using LU = Core.Data.Res.RS;
using Core.Data.Res;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Core.Interface.ITables;
#endregion

namespace Ixrerio.MP.Print.Model
{
	/// <summary>
	/// Model for handling print EBRCB Options page UI
	/// </summary>
	public class EBRCBOptionsModel : IModel
	{
		#region Members
		private readonly EstData _estData;

		private double _initialRCV;
		private double _initialDepr;
		private double _initialACV;
		private double _initialRecov;
		#endregion Members

		#region Properties

		/// <summary>
		/// Gets the label to display for Replacement Cost Value
		/// </summary>
		public string RCVLabelText { get; private set; }

		/// <summary>
		/// Gets the label to display for Net Act Cash Value
		/// </summary>
		public string ACVLabelText { get; private set; }

		/// <summary>
		/// Gets the label to display for Recoverable Depreciation
		/// </summary>
		public string RecovLabelText { get; private set; }

		/// <summary>
		/// Gets the label to display for Depreciation
		/// </summary>
		public string DeprLabelText { get; private set; }

		/// <summary>
		/// Gets the message to display if EBRCB is not available
		/// </summary>
		public string WhyEBRCBNotAvailable { get; private set; }

		/// <summary>
		/// Gets or sets RCV (replacement cost value)
		/// </summary>
		public double RCV { get; set; }

		/// <summary>
		/// Gets or sets ACV (actual cash value)
		/// </summary>
		public double ACV { get; set; }

		/// <summary>
		/// Gets or sets Recoverable Depreciation
		/// </summary>
		public double Recov { get; set; }

		/// <summary>
		/// Gets or sets Depreciation
		/// </summary>
		public double Depr { get; set; }


		/// <summary>
		/// Gets or sets whether EBRCB is available
		/// </summary>
		public bool IsEBRCBAvailable { get; set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="EBRCBOptionsModel"/> class
		/// </summary>
		/// <param name="estData">An EstData</param>
		/// <param name="isEBRCBAvailable">Is EBRCB Available</param>
		public EBRCBOptionsModel(EstData estData, bool isEBRCBAvailable)
		{
			_estData = estData;

			IsEBRCBAvailable = isEBRCBAvailable;

			// All baselines start at zero and are set to the loaded values when Update reads them,
			// so only values the user changes count as changed when overrides are saved.
			_initialRecov = _initialRCV = _initialACV = _initialDepr = 0.0;

			InitializeLabels();

			Update();
		}
		#endregion Constructors

		#region Methods
		private void InitializeLabels()
		{
			RCVLabelText = ARes.SOL_RCV;
			ACVLabelText = ARes.NET_ACT;
			RecovLabelText = ARes.RECOVERABLE_DEPRECIATION;
			DeprLabelText = ARes.DEPRECIATION;
		}

		internal void Update()
		{
			if (IsEBRCBAvailable)
			{
				// Perform a subset of Coverages and Loss Recap accumulation to check for filters which disable coverage
				Ixrerio.Busi.ProjAccum.ProjAmounts projAmounts = new Ixrerio.Busi.ProjAccum.ProjAmounts(_estData, ProjAmountsIgnore.sIgnoreSubs | ProjAmountsIgnore.sIgnoreGroups);
				Ixrerio.Busi.TokenSerializer tokenSerializer = new Ixrerio.Busi.TokenSerializer(_estData, projAmounts);
				// The serializer must be built before Accumulate so it reads the accumulated
				// amounts through the shared ProjAmounts.
				projAmounts.Settings.SuppressEmptyGrps = true;

				// if Activities are marked, set report parameters to constrain accumulation to marked activities only
				projAmounts.Settings.AllActivities = _estData.ShouldAllActivitiesPrint();
				if (!projAmounts.Settings.AllActivities)
				{
					projAmounts.Settings.MarkedActivities = _estData.EstimateDoc.Setting.PrintActivities.GetSelectedActivities();
				}

				// if Areas are marked, set report parameters to constrain accumulation to marked areas only
				if (_estData.ShouldAllCategoriesPrint())
				{
					projAmounts.Settings.AllCategories = true;
					projAmounts.Settings.MarkedCats = new KeyList();
				}
				else
				{
					projAmounts.Settings.AllCategories = false;
					projAmounts.Settings.MarkedCats = _estData.EstimateDoc.Setting.PrintCategories.GetCategoriesSelected();
				}

				// constrain accumulation to the coverages selected for printing
				projAmounts.Settings.AllCoverages = _estData.ShouldAllCoveragesPrint(false);
				projAmounts.Settings.Coverages = _estData.EstimateDoc.Setting.CoverageTypes.CoveragePrintFilters;

				// A MemberAccessException during accumulation is swallowed, so the token lookups
				// below then run on whatever was accumulated.
				try
				{
					// accumulate to get report data
					projAmounts.Accumulate();
				}
				catch (MemberAccessException)
				{
				}

				int multiCovIDWithEBRCB = -1;
				// When several coverages carry recoverable depreciation, the option is hidden and
				// any stored manual overrides are discarded.
				if (tokenSerializer.MultipleCoveragesWithEBRCBRecDeprExist(out multiCovIDWithEBRCB))
				{
					HideEBRCB(ARes.PRINT_UI_MULTIPLE_COV_WITH_REC_DEPR);
					_estData.EstimateDoc.Prm.EBRCBValues.ClearManualOverrides();
					return;
				}
				else
				{
					ShowEBRCB();
					CoverageIDList covOrder = new CoverageIDList();
					covOrder.SetAllCoverages(_estData.EstimateDoc);
					// Token suffixes are one-based coverage positions. If the ID is not found,
					// IndexOf returns -1, giving 0, which falls back to the first coverage; for
					// example, ID at index 2 reads COV_EBRCB_RCV_3.
					int covIndex = covOrder.IndexOf(multiCovIDWithEBRCB) + 1;
					if (covIndex == 0)
						covIndex = 1;

					string covIndexStr = covIndex.ToString();
					string EBRCBValuecov = tokenSerializer.GetTokenValue("COV_EBRCB_RCV_" + covIndexStr);
					string acvValue = tokenSerializer.GetTokenValue("COV_EBRCB_NET_ACV_PAYMENT_" + covIndexStr);
					string deprValue = tokenSerializer.GetTokenValue("COV_EBRCB_DEPR_" + covIndexStr);
					string Rec = tokenSerializer.GetTokenValue("COV_EBRCB_RECOVERABLE_DEPR_" + covIndexStr);

					double val;
					// Unparseable or missing token values become zero rather than failing.
					RCV = (double.TryParse(EBRCBValuecov, out val)) ? val : 0;
					ACV = (double.TryParse(acvValue, out val)) ? val : 0;
					Depr = (double.TryParse(deprValue, out val)) ? val : 0;
					Recov = (double.TryParse(Rec, out val)) ? val : 0;
					_initialRCV = RCV;
					_initialACV = ACV;
					_initialDepr = Depr;
					_initialRecov = Recov;
				}
			}
			else
			{
				HideEBRCB(ARes.PRINT_UI_CHECK_EBRCB_PR_SEL);
			}
		}

		internal void SetManuallyOverriddenEBRCBValues()
		{
			if (!IsEBRCBAvailable)
				return;
			// Only fields that differ from the loaded baselines are written, leaving the others as
			// they were in the document.
			EBRCBValueDoc values = _estData.EstimateDoc.Prm.EBRCBValues.ManuallyOverridden;

			// Only set manual overrides to the values that are changed
			if (SysMath.CompareDoubles(RCV, _initialRCV) != 0)
				values.ReplacementCostValue = RCV;
			if (SysMath.CompareDoubles(Depr, _initialDepr) != 0)
				values.Depreciation = Depr;
			if (SysMath.CompareDoubles(ACV, _initialACV) != 0)
				values.NetACVPayment = ACV;
			if (SysMath.CompareDoubles(Recov, _initialRecov) != 0)
				values.RecoverableDepreciation = Recov;
		}

		private void HideEBRCB(string reason)
		{
			IsEBRCBAvailable = false;
			// The message is the generic not-available text followed by the specific reason on a
			// new line.
			WhyEBRCBNotAvailable = $"{ARes.PRINT_UI_NOT_AVAIL}\n{reason}";
		}

		private void ShowEBRCB()
		{
			IsEBRCBAvailable = true;
			WhyEBRCBNotAvailable = string.Empty;
		}
		#endregion Methods
	}
}
