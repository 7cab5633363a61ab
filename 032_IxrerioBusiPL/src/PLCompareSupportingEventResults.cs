/*
 * Joins the labor, material and equipment supporting-event comparison results into one view.
 * SelectAllForMerge marks all three sets in that order. Each count is the sum of the matching
 * count from the three sets, so callers get one total without visiting each set. The three sets
 * are created with the wrapper and never reassigned.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;

using Type=System.Type;


namespace Ixrerio.Busi.PL {
	public class PLCompareSupportingEventResults {
		public PLCompareLaborSupportingEventResults LaborSupportingEventResults {
			get { return _laborSupportingEventResults; }
		}

		public PLCompareMaterialSupportingEventResults MaterialSupportingEventResults {
			get { return _materialSupportingEventResults; }
		}

		public PLCompareEquipmentSupportingEventResults EquipmentSupportingEventResults {
			get { return _equipmentSupportingEventResults; }
		}

		internal void SelectAllForMerge() {
			_laborSupportingEventResults.SelectAllForMerge();
			_materialSupportingEventResults.SelectAllForMerge();
			_equipmentSupportingEventResults.SelectAllForMerge();
		}

		public int NonMergedCount {
			get {
				// checked makes an Int32 overflow throw OverflowException instead of wrapping to a
				// negative total. For example, 10 labor, 4 material and 0 equipment non-merged
				// results give 14.
				return checked(
					_laborSupportingEventResults.NonMergedCount + 
					_materialSupportingEventResults.NonMergedCount + 
					_equipmentSupportingEventResults.NonMergedCount);
			}
		}

		public int SelectedForMergeCount {
			get {
				return checked(
					_laborSupportingEventResults.SelectedForMergeCount +
					_materialSupportingEventResults.SelectedForMergeCount +
					_equipmentSupportingEventResults.SelectedForMergeCount);
			}
		}

		internal int ProgressBarCount {
			get {
				// Sums each set's own progress count, which can differ from its selected-for-merge
				// count.
				return checked(
					_laborSupportingEventResults.ProgressBarCount +
					_materialSupportingEventResults.ProgressBarCount +
					_equipmentSupportingEventResults.ProgressBarCount);
			}
		}

		private PLCompareLaborSupportingEventResults _laborSupportingEventResults = new PLCompareLaborSupportingEventResults();
		private PLCompareMaterialSupportingEventResults _materialSupportingEventResults = new PLCompareMaterialSupportingEventResults();
		private PLCompareEquipmentSupportingEventResults _equipmentSupportingEventResults = new PLCompareEquipmentSupportingEventResults();
	}
}
