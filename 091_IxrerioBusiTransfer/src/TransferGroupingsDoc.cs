/*
 * Keeps a list of grouping documents as child elements under the GROUPS tag. Add strips the Items
 * from a grouping and from all of its subgroups before appending it, so only the grouping
 * structure is stored. Iteration creates a new GroupingDoc at each step and returns null at the
 * end. FindByID and MaxDepth scan only the top-level children.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.Transfer
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class TransferGroupingsDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("GROUPS");

		public TransferGroupingsDoc()
			: base(TAG_ID)
		{
		}

		public TransferGroupingsDoc(TransferGroupingsDoc peer)
			: base(peer)
		{
		}

		public TransferGroupingsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public int Count
		{
			get { return GetChildCount(); }
		}

		public void Assign(TransferGroupingsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// A new GroupingDoc is built from grp, and Items are cleared on it rather than on the
		/// caller's object.
		/// </summary>
		public void Add(GroupingDoc grp)
		{
			GroupingDoc dup = new GroupingDoc(grp);
			CleanProjectGrp(dup);
			AppendChild(dup);
		}

		/// <summary>
		/// Recurses through every subgroup, giving each one an empty ItemsDoc.
		/// </summary>
		private static void CleanProjectGrp(GroupingDoc grp)
		{
			grp.Items = new ItemsDoc();
			GroupingDoc subg;
			if (grp.GetFirst(out subg))
			{
				do
				{
					CleanProjectGrp(subg);
				} while (grp.GetNext(ref subg));
			}
		}

		public bool Get(int n, GroupingDoc doc)
		{
			return GetNthChild(n, doc);
		}

		public bool GetFirst(out GroupingDoc doc)
		{
			var prep = new GroupingDoc();
			bool gotIt = GetFirstChild(prep);
			doc = (gotIt) ? prep : null;
			return gotIt;
		}

		/// <summary>
		/// Sets nextDoc to null when there is no next child, which ends the loops in FindByID and
		/// MaxDepth.
		/// </summary>
		public bool GetNext(GroupingDoc doc, out GroupingDoc nextDoc)
		{
			var prep = new GroupingDoc();
			bool gotIt = GetNextChild(doc, prep);
			nextDoc = (gotIt) ? prep : null;
			return gotIt;
		}

		/// <summary>
		/// Replaces the caller's reference, setting it to null once the last child has been passed.
		/// </summary>
		public bool GetNext(ref GroupingDoc doc)
		{
			return GetNext(doc, out doc);
		}

		public bool GetPrev(GroupingDoc doc, GroupingDoc prevDoc)
		{
			return GetPrevChild(doc, prevDoc);
		}

		public bool GetPrev(GroupingDoc doc)
		{
			// Reuses doc as the output, so on success it is overwritten with the previous child.
			return GetPrevChild(doc, doc);
		}

		/// <summary>
		/// This is a linear scan of the top-level groups only. When nothing matches, doc is null
		/// and the method returns false.
		/// </summary>
		public bool FindByID(int groupID, out GroupingDoc doc)
		{
			GetFirst(out doc);
			while (doc != null)
			{
				if (doc.ID == groupID)
				{
					return true;
				}
				GetNext(ref doc);
			}
			return false;
		}

		/// <summary>
		/// Returns the largest GroupSubtreeDepth among the top-level groups, or 0 when the list is
		/// empty.
		/// </summary>
		public int MaxDepth()
		{
			int maxDepth = 0;
			GroupingDoc grp;
			if (GetFirst(out grp))
			{
				do
				{
					int localDepth = grp.GroupSubtreeDepth;
					maxDepth = Math.Max(localDepth, maxDepth);
				} while (GetNext(ref grp));
			}
			return maxDepth;
		}
	}
}
