using System;
using System.Collections;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Doc containing project specific phase schedule.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class PhasesLevDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PhaseLevDoc>
	{
		#region Private Variables

		/// <summary>
		/// Attributes and element identifiers
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PHASES");

		#endregion 

		#region Public Functions

		/// <summary>
		/// Default constructor
		/// </summary>
		public PhasesLevDoc() : base(TAG_NAME) { }
		public PhasesLevDoc(PhasesLevDoc peer) : base(peer) { }
		public PhasesLevDoc(XactDoc parent) : base(parent, TAG_NAME) { }

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Assigns the doc to another
		/// </summary>
		/// ----------------------------------------------------------------------------------
		public void Assign(PhasesLevDoc peer)
		{
			base.Assign(peer);
		}

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// As there can be only one phase per each ID this function updates the predecessor
		/// of an existing phase with the same ID, or otherwise appends the specified doc.
		/// </summary>
		/// <param name="phaseLevDoc"></param>
		/// ----------------------------------------------------------------------------------
		public void Add(PhaseLevDoc phaseLevDoc)
		{
			// Scratch doc that the child walk below moves from one existing phase to the next.
			PhaseLevDoc doc = new PhaseLevDoc();

			int id = phaseLevDoc.ID;
			// An empty container skips the search and appends right away.
			if (GetFirstChild(doc))
			{
				do
				{
					int id1 = doc.ID;
					// IDs are unique within the schedule, so the first match is the only one to
					// update.
					if (id == id1)
					{
                        // Only the predecessor is copied; the passed doc is not stored, and any
                        // other attributes it carries are dropped.
                        doc.PredID = phaseLevDoc.PredID;
						return;
					}
				} while (GetNextChild(doc, doc));
			}
			// Appends the caller's own doc, not a copy, when no phase has this ID.
			AppendChild(phaseLevDoc);
		}

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Standard function used to remove child doc
		/// </summary>
		/// <param name="doc"></param>
		/// ----------------------------------------------------------------------------------
		public void Remove(PhaseLevDoc doc)
		{
			// Removal goes by the doc handed in, so it has to refer to a child of this container.
			RemoveChild(doc, null);
		}

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Standard retrieval function by ID.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="doc"></param>
		/// <returns></returns>
		/// ----------------------------------------------------------------------------------
		public bool GetFromID(int id, out PhaseLevDoc doc)
		{
			// Linear scan; schedules are small, and there is no index by ID.
			if (GetFirst(out doc))
			{
				do
				{
					if (doc.ID == id)
					{
						return true;
					}

				} while (GetNext(ref doc));
				// After a full walk GetNext has set doc to null, so this branch only runs if the
				// walk stops early.
				if (doc != null)
				{
					doc.ResetDoc();
				}
			}
			// On a miss, doc is null for an empty container and otherwise whatever the walk left
			// in it, so callers should rely on the return value alone.
			return false;
		}

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Retrieve the first child
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		/// ----------------------------------------------------------------------------------
		public bool GetFirst(out PhaseLevDoc doc)
		{
			// A fresh doc is created on every call, so each result can be held independently of
			// later walks.
			PhaseLevDoc childDoc = new PhaseLevDoc();
			if (GetFirstChild(childDoc))
			{
				doc = childDoc;
				return true;
			}
			doc = null;
			return false;
		}

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Retrieve the next child
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		/// ----------------------------------------------------------------------------------
		public bool GetNext(PhaseLevDoc doc, out PhaseLevDoc nextDoc)
		{
			PhaseLevDoc childDoc = new PhaseLevDoc();

			// Moves from the given child to its next sibling; a new doc is used so the caller's
			// doc stays where it was.
			if (GetNextChild(doc, childDoc))
			{
				nextDoc = childDoc;
				return true;
			}
			// Null at the end marks that the walk is finished.
			nextDoc = null;
			return false;
		}
		public bool GetNext(ref PhaseLevDoc doc)
		{
			// Uses one variable for both arguments; doc is read before the out assignment, so the
			// walk advances in place and ends with null.
			return GetNext(doc, out doc);
		}
		#endregion

		#region Public Properties

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Control is mapped to this Data Object's tag name
		/// </summary>
		/// ----------------------------------------------------------------------------------
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Child doc count.
		/// </summary>
		/// ----------------------------------------------------------------------------------
		public int Count
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				// Counts every child element under PHASES.
				return GetChildCount();
			}
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates through GetFirst and GetNext, so each item is a new doc.
			return new XactDocGetFirstNextEnumerator<PhaseLevDoc>(this);
		}

		/// ----------------------------------------------------------------------------------
		/// <summary>
		/// Represents indexed access to children on the back end.  Returns null if no child exists.
		/// </summary>
		/// ----------------------------------------------------------------------------------
		public PhaseLevDoc this[int n]
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				PhaseLevDoc doc = new PhaseLevDoc();

				// Out-of-range n returns null rather than throwing.
				if (GetNthChild(n, doc))
				{
					return doc;
				}
				else
				{
					return null;
				}
			}
		}
		#endregion
	}
}
