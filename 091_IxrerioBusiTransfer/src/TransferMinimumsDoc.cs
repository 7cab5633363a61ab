using System;
using System.Collections.Generic;
using System.Collections;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.PL;

namespace Ixrerio.Busi.Transfer
{
	/// <summary>
	/// Holds transfer minimums ordered by the ordinal comparison of SortCode, with item IDs taken
	/// from the owning TransferContainerDoc.
	/// </summary>
	public partial class TransferMinimumsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<TransferMinimumDoc>
	{
        public TransferMinimumsDoc()
            : base(TAG_NAME)
        { }

		public TransferMinimumsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{ }

		public int GetCount()
		{
			return (this.GetChildCount());
		}

		/// <summary>
		/// Adds a new TransferMinimumDoc to this container; minimums are maintained in 
		/// Category/Selector order.
		/// </summary>
		/// <param name="tMin">An existing or new TransferMinimumDoc to add</param>
		/// <returns>The ID of the TransferMinimumDoc added or already there.</returns>
		internal int Add([NotNull] TransferMinimumDoc tMin)
		{
			// Scratch doc that the child walk moves from node to node.
			TransferMinimumDoc aDoc = new TransferMinimumDoc();
			string newSortCode = tMin.SortCode;
			int minID;

			if (this.GetFirstChild(aDoc))
			{
				do
				{
					// The comparison is ordinal, so uppercase sorts before lowercase. SortCode is
					// plain concatenation, so "AB"+"C" and "A"+"BC" both give "ABC" and are
					// treated as the same position.
					int compRet = string.CompareOrdinal(aDoc.SortCode, newSortCode);
					if (compRet == 0)
					{
						// The cat/sel are equal, so see if the other values are too
						TransferMinimumDoc tmpDoc = new TransferMinimumDoc(aDoc);
						// The stored copy has its ID cleared so that the container-assigned ID
						// does not stop an equality match with the incoming item.
						tmpDoc.ID = 0;
						// An item with the same sort code but different content is not merged. The
						// scan goes on and inserts it after the equal-coded items.
						if (tMin.Equals(tmpDoc))
						{
							// They're  the same, so just return the one already there.
							return (aDoc.ID);
						}
					}
					else if (compRet > 0)
					{
                        // CustomData must be the owning TransferContainerDoc, because IDs are
                        // unique across the container rather than this list. An ID is consumed
                        // only when an item is actually inserted.
                        minID = (this.CustomData as TransferContainerDoc).IncrementLastUsedID();
						tMin.ID = minID;
						this.AddChildBefore(aDoc, tMin);
						return (minID);
					}
				} while (GetNextChild(aDoc, aDoc));
			}

            // The item sorts after every existing item, or the list is empty, so it is appended.
            minID = (this.CustomData as TransferContainerDoc).IncrementLastUsedID();
			tMin.ID = minID;
			this.AppendChild(tMin);
			return (minID);
		}
		
		/// <summary>
		/// Adds an item to the container based on an item in the project.
		/// </summary>
		/// <param name="projDoc">The project doc where the other item resides.</param>
		/// <param name="minRef">the ID of the project item to be used as the basis for the 
		/// item to be created in this container.</param>
		/// <returns>The ID of the item created.</returns>
		public int Add([NotNull] ProjectDoc projDoc, int minRef)
		{
			MinimumDoc min;

			// Returns -1 when the project has no minimum with that ID.
			if (!projDoc.Get(minRef, out min))
			{
				return (-1);
			}
			// Project items are always taken in outside-estimate mode, so project-specific IDs are
			// not carried over.
			return (this.Add(TransferMinimumDoc.GetFromProject(projDoc, min, true))); 
		}

        /// <summary>
        /// Adds an item to the container based on a price list item by cat/sel.
        /// </summary>
        /// <param name="pl">The price list to use.</param>
        /// <param name="cat">The category of the item to be found.</param>
        /// <param name="sel">The selector of the item to be found.</param>
        /// <returns>The ID of the item created.</returns>
		public int Add([NotNull] PriceList pl, [CanBeNull] string cat, [CanBeNull] string sel)
		{
			TransferMinimumDoc minDoc;

			// Returns 0 for a missing category or selector, which keeps it apart from -1 for an
			// item that is not found.
			if ((String.IsNullOrEmpty(cat)) || (String.IsNullOrEmpty(sel)))
			{
				return (0);
			}
			if (!TransferMinimumDoc.GetFromPricelist(pl, cat, sel, out minDoc) || (minDoc == null))
			{
				return (-1);
			}
			return (this.Add(minDoc));
		}
		/// <summary>
		/// Returns an item of the container by iteration.
		/// </summary>
		/// <returns>An enumerator over the items of the container.</returns>
		[NotNull]
		public IEnumerator GetEnumerator()
		{
			return (new XactDocGetFirstNextEnumerator<TransferMinimumDoc>(this));
		}
		/// <summary>
		/// Gets an item by reference.
		/// </summary>
		/// <param name="n">The 0-based ordinal position if the item in the container.</param>
		/// <returns>The item, or <c>null</c> if not found.</returns>
		[CanBeNull]
		public TransferMinimumDoc this[int n]
		{
			get
			{
				TransferMinimumDoc aDoc = new TransferMinimumDoc();
				if (!this.GetNthChild(n, aDoc))
				{
					return (null);
				}
				return (aDoc);
			}
		}

		public bool GetFirst([CanBeNull] out TransferMinimumDoc doc)
		{
			TransferMinimumDoc aDoc = new TransferMinimumDoc();
			if (this.GetFirstChild(aDoc))
			{
				doc = aDoc;
				return (true);
			}
			doc = null;
			return (false);
		}
		public bool GetNext(
			[NotNull] TransferMinimumDoc doc,
			out TransferMinimumDoc nextDoc)
		{
			TransferMinimumDoc aDoc = new TransferMinimumDoc();
			if (this.GetNextChild(doc, aDoc))
			{
				nextDoc = aDoc;
				return (true);
			}
			nextDoc = null;
			return (false);
		}
		/// <summary>
		/// Replaces doc with the next item, or with null at the end, while the return value says
		/// whether there was one.
		/// </summary>
		public bool GetNext(
			[CanBeNull] ref TransferMinimumDoc doc)
		{
			return (this.GetNext(doc, out doc));
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MINIMUM");

	}
}
