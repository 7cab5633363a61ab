/*
 * Backs a global-change page that moves estimate items to another coverage. Init loads the
 * coverages used in the estimate and picks the caption texts. SetFieldsForCurrentItem shows the
 * current coverage name and positions the combo on the new coverage. Choosing a row writes its
 * coverage and sub-coverage IDs into ChangeItems, which applies them on commit.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.GlobalChanges.Model
{
	public class PV_CoveragesModel : PVBaseModel
	{
		public PV_CoveragesModel(GlobalEstChangesItems items)
			: base(items)
		{
			Init();
		}

		private void Init()
		{
			_coverageList = EstData.GetCoveragesUsedInEstimate(true, false, true);


			// Only the captions differ between the branches; the coverage list is the same either
			// way.
			if (Xm8State.IsAvailable(AvailableEnum.EXT_CORPORATE_COVERAGE))
			{
				OldCoverageText = RS.EWD2_OLD_LIMIT_LABEL;
				NewCoverageText = RS.EWD2_NEW_LIMIT_LABEL;
				CoverageHeading = RS.EWD2_LIMIT;
			}
			else
			{
				OldCoverageText = RS.OLD_COVERAGE;
				NewCoverageText = RS.IXRERIO_NEW_COVERAGE;
				CoverageHeading = RS.COVERAGE; 
			}
		}

		private string _coverageHeading;
		private string _oldCoverageText;
		private string _oldCoverageValue;
		private string _newCoverageText;
		private List<CoverageDataRow> _coverageList;
		private CoverageDataRow _selectedCoverage;
		private int _selectedCoverageIndex;

		internal string CoverageHeading
		{
			get { return _coverageHeading; }
			set
			{
				_coverageHeading = value;
				OnChange("CoverageHeading");
			}
		}

		internal string OldCoverageText
		{
			get { return _oldCoverageText; }
			set
			{
				_oldCoverageText = value; 
				OnChange("OldCoverageText");
			}
		}
		
		internal string OldCoverageValue
		{
			get
			{
				return _oldCoverageValue;
			}
			set
			{
				_oldCoverageValue = value;
				OnChange("OldCoverageValue");
			}
		}

		internal string NewCoverageText
		{
			get { return _newCoverageText; }
			set
			{
				_newCoverageText = value;
				OnChange("NewCoverageText");
			}
		}


		internal CoverageDataRow SelectedCoverage
		{
			get { return _selectedCoverage; }
			set
			{
				_selectedCoverage = value;
				CoverageChanged();
				OnChange("SelectedCoverage");
			}
		}

		internal int SelectedCoverageIndex
		{
			get { return _selectedCoverageIndex; }
			set
			{
				_selectedCoverageIndex = value;
				OnChange("SelectedCoverageIndex");
			}
		}

		internal List<CoverageDataRow> CoverageList
		{
			get { return _coverageList; }
		}

		/// <summary>
		/// A null selection leaves the previously chosen NewCoverageID and NewSubCoverageID
		/// unchanged.
		/// </summary>
		private void CoverageChanged()
		{
			if (SelectedCoverage != null)
			{
				ChangeItems.NewCoverageID = SelectedCoverage.CoverageID;
				ChangeItems.NewSubCoverageID = SelectedCoverage.SubCoverageID;
			}

		}

		/// <summary>
		/// Coverage changes are applied to the item before the base commit runs.
		/// </summary>
		protected override void CommitChangesForCurrentItem()
		{
			ChangeItems.MakeCoverageChangesForCurrentItem();

			base.CommitChangesForCurrentItem();
		}

		/// <summary>
		/// Rejects an item in three cases: the target coverage has an additional-coverage type
		/// other than OPTCOV and the item is a credit; the item is an upgrade item that replaces
		/// others; or its RefItemID is already upgraded. Any other item is accepted.
		/// </summary>
		protected override bool CurrItemIsValid()
		{

			var item = ChangeItems.NewItem;

			AdditionalCovType addlCovType;
			if (EstData.GetAdditionalCovType(ChangeItems.NewRet.CoverageID, out addlCovType))
			{
				if (addlCovType != AdditionalCovType.OPTCOV && item.CreditItem)
					return false;
			}
			if (ItemDoc.IsUpgradeItem(item.Availability) && item.Replaces.Count > 0)
				return false;

			if (EstData.QuickLookup.IsUpgradedItem(item.RefItemID))
				return false;
		
			return true;
		}

		protected override void SetFieldsForCurrentItem()
		{
			base.SetFieldsForCurrentItem();

			// Set old/current values
			OldCoverageValue = EstData.GetDisplayCovName(ChangeItems.CurrentCoverageID, ChangeItems.CurrentSubCoverageID);

			// Set the model's necessary properties with defaults
			SetNewCoverageComboToCurrent();
		}

		/// <summary>
		/// Sets only the index, so nothing is written to ChangeItems here; the IDs change only when
		/// SelectedCoverage is set.
		/// </summary>
		private void SetNewCoverageComboToCurrent()
		{
			// Coverage combobox needs to be set to current coverage
			SelectedCoverageIndex = EstData.FindCoverageInList(CoverageList, ChangeItems.NewCoverageID,
					ChangeItems.NewSubCoverageID);
		}
	}
}
