/*
 * Models a payment distribution as XML-backed documents: a per-coverage distribution element that
 * lazily owns a container of per-sub-coverage distribution elements. Both element types keep a
 * coverage or sub-coverage ID, an amount and a deferred portion as attributes, and derive their
 * ACV amount as amount minus deferred. Amount setters reject negative values and round to two
 * decimals before writing. The container walks its children with first, next and previous calls
 * that each build a fresh child object, and its lookup by sub-coverage ID scans the children in
 * order with them.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Used by Project Payment calculation to distribute a single payment of money across many Coverages and Sub-Coverages.
    /// Benefits have been removed from Payment Distribution calculations, so we will not attempt a full Benefit Expansion any more.
    /// </summary>
    public partial class PTPaymentDistDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("PT_PAYMENT_DIST");
        private static readonly XMLTag ATTR_COVERAGE = XMLTagStrings.GetTag("coverage");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
        private static readonly XMLTag ATTR_DEF = XMLTagStrings.GetTag ("deferred");

        /// <summary>
        /// Cached wrapper for the child sub-distribution container; created on the first read of
        /// PTPaymentSubDists and cleared by DestroySubElements.
        /// </summary>
        private PTPaymentSubDistsDoc _ptPaymentSubDists;

        public PTPaymentDistDoc () : base (TAG_NAME) {}
        public PTPaymentDistDoc ([NotNull] PTPaymentDistDoc peer) : base (peer) {}
        public PTPaymentDistDoc ([NotNull] XactDoc parent) : base (parent, TAG_NAME) {}
        protected override XMLTag EleTag {	get { return TAG_NAME; } }
        public void Assign ([NotNull] PTPaymentDistDoc peer) { base.Assign (peer); }

        //
        // Child Documents
        //
        [NotNull] public PTPaymentSubDistsDoc PTPaymentSubDists
        {
            [SchemaMethod (SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                // Creates the container lazily with this doc as parent, so later reads return the
                // same wrapper object until DestroySubElements nulls it.
                if (_ptPaymentSubDists == null)
                    _ptPaymentSubDists = new PTPaymentSubDistsDoc (this);
                return _ptPaymentSubDists;
            }
            // Setting goes through the getter, so the value is handed to the existing or newly
            // created container's Assign instead of replacing the cached reference.
            set { PTPaymentSubDists.Assign (value); }
        }

        protected override void DestroySubElements ()
        {
            // Dropping the cached wrapper makes the next PTPaymentSubDists read build a new one
            // bound to this doc.
            _ptPaymentSubDists = null;
        }

        //
        // Attributes
        //
        /// <summary>
        /// -Positive CoverageID, or 0 if not applicable (i.e. PayType is for deductible)
        /// </summary>
        public int CoverageID { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadInt (ATTR_COVERAGE); } set { Write (ATTR_COVERAGE, value); } }

        public double Amount { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_AMOUNT); }
            set {
                // Negative amounts throw before the write, leaving the stored amount unchanged; a
                // value that SysMath.CompareDoubles ranks as equal to zero passes.
                if (SysMath.CompareDoubles (value, 0) < 0)
                    throw new Exception ("Attempting to set Coverage Distribution Amount to negative number");
                // The stored amount is rounded to two decimals, so reading it back can differ from
                // the value assigned.
                Write (ATTR_AMOUNT, SysMath.Round (value, 2));
            }
        }

        /// <summary>
        /// Deferred has no sign check or rounding, so ACVAmount goes negative whenever Deferred
        /// exceeds Amount.
        /// </summary>
        public double Deferred { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_DEF); } set { Write (ATTR_DEF, value); } }

        /// <summary>
        /// Derived on each read and never stored, e.g. Amount 100.00 and Deferred 25.50 give
        /// ACVAmount 74.50.
        /// </summary>
        public double ACVAmount { [SchemaMethod (ExcludeFromSchema = true)] get { return Amount - Deferred; } }
    }

    public partial class PTPaymentSubDistsDoc : XactDoc, System.Collections.IEnumerable, VelroFenDocGetFirst <PTPaymentSubDistDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_PAYMENT_SUB_DISTS");

        public PTPaymentSubDistsDoc () : base (TAG_NAME) {}
        public PTPaymentSubDistsDoc ([NotNull] PTPaymentSubDistsDoc peer) : base (peer) {}
        public PTPaymentSubDistsDoc ([NotNull] XactDoc parent) : base (parent, TAG_NAME) {}
        protected override XMLTag EleTag {	get { return TAG_NAME; } }
        public void Assign ([NotNull] PTPaymentSubDistsDoc peer) { base.Assign (peer); }

        public void Add ([NotNull] PTPaymentSubDistDoc paymentSubDistDoc) { AppendChild (paymentSubDistDoc); }
        public void Remove (PTPaymentSubDistDoc doc) { RemoveChild (doc, null); }
        public void RemoveAll () { RemoveAllChildren (); }
        /// <summary>
        /// Linear scan in child order that returns the first match, so when sub-coverage IDs
        /// repeat, later children with the same ID are never found; on no match or an empty
        /// container, doc comes back null with false.
        /// </summary>
        public bool GetBySubCovID (int subCoverageID, out PTPaymentSubDistDoc doc)
        {
            if (GetFirst (out doc))
            {
                do
                {
                    if (doc.SubCoverageID == subCoverageID)
                        return true;
                } while (GetNext (ref doc));
            }
            doc = null;
            return false;
        }
        /// <summary>
        /// Each call builds a new PTPaymentSubDistDoc and hands it out only when GetFirstChild
        /// reports success; otherwise the out value is null.
        /// </summary>
        public bool GetFirst (out PTPaymentSubDistDoc doc) { var d = new PTPaymentSubDistDoc ();    if (GetFirstChild (d))  {  doc = d;  return true; }    doc = null;  return false; }
        public bool GetNext ([NotNull] PTPaymentSubDistDoc doc, out PTPaymentSubDistDoc nextDoc) { var d = new PTPaymentSubDistDoc ();	if (GetNextChild (doc, d))	{ nextDoc = d; return true; }	nextDoc = null;	return false; }
        /// <summary>
        /// Advances in place, because doc is both the starting point and the out target; a false
        /// return leaves doc null, which ends do/while walks like the one in GetBySubCovID.
        /// </summary>
        public bool GetNext (ref PTPaymentSubDistDoc doc) { return GetNext (doc, out doc); }

        public bool GetPrev ([NotNull] PTPaymentSubDistDoc doc, out PTPaymentSubDistDoc prevDoc) { var d = new PTPaymentSubDistDoc ();	if (GetPrevChild (doc, d))	{ prevDoc = d; return true; }	prevDoc = null;	return false; }
        /// <summary>
        /// Steps backward in place in the same way, leaving doc null when there is no earlier
        /// child.
        /// </summary>
        public bool GetPrev (ref PTPaymentSubDistDoc doc) { return GetPrev (doc, out doc); }

        public int Count {  [SchemaMethod (ExcludeFromSchema = true)] get { return GetChildCount (); } }

        public System.Collections.IEnumerator GetEnumerator () { return new XactDocGetFirstNextEnumerator <PTPaymentSubDistDoc> (this); }

        /// <summary>
        /// Returns null instead of throwing when GetNthChild finds no child at n; each access
        /// builds a new wrapper object.
        /// </summary>
        public PTPaymentSubDistDoc this [int n] { [SchemaMethod (ExcludeFromSchema = true)] get { var d = new PTPaymentSubDistDoc ();   if (GetNthChild (n, d))  return d;  else return null; } }
    }

    /// <summary>
    /// Used by Payment Distribution Calculation for Sub-Coverages
    /// </summary>
    public partial class PTPaymentSubDistDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_PAYMENT_SUB_DIST");
        private static readonly XMLTag ATTR_SUB_COVERAGE = XMLTagStrings.GetTag("subCoverage");
        /// <summary>
        /// Same attribute names as the coverage-level distribution, but read and written on the
        /// sub-distribution element.
        /// </summary>
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
        private static readonly XMLTag ATTR_DEF = XMLTagStrings.GetTag ("deferred");

        public PTPaymentSubDistDoc () : base (TAG_NAME) {}
        public PTPaymentSubDistDoc ([NotNull] PTPaymentSubDistDoc peer) : base (peer) {}
        public PTPaymentSubDistDoc ([NotNull] XactDoc parent) : base (parent, TAG_NAME) {}
        protected override XMLTag EleTag {	get { return TAG_NAME; } }
        public void Assign ([NotNull] PTPaymentSubDistDoc peer) { base.Assign (peer); }

        //
        // Attributes
        //
        /// <summary>
        /// -Positive CoverageID, 0 if not applicable
        /// </summary>
        public int SubCoverageID { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadInt (ATTR_SUB_COVERAGE); } set { Write (ATTR_SUB_COVERAGE, value); } }

        public double Amount { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_AMOUNT); }
            set
            {
                // Same rule as the coverage-level Amount: negatives throw, and any other value is
                // rounded to two decimals before writing.
                if (SysMath.CompareDoubles (value, 0) < 0)
                    throw new Exception ("Attempting to set Sub-Coverage Distribution Amount to negative number");
                Write (ATTR_AMOUNT, SysMath.Round (value, 2));
            }
        }

        public double Deferred { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_DEF); } set { Write (ATTR_DEF, value); } }

        /// <summary>
        /// Amount minus Deferred on each read, e.g. 40.00 and 10.00 give 30.00; it turns negative
        /// when Deferred is larger.
        /// </summary>
        public double ACVAmount { [SchemaMethod (ExcludeFromSchema = true)] get { return Amount - Deferred; } }
    }
}
