using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Used by PaymentRefsDoc which is used by GetPaymentRefs. Should be transient doc only.
    /// Each payment reference has a reference ID (incremented, unique), an amount (positive multiple of 10 or 0), 
    /// and an ARC Adjusted Below ACV flag to indicate whether the ARC amount in Settlement documents as adjusted
    /// when Evaluating that group of Items that has the given reference ID, is less than the ACV for the same coverage.
    /// </summary>
    public partial class PTPaymentRefsDoc : XactDoc, System.Collections.IEnumerable, VelroFenDocGetFirst <PTPaymentRefDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_PAYMENT_REFS");

        public PTPaymentRefsDoc () : base (TAG_NAME) {}
        public PTPaymentRefsDoc ([NotNull] PTPaymentRefsDoc peer) : base (peer) {}
        public PTPaymentRefsDoc ([NotNull] XactDoc parent) : base (parent, TAG_NAME) {}
        protected override XMLTag EleTag {	get { return TAG_NAME; } }
        public void Assign ([NotNull] PTPaymentRefsDoc peer) { base.Assign (peer); }

        //
        // Mehtods
        //
        public void Add ([NotNull] PTPaymentRefDoc paymentRefDoc) { AppendChild (paymentRefDoc); }
        public void Remove (PTPaymentRefDoc doc) { RemoveChild (doc, null); }
        public void RemoveAll () { RemoveAllChildren (); }
        /// <summary>
        /// A new wrapper is created on each call, and doc is null when the list is empty.
        /// </summary>
        public bool GetFirst (out PTPaymentRefDoc doc) { var d = new PTPaymentRefDoc ();    if (GetFirstChild (d))  {  doc = d;  return true; }    doc = null;  return false; }
        public bool GetNext ([NotNull] PTPaymentRefDoc doc, out PTPaymentRefDoc nextDoc) { var d = new PTPaymentRefDoc ();	if (GetNextChild (doc, d))	{ nextDoc = d; return true; }	nextDoc = null;	return false; }
        public bool GetNext (ref PTPaymentRefDoc doc) { return GetNext (doc, out doc); }
        public bool GetPrev ([NotNull] PTPaymentRefDoc doc, out PTPaymentRefDoc prevDoc) { var d = new PTPaymentRefDoc ();	if (GetPrevChild (doc, d))	{ prevDoc = d; return true; }	prevDoc = null;	return false; }
        public bool GetPrev (ref PTPaymentRefDoc doc) { return GetPrev (doc, out doc); }

        public int Count {  [SchemaMethod (ExcludeFromSchema = true)] get { return GetChildCount (); } }

        public System.Collections.IEnumerator GetEnumerator () { return new XactDocGetFirstNextEnumerator <PTPaymentRefDoc> (this); }

        /// <summary>
        /// An index out of range returns null.
        /// </summary>
        public PTPaymentRefDoc this [int n] { [SchemaMethod (ExcludeFromSchema = true)] get { var d = new PTPaymentRefDoc ();   if (GetNthChild (n, d))  return d;  else return null; } }
    }

    /// <summary>
    /// Used by PaymentRefsDoc which is used by GetPaymentRefs. Should be transient doc only.
    /// Each payment reference has a reference ID (incremented, unique), an amount (positive multiple of 10 or 0), 
    /// and an ARC Adjusted Below ACV flag to indicate whether the ARC amount in Settlement documents as adjusted
    /// when Evaluating that group of Items that has the given reference ID, is less than the ACV for the same coverage.
    /// 
    /// Starting with v7.8 the ArcAtLastPayment attribute has been added.  During Settlement Updates, we always include all Items that are 
    /// still linked to ARC Stream items (even when they contribute $0 to ICV because they are already Paidin full), and we still pass 
    /// ARCAdjustedBelowACV flags along to the ProjStmt generation.
    /// However, we now also capture the prior known ARC amount of each Item, which we can compare to the ARC from the latest Accounting 
    /// Stream (which is reduced by its payment) to determine whether the ARC contribution was reduced.  Based on Judgment Call contribs of
    /// $0 or > $0 and ARC Stream additional payment > $0, we can now determine whether to show this List as ARC Only instead of $0.
    /// Originally this was for R2>R1 adjusting, and payment was skipped (paid in full), but ARC was still applied on P2.  Now we can still
    /// do this when whole Item is deducted and paid in full, but there is a new Supplemental Remainder payment.
    /// However, it also applies for part of the Loss deducted on P2 that results in a $0-new-Payment-Included payment at the Item level and 
    /// $X-from-P1 added-Payment.
    /// 
    /// (R2>R1 Adjusting causes 100% deduction.)
    /// Before v7.8:
    /// P1: Pay(100% Item+ARC; 100% Item; 100% Bldg+ARC; 100% Bldg => ProjStmt: Pay 100%
    /// P2: Pay(0% Item+ARC; 0% Item; 100% Bldg+ARC, 0% Bldg) => ProjStmt: Pay 0%, ARC 100%
    /// After v7.8:
    /// P1: Pay(100% Item+ARC; 100% Item; 100% Bldg+ARC; 100% Bldg) => ProjStmt: Pay 100%
    /// P2: Pay(0% Item+ARC; 0% Item; 100% Bldg+ARC, 0% Bldg); =>ProjStmt: Pay 0%, ARC 100%
    /// 
    /// (Non-ACV/indemn shortfall deduction after some ARC for the Loss.)
    /// P1: Pay(100%+ARCPartial Item+ARC, 100% Item, 100%+ARCPartial Bldg+ARC; 100% Bldg) => ProjStmt: Pay 100%, ARC Partial
    /// P2: {CovType:Item}Pay(0%+additionalARC Item+ARC, 5% Item, {Loc1, Loc2, Bldg1}0%+additionalARC Bldg+ARC, 5% Bldg) 
    ///     {CovType:ALE/ODBasic/ODCapped/ODIndemn}(0%+additionalARC Item+ARC)); => ProjStmt: Pay 5%, additional ARC
    /// </summary>
    public partial class PTPaymentRefDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_PAYMENT_REF");
        private static readonly XMLTag ATTR_REF_ID = XMLTagStrings.GetTag("refID");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
        private static readonly XMLTag ATTR_ARC_ADJ_BELOW_ACV = XMLTagStrings.GetTag("arcAdjBelowACV");
        private static readonly XMLTag ATTR_ARC_AT_LAST_PAY = XMLTagStrings.GetTag("arcAtLastPayment");

        public PTPaymentRefDoc () : base (TAG_NAME) {}
        public PTPaymentRefDoc ([NotNull] PTPaymentRefDoc peer) : base (peer) {}
        public PTPaymentRefDoc ([NotNull] XactDoc parent) : base (parent, TAG_NAME) {}
        protected override XMLTag EleTag {	get { return TAG_NAME; } }
        public void Assign ([NotNull] PTPaymentRefDoc peer) { base.Assign (peer); }

        //
        // Attributes
        //
        public int refID { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadInt (ATTR_REF_ID); } set { Write (ATTR_REF_ID, value); } }

        /// <summary>
        /// Amount claimed for this reference
        ///   -always a positve multiple of 10
        ///   -can be 0 for references that will deduct an entire Item before its first payment, but still use the next higher available refID for bookkeeping
        /// </summary>
        public double Amount { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_AMOUNT); } set { Write (ATTR_AMOUNT, value); } }

        /// <summary>
        /// This item is associated with an Item that was below ACV, but whose first ARC Adjusted Settlement Item was above ACV, OR 
        ///              -OR vise-versa, so that some needed ARC could not be paid because of this ACV floor rule for that Settlement Item.
        /// </summary>
        public bool ARCAdjustedBelowACV { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadBool (ATTR_ARC_ADJ_BELOW_ACV); } set { Write (ATTR_ARC_ADJ_BELOW_ACV, value); } }

        /// <summary>
        /// We save the prior known ARC amount, so we can determine at the next internal pay, whether any ARC was applied.
        /// This comparison is necessary because Supplements could be paying more only because of Loss Deductibles or because of Doc100% depreciation 
        /// (which would be prior to any ARC being applied).
        /// </summary>
        public double ARCAtLastPayment { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_ARC_AT_LAST_PAY); } set { Write (ATTR_ARC_AT_LAST_PAY, value); } }
    }
}
