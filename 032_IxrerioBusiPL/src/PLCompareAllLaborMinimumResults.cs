/*
 * Wraps one labor-minimum comparison result set, created with the wrapper and never reassigned,
 * and passes merge selection and every count through to it.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;

using Type=System.Type;

namespace Ixrerio.Busi.PL {
	public class PLCompareAllLaborMinimumResults {
		[NotNull]
		public PLCompareLaborMinimumResults LabMinResults {
			get { return _labMinResults; }
		}

		internal void SelectAllForMerge() {
			_labMinResults.SelectAllForMerge();
		}

		public int NonMergedCount {
			get {
				return _labMinResults.NonMergedCount;
			}
		}

		public int SelectedForMergeCount {
			get {
				return _labMinResults.SelectedForMergeCount;
			}
		}

		/// <summary>
		/// Uses the inner set's own progress count rather than SelectedForMergeCount, so the two
		/// counts can differ.
		/// </summary>
		internal int ProgressBarCount {
			get {
				return _labMinResults.ProgressBarCount;
			}
		}

		[NotNull]
		private PLCompareLaborMinimumResults _labMinResults = new PLCompareLaborMinimumResults();
	}
}
