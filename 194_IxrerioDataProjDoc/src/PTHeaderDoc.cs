/*
 * Represents a PT_HEADER XML element whose children are PTItemDoc items, and offers ordered
 * traversal over them, filtered searches, and totals of numeric pieces across the items that pass
 * coverage, sub-limit and category filters. Every walk begins with GetFirst and moves forward with
 * GetNext(ref), which sets the cursor to null once no next item exists. The public Get… amount
 * methods all pass through the GetDataPiece overloads, which add up each matching item's own
 * value. foreach over this object uses XactDocGetFirstNextEnumerator. GroupingID is kept only in a
 * field and is not written to the element.
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Collections;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    public partial class PTHeaderDoc: XactDoc, IEnumerable, VelroFenDocGetFirst<PTItemDoc> 
    {
        /// <summary>
        /// Element tag for this document, returned by EleTag and passed to the base constructors,
        /// so new and parented headers get the same element name.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_HEADER");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        /// <summary>
        /// Prefix handed to ReadIDAttribute and WriteIDAttribute. The ID schema pattern "PT[0-9]+"
        /// expects the attribute text to start with it.
        /// </summary>
        private const string ID_PREFIX = "PT";

        public PTHeaderDoc() : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Creates the header under the given parent document with the PT_HEADER tag.
        /// </summary>
        public PTHeaderDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Builds a header from an existing peer through the base peer constructor.
        /// </summary>
        public PTHeaderDoc([NotNull] PTHeaderDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Appends the item as the last child, so it comes after every existing item in
        /// GetFirst/GetNext order.
        /// </summary>
        public void Add([NotNull] PTItemDoc itemDoc)
        {
            this.AppendChild(itemDoc);
        }

        public void Remove(PTItemDoc doc)
        {
            this.RemoveChild(doc, null);
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Passes a new PTItemDoc to GetFirstChild, which binds it to the first child. On failure
        /// the out value is null rather than the empty instance, so callers can test either the
        /// return value or the reference.
        /// </summary>
        public bool GetFirst(out PTItemDoc doc)
        {
            PTItemDoc d = new PTItemDoc();
            if (GetFirstChild(d))
            {
                doc = d;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Works like GetFirst but starts from the child after doc. nextDoc is null when doc is the
        /// last item.
        /// </summary>
        public bool GetNext([NotNull] PTItemDoc doc, out PTItemDoc nextDoc)
        {
            PTItemDoc d = new PTItemDoc();
            if (this.GetNextChild(doc, d))
            {
                nextDoc = d;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Cursor form used by all the loops in this class. The same variable is both input and
        /// output, so when there is no next item it becomes null and the loop stops.
        /// </summary>
        public bool GetNext(ref PTItemDoc doc)
        {
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// Mirrors GetNext in the backward direction. prevDoc is null when doc is the first item.
        /// </summary>
        public bool GetPrev([NotNull]PTItemDoc doc, out PTItemDoc prevDoc)
        {
            PTItemDoc d = new PTItemDoc();
            if (this.GetPrevChild(doc, d))
            {
                prevDoc = d;
                return true;
            }
            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Moves the cursor back by one. After a false return, doc is null.
        /// </summary>
        public bool GetPrev(ref PTItemDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        /// <summary>
        /// Argument order differs from the five-parameter overload. This form requires item
        /// activity (mustHaveItemAct true) but not a receipt (mustHaveReceipt false).
        /// </summary>
        public bool GetFirstNonEmpty(out PTItemDoc item, KeyList categoryList, [NotNull]CoverageIDList covIDList)
        {
            return GetFirstNonEmpty(out item, covIDList, categoryList, false, true);
        }

        /// <summary>
        /// Returns the first item that passes three filters in turn: the category is in
        /// categoryList (a null list accepts every category, but an empty non-null list accepts
        /// none), the coverage is in covIDList, and, if mustHaveItemAct is set, the item's own
        /// GetFirstNonEmpty finds an activity (with a receipt when mustHaveReceipt is set). On a
        /// false return, item ends as null because the final GetNext cleared it.
        /// </summary>
        public bool GetFirstNonEmpty(out PTItemDoc item, [NotNull]CoverageIDList covIDList, KeyList categoryList, bool mustHaveReceipt, bool mustHaveItemAct)
        {
            if (GetFirst(out item))
            {
                do
                {
                    if (categoryList == null || categoryList.Contains(item.Cat))
                    {
                        if (covIDList.Contains(item.CoverageID))
                        {
                            PTItemActDoc itemActDoc;
                            if (! mustHaveItemAct || item.GetFirstNonEmpty(out itemActDoc, mustHaveReceipt))
                            {
                                return true;
                            }
                        }
                    }
                    
                } while (GetNext(ref item));
            }
            return false;
        }

        /// <summary>
        /// Passes a null category list, so items of every category are considered. Item activity is
        /// required and a receipt is not.
        /// </summary>
        public bool GetNextNonEmpty(ref PTItemDoc item, [NotNull]CoverageIDList covIDList)
        {
            return GetNextNonEmpty(ref item, covIDList, null, false, true);
        }

        /// <summary>
        /// Uses the same filters as GetFirstNonEmpty but begins with the item after the one passed
        /// in, so the current item is never returned again. Repeated calls step through the
        /// matches, and item is null once they run out.
        /// </summary>
        public bool GetNextNonEmpty(ref PTItemDoc item, [NotNull]CoverageIDList covIDList, KeyList categoryList, bool mustHaveReceipt, bool mustHaveItemAct)
        {
            if (GetNext(ref item))
            {
                do
                {
                    if (categoryList == null || categoryList.Contains(item.Cat))
                    {
                        if (covIDList.Contains(item.CoverageID))
                        {
                            PTItemActDoc itemActDoc;
                            if (!mustHaveItemAct || item.GetFirstNonEmpty(out itemActDoc, mustHaveReceipt))
                            {
                                return true;
                            }
                        }
                    }
                } while (GetNext(ref item));
            }
            return false;
        }

        /// <summary>
        /// Number of children reported by the base element, excluded from the generated schema.
        /// </summary>
        public int Count
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCount(); }
        }

        /// <summary>
        /// Optional "name" attribute, read and written as a string on this element.
        /// </summary>
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME,value); }
        }

        [NotNull]
        public static string IDPrefix { [SchemaMethod(ExcludeFromSchema = true)] get { return ID_PREFIX; } }

        /// <summary>
        /// Integer ID kept in the ID attribute, with ID_PREFIX handed to the base read and write
        /// helpers.
        /// </summary>
        [NotNull]
        public int ID 
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Pattern = "PT[0-9]+", Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadIDAttribute(IDPrefix);} 
            set { WriteIDAttribute(IDPrefix, value);}
        }

        /// <summary>
        /// Each amount getter below adds up one PTDataPiece over the items whose coverage is in
        /// covIDList, narrowed by catList (null or empty means every category). The second overload
        /// of each pair also narrows by the (coverage, sub-coverage) pairs in subIDList.
        /// </summary>
        public double GetBaseAmount([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.BaseAmount, covIDList, catList);
        }

        public double GetBaseAmount([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.BaseAmount, covIDList, subIDList, catList);
        }

        public double GetBSC([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.BSC, covIDList, catList);
        }

        public double GetBSC([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.BSC, covIDList, subIDList, catList);
        }

        public double GetAddons([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.Addons, covIDList, catList);
        }

        public double GetAddons([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.Addons, covIDList, subIDList, catList);
        }

        public double GetSalesTax([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.SalesTax, covIDList, catList);
        }

        public double GetSalesTax([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.SalesTax, covIDList, subIDList, catList);
        }

        public double GetReplacementCost([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.ReplacementCost, covIDList, catList);
        }

        public double GetReplacementCost([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.ReplacementCost, covIDList, subIDList, catList);
        }

        public double GetRecoverableDepreciation([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RecoverableDepreciation, covIDList, catList);
        }

        public double GetRecoverableDepreciation([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RecoverableDepreciation, covIDList, subIDList, catList);
        }

        public double GetNonRecoverableDepreciation([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDList, catList);
        }

        public double GetNonRecoverableDepreciation([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDList, subIDList, catList);
        }

        public double GetDepreciation([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.Depreciation, covIDList, catList);
        }

        public double GetDepreciation([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.Depreciation, covIDList, subIDList, catList);
        }

        public double GetACV([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.ACV, covIDList, catList);
        }

        public double GetACV([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.ACV, covIDList, subIDList, catList);
        }

        public double GetSalvageInsured([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.SalvageInsured, covIDList, catList);
        }

        public double GetSalvageInsured([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.SalvageInsured, covIDList, subIDList, catList);
        }

        /// <summary>
        /// This overload takes no category list. It reaches GetDataPiece with a null catList, so
        /// items of every category in the listed coverages are summed.
        /// </summary>
        public double GetSalvageOther([NotNull]CoverageIDList covIDList)
        {
            return GetDataPiece(PTDataPiece.SalvageOther, covIDList);
        }

        public double GetSalvageOther([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.SalvageOther, covIDList, subIDList, catList);
        }

        public double GetSalvageTotal([NotNull]CoverageIDList covIDList)
        {
            return GetDataPiece(PTDataPiece.SalvageTotal, covIDList);
        }

        public double GetSalvageTotal([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.SalvageTotal, covIDList, subIDList, catList);
        }

        public double GetAdjustedTotal([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.AdjustedTotal, covIDList, catList);
        }

        public double GetAdjustedTotal([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.AdjustedTotal, covIDList, subIDList, catList);
        }

        public double GetARC([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.ARC, covIDList, catList);
        }

        public double GetARC([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.ARC, covIDList, subIDList, catList);
        }

        /// <summary>
        /// Single-argument form with no category or sub-limit filter, so the sum covers every item
        /// in the given coverages.
        /// </summary>
        public double GetEffectiveARC([NotNull]CoverageIDList covIDList)
        {
            return GetDataPiece(PTDataPiece.EffectiveARC, covIDList);
        }

        public double GetEffectiveARC([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.EffectiveARC, covIDList, subIDList, catList);
        }

        /// <summary>
        /// Forwards with a null category list, which gives the same result as the catList overload
        /// with no category filter.
        /// </summary>
        public double GetRCBEstimatedTotal([NotNull]CoverageIDList covIDList)
        {
            return GetRCBEstimatedTotal(covIDList, null);
        }

        public double GetRCBEstimatedTotal([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBEstimatedTotal, covIDList, catList);
        }

        public double GetRCBEstimatedTotal([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBEstimatedTotal, covIDList, subIDList, catList);
        }

        public double GetRCBPaid([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBPaid, covIDList, catList);
        }

        public double GetRCBPaid([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBPaid, covIDList, subIDList, catList);
        }

        public double GetRCBPreviouslyPaid([NotNull]CoverageIDList covIDList)
        {
            return GetDataPiece(PTDataPiece.RCBPreviouslyPaid, covIDList);
        }

        public double GetRCBPreviouslyPaid([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBPreviouslyPaid, covIDList, subIDList, catList);
        }

        /// <summary>
        /// Forwards with a null category list, so every category in the listed coverages counts
        /// toward the remaining estimate.
        /// </summary>
        public double GetRCBEstimatedRemaining([NotNull]CoverageIDList covIDList)
        {
            return GetRCBEstimatedRemaining(covIDList, null);
        }

        public double GetRCBEstimatedRemaining([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBEstimatedRemaining, covIDList, catList);
        }

        public double GetRCBEstimatedRemaining([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBEstimatedRemaining, covIDList, subIDList, catList);
        }

        public double GetRCBDeferredPayment([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBDeferredPayment, covIDList, catList);
        }

        public double GetRCBDeferredPayment([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBDeferredPayment, covIDList, subIDList, catList);
        }

        public double GetRCBCurrentPayment([NotNull]CoverageIDList covIDList)
        {
            return GetDataPiece(PTDataPiece.RCBCurrentPayment, covIDList);
        }

        public double GetRCBCurrentPayment([NotNull]CoverageIDList covIDList, [NotNull]SubLimitIDList subIDList, KeyList catList)
        {
            return GetDataPiece(PTDataPiece.RCBCurrentPayment, covIDList, subIDList, catList);
        }

        /// <summary>
        /// Chains to the sub-limit overload with both extra filters null, so only coverage
        /// membership limits the sum.
        /// </summary>
        internal double GetDataPiece(PTDataPiece dp, [NotNull]CoverageIDList covIDList)
        {
            return GetDataPiece(dp, covIDList, null);
        }

        internal double GetDataPiece(PTDataPiece dp, [NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetDataPiece(dp, covIDList, null, catList);
        }

        /// <summary>
        /// Walks every item and adds itemDoc.GetDataPiece(dp) for each one that passes the filters.
        /// The coverage must be in covIDList. If subIDLIst is non-empty, the (CoverageID,
        /// SubCoverage) pair must be listed. If catList is non-empty, the category must be in it.
        /// The continue in a do-while jumps to the while condition, so GetNext still advances.
        /// Example: items (cov 1, cat A, 10), (cov 1, cat B, 5), (cov 2, cat A, 7) with covIDList
        /// {1} and catList {A} give 10. With catList null the result is 15.
        /// </summary>
        internal double GetDataPiece(PTDataPiece dp, [NotNull]CoverageIDList covIDList, SubLimitIDList subIDLIst, KeyList catList)
        {
            PTItemDoc itemDoc;
            double total = 0;
            if (GetFirst(out itemDoc))
            {
                do
                {
                    if (covIDList.Contains(itemDoc.CoverageID))
                    {
                        if (subIDLIst != null && subIDLIst.Count != 0)
                        {
                            if (!subIDLIst.ListContains(itemDoc.CoverageID, itemDoc.SubCoverage))
                                continue;
                        }
                        if (catList == null || catList.Count == 0 || catList.Contains(itemDoc.Cat))
                        {
                            total += itemDoc.GetDataPiece(dp);
                        } 
                    }
                } while (GetNext(ref itemDoc));
            }
            return total;
        }

        /// <summary>
        /// Applies only the coverage filter and passes grouped on to each item's GetDataPiece,
        /// which decides how that flag changes the item's value. This overload walks with foreach
        /// instead of the GetFirst/GetNext cursor.
        /// </summary>
        internal double GetDataPiece(PTDataPiece dp, [NotNull]CoverageIDList covIDList, bool grouped)
        {
            double total = 0;
            foreach (PTItemDoc item in this)
            {
                if (covIDList.Contains(item.CoverageID))
                {
                    total += item.GetDataPiece(dp, grouped);
                }
            }
            
            return total;
        }

        /// <summary>
        /// Sums only the items whose coverage and sub-coverage both equal the given numbers
        /// exactly. With no match the result is 0.
        /// </summary>
        internal double GetDataPiece(PTDataPiece dp, int covID, int subCovID)
        {
            double total = 0;
            foreach (PTItemDoc item in this)
            {
                if (item.CoverageID == covID && item.SubCoverage == subCovID)
                {
                    total += item.GetDataPiece(dp);
                }
            }
            
            return total;
        }

        /// <summary>
        /// Stops at the first item in a listed coverage whose own CheckForNonZeroPiece is true, so
        /// it may not visit later items. It returns false for an empty header or when no item
        /// matches.
        /// </summary>
        internal bool CheckForNonZeroPiece(PTDataPiece dp, [NotNull]CoverageIDList covIDList) 
        {
            PTItemDoc itemDoc;
            if (GetFirst(out itemDoc))
            {
                do 
                {
                    if (covIDList.Contains(itemDoc.CoverageID) && itemDoc.CheckForNonZeroPiece(dp)) return true;
                } while (GetNext(ref itemDoc));
            }
            return false;
        }

        /// <summary>
        /// True when at least one item with exactly this coverage ID says it should be shown. It
        /// returns false when there are no items or none match.
        /// </summary>
        public bool Show(int covID)
        {
            PTItemDoc doc;
            if (GetFirst(out doc))
            {
                do
                {
                    if (covID == doc.CoverageID && doc.Show()) return true;
                } while (GetNext(ref doc));
            }

            return false;
        }

        /// <summary>
        /// Forwards with no sub-limit filter.
        /// </summary>
        public double GetACVPaid([NotNull]CoverageIDList covIDList, KeyList catList)
        {
            return GetACVPaid(covIDList, null, catList);
        }

        /// <summary>
        /// Uses the same coverage, sub-limit and category filters as GetDataPiece, then sums at the
        /// activity level instead of taking an item-level piece. An activity's ACV counts only if
        /// it is not deleted, not a direct replacement, and has its ACVPaid flag set. Example: one
        /// matching item with activities of ACV 100 (paid), 40 (paid but deleted) and 25 (not paid)
        /// gives 100.
        /// </summary>
        public double GetACVPaid([NotNull]CoverageIDList covIDList, SubLimitIDList subIDList, KeyList catList)
        {
            double rtn = 0;
            PTItemDoc itemDoc;
            if (GetFirst(out itemDoc))
            {
                do
                {
                    if (covIDList.Contains(itemDoc.CoverageID))
                    {
                        if (subIDList != null && subIDList.Count != 0)
                        {
                            // A skipped item still reaches the outer while condition, so the outer
                            // cursor moves on to the next item.
                            if (!subIDList.ListContains(itemDoc.CoverageID, itemDoc.SubCoverage))
                                continue;
                        }
                        if (catList == null || catList.Count == 0 || catList.Contains(itemDoc.Cat))
                        {
                            PTItemActDoc itemActDoc;
                            if (itemDoc.GetFirst(out itemActDoc))
                            {
                                do
                                {
                                    if (!itemActDoc.Deleted && !itemActDoc.IsDirectReplacement && itemActDoc.ACVPaid)
                                    {
                                        rtn += itemActDoc.ACV;
                                    }
                                } while (itemDoc.GetNext(ref itemActDoc));
                            }
                        }
                    }
                } while (GetNext(ref itemDoc));
            }
            return rtn;
        }

        /// <summary>
        /// True only when every item is deleted. A header with no items also counts as deleted,
        /// because the loop never runs and true is returned.
        /// </summary>
        public bool Deleted
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                PTItemDoc itemDoc;
                if (GetFirst(out itemDoc))
                {
                    do
                    {
                        if (!itemDoc.Deleted) return false;
                    } while (GetNext(ref itemDoc));
                }
                return true;
            }
        }

        /// <summary>
        /// Binds a new PTItemDoc to the nth child through GetNthChild and returns null when that
        /// fails, for example when n is outside the children, instead of throwing.
        /// </summary>
        public PTItemDoc this[int n]
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                PTItemDoc itemDoc = new PTItemDoc();
                if (GetNthChild(n, itemDoc))
                    return itemDoc;
                return null;
            }
        }

        /// <summary>
        /// In-memory grouping number. It is not read from or written to the XML and holds 0 until
        /// it is set.
        /// </summary>
        public int GroupingID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return groupingID; }
            set { groupingID = value; }
        }

        int groupingID;

        /// <summary>
        /// Asks each item in child order to convert its own tax amounts to a rate. The header does
        /// no conversion itself.
        /// </summary>
        internal void ConvertTaxDollarsToRate()
        {
            foreach (PTItemDoc itemDoc in this)
            {
                itemDoc.ConvertTaxDollarsToRate();
            }
        }

        /// <summary>
        /// Gives IEnumerable support, so foreach visits the items in the same first-to-next order
        /// as GetFirst and GetNext.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<PTItemDoc>(this);
        }
    }
}
