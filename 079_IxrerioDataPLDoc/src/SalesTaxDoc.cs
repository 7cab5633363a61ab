/*
 * Sales tax entries and their containers in a price list document tree, with duplicate checks on
 * the tax type key. A SalesTaxDoc's parent is a SalesTaxesDoc, and that container's parent is a
 * JurisdictionDoc, so GetJuris climbs two levels. SalesTaxesDoc walks its children first to last
 * through GetFirst and GetNext; Get, enumeration and the Type setter's duplicate check all build
 * on that walk. When a type or item list name collides, the code finds the next free key with
 * SysString.IncrementCode and throws a DuplicateException carrying the rejected and the suggested
 * key, leaving the tree unchanged.
 */
using System;

using Ixrerio.Data.ProjPLShared;

using Core.Sys;
using Core.Data;



namespace Ixrerio.Data.PLDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SalesTaxDoc : ProjPLShared.SalesTaxDoc
    {
        public SalesTaxDoc()
        {
        }

        public SalesTaxDoc(SalesTaxDoc peer)
            : base(peer)
        {
        }

        /////////////////
        // Data Functions
        /////////////////

        public void Assign(ProjPLShared.SalesTaxDoc peer)
        {
            base.Assign(peer);
        }

        ///////////////////////
		// Accessors & Mutators
        ///////////////////////
        
        public new string Type
        {
            get
            {
                return base.Type;
            }

            // Loads the parent container into salesTaxesDoc and, if a sibling already has the new
            // type, throws with the old value, the new value and the next unused code, so the
            // stored type stays as it was. A doc with no parent skips the check and accepts any
            // value.
            set
            {
                string oldValue = this.Type;
                // Returning early on an unchanged value also keeps the entry from matching itself
                // in the sibling scan below.
                if (oldValue == value)
                    return;

                SalesTaxesDoc salesTaxesDoc = new SalesTaxesDoc();
                ProjPLShared.SalesTaxDoc doc;
                if (GetParent(salesTaxesDoc) && salesTaxesDoc.Get(value, out doc))
                {
                    string nextAvailCode = value;
                    do
                    {
                        // Steps the candidate code, passing 40 as given, until no sibling has it;
                        // the loop ends only when Get finds no match.
                        SysString.IncrementCode(ref nextAvailCode, 40);
                    }
                    while (salesTaxesDoc.Get(nextAvailCode, out doc));

                    throw new DuplicateException(oldValue, value, nextAvailCode, DuplicateException.DuplicateType.SalesTax);
                }

                base.Type = value;
            }
        }

		// GetJuris - if we are in a sales tax record,
        // we can get a pointer to the jurisdiction it came from.
        public bool GetJuris(out JurisdictionDoc juris)
        {
            // With no parent container, juris stays null; with a container that has no
            // jurisdiction parent, juris comes back as the empty JurisdictionDoc that
            // SalesTaxesDoc.GetJuris creates, so callers should test the return value, not juris.
            juris = null;

            SalesTaxesDoc salesTaxesDoc = new SalesTaxesDoc();
            if (GetParent(salesTaxesDoc) &&	salesTaxesDoc.GetJuris(out juris))
                return true;

            return false;
        }
	}








	[ClassCertified(NoMonetaryCalculations = true)]
    public class SalesTaxesDoc : ProjPLShared.SalesTaxesDoc, VelroFenDocGetFirst<SalesTaxDoc>
    {
        public SalesTaxesDoc()
        {
        }

        public SalesTaxesDoc(SalesTaxesDoc peer)
            : base(peer)
        {
        }

        public SalesTaxesDoc(XactDoc parent)
            : base(parent)
        {
        }

        /////////////////
        // Data Functions
        /////////////////

        public void Assign(ProjPLShared.SalesTaxesDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Rejects a type that any existing child already has, throwing with an empty old value and
        /// the next free type; otherwise inserts before appendBeforeDoc, or at the end when it is
        /// null.
        /// </summary>
        public void Add(SalesTaxDoc appendBeforeDoc, SalesTaxDoc salesTaxDoc)
        {
            string type = salesTaxDoc.Type;

            ProjPLShared.SalesTaxDoc doc;
            if (Get(type, out doc))
            {
                string nextAvailType = type;
                do
                {
                    SysString.IncrementCode(ref nextAvailType, 40);
                }
                while (Get(nextAvailType, out doc));

                throw new DuplicateException("", type, nextAvailType, DuplicateException.DuplicateType.SalesTax);
            }

            if (appendBeforeDoc == null)
            {
                base.AppendChild(salesTaxDoc);
            }
            else
            {
                base.AddChildBefore(appendBeforeDoc, salesTaxDoc);
            }
        }

        /// <summary>
        /// Linear scan from the first child; returns the first child whose Type equals type by
        /// ordinal string equality, or false with doc null once the children run out.
        /// </summary>
        public bool Get(string type, out SalesTaxDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Type == type)
                        return true;
                }
                while (GetNext(ref doc));
            }
            return false;
        }

        /// <summary>
        /// Builds a new SalesTaxDoc for the result; doc is null when the container has no children.
        /// </summary>
        public bool GetFirst(out SalesTaxDoc doc)
        {
            SalesTaxDoc tmpDoc = new SalesTaxDoc();
            if (base.GetFirstChild(tmpDoc))
            {
                doc = tmpDoc;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Fills a fresh SalesTaxDoc rather than the one passed in; nextDoc is null after the last
        /// child.
        /// </summary>
        public bool GetNext(SalesTaxDoc doc, out SalesTaxDoc nextDoc)
        {
            SalesTaxDoc tmpDoc = new SalesTaxDoc();
            if (base.GetNextChild(doc, tmpDoc))
            {
                nextDoc = tmpDoc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Advances doc in place to its next sibling and sets it to null at the end; this form
        /// drives the do-while scan in Get.
        /// </summary>
        public bool GetNext(ref SalesTaxDoc doc)
        {
            return GetNext(doc, out doc);
        }

        public bool GetJuris(out JurisdictionDoc juris)
        {
            // juris is always assigned a new object, even when there is no parent, so it is never
            // null on return.
            juris = new JurisdictionDoc();
            if (base.GetParent(juris))
                return true;

            return false;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<SalesTaxDoc>(this);
        }

        /// <summary>
        /// Returns null when GetNthChild finds no child at n, rather than throwing.
        /// </summary>
        public SalesTaxDoc this[int n]
        {
            get
            {
                SalesTaxDoc salesTaxDoc = new SalesTaxDoc();
                if (GetNthChild(n, salesTaxDoc))
                    return salesTaxDoc;
                else
                    return null;
            }
        }

		/// <summary>
		/// Moves salesTax to newNthPosition among the remaining children and returns the position
		/// it ended in. A copy is taken before removal so it can be reinserted. An empty container,
		/// or a position past the remaining count, appends the copy. Example with three other
		/// children: position 1 steps once to the second child and inserts before it, returning 1;
		/// position 5 fails on the third step and appends, returning 3.
		/// </summary>
		public int RepositionSalesTax(SalesTaxDoc salesTax, int newNthPosition)
        {
			SalesTaxDoc sDoc = new SalesTaxDoc(salesTax);
			base.Remove(salesTax);
			ProjPLShared.SalesTaxDoc doc;
			if (!base.GetFirst(out doc))
			{
				base.AppendChild(sDoc);
				return 0;
			}
			if (newNthPosition == 0)
			{
				// Position zero inserts ahead of the current first child.
				base.GetFirstChild(doc);
				base.AddChildBefore(doc, sDoc);
				return 0;
			}
			int i = 0;
			for (;i < newNthPosition;i++ )
			{
				if (!base.GetNext(ref doc))
				{
					base.AppendChild(sDoc);
					return (i + 1);
				}
			}
			base.AddChildBefore(doc, sDoc);
			return i;
		}
    }




	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class SalesTaxItemListsDoc : SalesTaxItemListsDocShared
    {
		public SalesTaxItemListsDoc()
		{
		}

		public SalesTaxItemListsDoc(SalesTaxItemListsDoc peer)
			: base(peer)
		{
		}

		public SalesTaxItemListsDoc(XactDoc parent)
			: base(parent)
		{
		}

		/////////////////
		// Data Functions
		/////////////////

		public void Assign(SalesTaxItemListsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Keeps children in ascending ordinal order of Name: the new list goes before the first
		/// child whose name sorts after it, or at the end. An equal name throws with a suggested
		/// free name and adds nothing. Example: with children A and C, B is inserted before C. The
		/// doc instance is reused as the cursor by GetNextChild.
		/// </summary>
		public void Add(SalesTaxItemListDoc salesTaxItemListDoc)
		{
			SalesTaxItemListDoc doc = new SalesTaxItemListDoc();
			string name = salesTaxItemListDoc.Name;

			if (base.GetFirstChild(doc))
			{
				do
				{
					if (doc.Name == name)
					{
						string nextAvailName = this.GetNextAvailSalesTaxItemListName(name);
						throw new DuplicateException("", name, nextAvailName, DuplicateException.DuplicateType.SalesTaxItemList);
					}
					if (string.CompareOrdinal(doc.Name, name) > 0)
					{
						base.AddChildBefore(doc, salesTaxItemListDoc);
						return;
					}
				}
				while (base.GetNextChild(doc, doc));
			}

			base.AppendChild(salesTaxItemListDoc);
		}

		/// <summary>
		/// Steps name through SysString.IncrementCode until Get finds no list with it, so the name
		/// passed in is never returned.
		/// </summary>
		public string GetNextAvailSalesTaxItemListName(string name)
		{
			string nextAvailName = name;
			SalesTaxItemListDoc garbage;
			do
			{
				SysString.IncrementCode(ref nextAvailName, 40);
			}
			while (Get(nextAvailName, out garbage));
			return nextAvailName;
		}

		/// <summary>
		/// Removes doc with none of the name or ordering checks that Add performs.
		/// </summary>
		public void RawRemove(SalesTaxItemListDoc doc)
		{
			base.RemoveChild(doc, null);
		}
    }
}
