using Core.Sys;
using Core.Data;
using Ixrerio.Data.ClaimDoc;
using System.Collections.Generic;

namespace Ixrerio.Data.ProjDoc
{
	//
	// Phase list document container class
	//

	[ClassCertified(NoMonetaryCalculations = true)]
	public class MBPhaseListsDoc
		: XactDoc
	{
		/// <summary>
		/// Element tag under which phase lists are stored; GetFirst and GetNext read only children
		/// carrying the matching phase list tag.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("mbPhaseLists");

		public MBPhaseListsDoc()
			: base(TAG_NAME)
		{
		}

		public MBPhaseListsDoc(MBPhaseListsDoc peer)
			: base(peer)
		{
		}

		public MBPhaseListsDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Drops the cached child wrappers so the next property access rebuilds them from the
		/// current element tree.
		/// </summary>
		protected override void DestroySubElements()
		{
			_defPhaseList = null;
			_mastPhases = null;
		}

		MBPhaseListDoc _defPhaseList;

		/// <summary>
		/// Created on first read and attached to this container; the setter copies the value into
		/// that child rather than replacing the reference.
		/// </summary>
		public MBMastPhasesDoc MasterMBPhases
		{
			get
			{
				if (_mastPhases == null)
				{
					_mastPhases = new MBMastPhasesDoc(this);
				}
				return _mastPhases;
			}
			set
			{
				MasterMBPhases.Assign(value);
			}

		}
		MBMastPhasesDoc _mastPhases;

		/// <summary>
		/// On first read, finds the list described "0-None(default phase)" or appends one with ID
		/// "0", then caches a reference clone of it.
		/// </summary>
		public MBPhaseListDoc DefaultPhaseList
		{
			get
			{
				if (_defPhaseList == null)
				{
					MBPhaseListDoc list = new MBPhaseListDoc();

					// FindPhaseListDoc reads into list, so when a match exists list already holds
					// that stored entry and no duplicate is added.
					if (!FindPhaseListDoc(list, "0-None(default phase)"))
					{
						list = new MBPhaseListDoc();
						list.MBObjectID = "0";
						list.MBDesc = "0-None(default phase)";

						Add(list);
					}
					_defPhaseList = new MBPhaseListDoc();
					_defPhaseList.CloneReferenceFrom(list);
				}
				return _defPhaseList;
			}
			set
			{
				DefaultPhaseList.Assign(value);
			}
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public void Add(MBPhaseListDoc phaseLstDoc)
		{
			AppendChild(phaseLstDoc);
		}

		/// <summary>
		/// Searches every phase list in order and stops at the first list containing the ID;
		/// phaseDoc holds the match on true.
		/// </summary>
		public bool FindPhaseIDDoc(MBPhaseDoc phaseDoc, int id)
		{
			MBPhaseListDoc curListDoc = new MBPhaseListDoc();

			if (GetFirst(curListDoc))
			{
				do
				{
					if (curListDoc.FindPhaseIDDoc(phaseDoc, id)) return true;
				} while (GetNext(curListDoc, curListDoc));
			}
			return false;
		}

		public bool FindCatDoc(MBCatDoc catDoc, string cat)
		{
			MBPhaseListDoc curListDoc = new MBPhaseListDoc();

			if (GetFirst(curListDoc))
			{
				do
				{
					if (curListDoc.FindCatDoc(catDoc, cat)) return true;
				} while (GetNext(curListDoc, curListDoc));
			}
			return false;
		}

		/// <summary>
		/// Like FindPhaseIDDoc, but phaseListDoc is also left on the list that held the match.
		/// </summary>
		public bool FindPhaseListDoc(MBPhaseListDoc phaseListDoc, MBPhaseDoc phaseDoc, int id)
		{
			if (GetFirst(phaseListDoc))
			{
				do
				{
					if (phaseListDoc.FindPhaseIDDoc(phaseDoc, id)) return true;
				} while (GetNext(phaseListDoc, phaseListDoc));
			}
			return false;
		}

		public bool FindPhaseListDoc(MBPhaseListDoc phaseListDoc, MBCatDoc catDoc, string cat)
		{
			if (GetFirst(phaseListDoc))
			{
				do
				{
					if (phaseListDoc.FindCatDoc(catDoc, cat)) return true;
				} while (GetNext(phaseListDoc, phaseListDoc));
			}
			return false;
		}

		public bool FindPhaseListDoc(MBPhaseListDoc phaseListDoc, string phaseListMBDesc)
		{
			if (GetFirst(phaseListDoc))
			{
				//
				// List of selected phase lists, find the one where the MBDesc matches
				//
				do
				{
					// Exact, case-sensitive comparison; the first match wins if descriptions
					// repeat.
					if (phaseListDoc.MBDesc == phaseListMBDesc) return true;
				} while (GetNext(phaseListDoc, phaseListDoc));
			}
			return false;
		}

		/// <summary>
		/// Walks all children each call, so the cost grows with the number of lists; an empty
		/// container gives 0.
		/// </summary>
		public int GetCount()
		{
			MBPhaseListDoc curPhaseLst = new MBPhaseListDoc();
			bool isNext = GetFirst(curPhaseLst);
			int cnt = 0;
			while (isNext)
			{
				cnt++;
				// The same wrapper serves as previous and next, so each step moves it forward one
				// sibling.
				isNext = GetNext(curPhaseLst, curPhaseLst);
			}
			return cnt;
		}

		/// <summary>
		/// Fetch the first child of this container of tag "phaseList" and read it into @a phaseLstDoc.
		/// </summary>
		/// <param name="phaseLstDoc">The phase list to read into.</param>
		/// <returns>true if a phase list was read</returns>
		public bool GetFirst(MBPhaseListDoc phaseLstDoc)
		{
			return GetFirstChildCheckTag(phaseLstDoc);
		}

		/// <summary>
		/// Fetch the next sibling of @a prevLstDoc.
		/// </summary>
		/// <param name="prevLstDoc">The phase list to read the next sibling of.</param>
		/// <param name="nextLstDoc">The phase list to read into.</param>
		/// <returns>true if a next phase list was read</returns>
		public bool GetNext(MBPhaseListDoc prevLstDoc, MBPhaseListDoc nextLstDoc)
		{
			return GetNextChildCheckTag(prevLstDoc, nextLstDoc);
		}

		public void Remove(MBPhaseListDoc phaseLstDoc)
		{
			RemoveChild(phaseLstDoc, null);
		}
	}
}
