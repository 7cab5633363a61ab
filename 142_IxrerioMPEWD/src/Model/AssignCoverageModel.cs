/*
 * Backs a dialog that picks one coverage used in an estimate and assigns it to a list of transfer
 * items. Initialize stores the estimate and items and loads the choices. SaveData then copies the
 * chosen row's IDs onto every item. Property changes are announced by name through an internal
 * Action event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;

namespace Ixrerio.MP.EWD.Model {
	public class AssignCoverageModel : IInspectionModel {
		internal event Action<string> PropertyChanged;

		EstData _data;
		public IEnumerable _coverageItems;

		List<TransferItemDoc> TransferItems { get; set; }

		public string _coverageDisplayMember;
		public object _coverageSelection;

		public Result DialogResult { get; internal set; }

		public IEnumerable CoverageItems {
			get { return _coverageItems; }
			set {
				_coverageItems = value;
				OnChange("CoverageItems");
			}
		}

		public string CoverageDisplayMember {
			get { return _coverageDisplayMember; }
			set {
				_coverageDisplayMember = value;
				OnChange("CoverageDisplayMember");
			}
		}

		public object CoverageSelection {
			get { return _coverageSelection; }
			set {
				_coverageSelection = value;
				OnChange("CoverageSelection");
			}
		}

		/// <summary>
		/// Resets DialogResult to Cancel on each call, so a reused model does not keep an earlier
		/// result.
		/// </summary>
		public void Initialize(EstData data, List<TransferItemDoc> trItems) {
			DialogResult = Result.Cancel;
			_data = data;
			TransferItems = trItems;
			LoadCoverage();
		}

		void LoadCoverage() {
			CoverageDisplayMember = "Name";
			
			CoverageItems = _data.GetCoveragesUsedInEstimate(true, false, true);
		}

		void OnChange(string propertyName) {
			Action<string> tempPropertyChanged = PropertyChanged;
			if (tempPropertyChanged != null) {
				tempPropertyChanged(propertyName);
			}
		}

	

		/// <summary>
		/// Returns true if any item's coverage or sub-limit ID differed and was overwritten, and
		/// false when every item already matched. Example: with two items, one already on the
		/// selected IDs, the result is true because the other changed.
		/// </summary>
		public bool SaveData() {
			bool result = false;
			
			// save the selection to the line items
			var sel = (CoverageDataRow)CoverageSelection;
			var covid = sel.CoverageID;
			var subCovId = sel.SubCoverageID;
			foreach (TransferItemDoc trItem in TransferItems) {
				if (trItem.KnownCoverageID != covid) {
					trItem.KnownCoverageID = covid;
					result = true;
				}
				if (trItem.KnownSubLimitCoverageID != subCovId) {
					trItem.KnownSubLimitCoverageID = subCovId;
					result = true;
				}
			}
			return result;
		}

		public bool ReloadData() {
			LoadCoverage();
			return true;
		}
	}
}
