/*
 * Ordered container of MinimumDoc entries that hands out new IDs and repositions entries.
 * GetNextAvailableID scans every child for the largest ID and returns one more: IDs 3 and 7 give
 * 8, an empty container gives 1, and gaps are not reused.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
	public partial class MinimumsDoc : XactDocContainer<MinimumDoc> {

		private static readonly XMLTag TAG_NAME										= XMLTagStrings.GetTag("MINIMUMS");

		public MinimumsDoc() : base(TAG_NAME) {}

		public MinimumsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

		///////////////////////////////////////////////////////////////////////////////////////////////
		// CUSTOM BEHAVIORS
		///////////////////////////////////////////////////////////////////////////////////////////////
		public int GetNextAvailableID() {
			int maxId = 0;
			MinimumDoc minDoc;
			if (GetFirst(out minDoc) && minDoc != null) {
				do {
					int minID = minDoc.ID;
					if (minID > maxId) {
						maxId = minID;
					}
				} while (GetNext(ref minDoc) && minDoc != null);
			}
			return maxId + 1;
		}

		/// <summary>
		/// Moves a minimumdoc to a new location within the minimumsdoc; moves it before the specified destination
		/// </summary>
		public bool MoveBefore(MinimumDoc docToMove, MinimumDoc indexDoc) {
			if (docToMove == null) {
				return false;
			}

			// With no destination, the entry is moved to the last position, index Count-1.
			if (indexDoc == null) {
				((XactDoc)docToMove).MoveToNth((uint)Count-1);
				return true;
			}
			// A negative position means indexDoc is not a child here, so nothing moves and false
			// is returned.
			int index = GetChildPos(indexDoc);
			if (index < 0) {
				return false;
			}
			((XactDoc)docToMove).MoveToNth((uint)index);
			return true;
		}

	}

}
