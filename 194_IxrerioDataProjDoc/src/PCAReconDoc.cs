using System;
using System.Linq;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// PCAReconDoc is used by the Claim Estimate Arrange, which allows the graphically selected users to adjust Sketch-derived 
    /// line items.  Specifically, users can specify whether selected Items for a given TOL will be matched (reconciled)
    /// with the same Item from the prior Claim or whether the prior Settlement values will be ignored (abandoned) for those
    /// selected Items.
    /// </summary>
    [ClassCertified (NoMonetaryCalculations = true)]
    public partial class PCAReconDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag ("PCA_RECON");
        private static readonly XMLTag ATTR_TOL_NUM = XMLTagStrings.GetTag ("tolNum");
        private static readonly XMLTag ATTR_RECOVERABLE = XMLTagStrings.GetTag ("recoverable");
        private static readonly XMLTag ATTR_INCURRED = XMLTagStrings.GetTag ("incurred");
        private static readonly XMLTag ATTR_ALLOWED = XMLTagStrings.GetTag ("allowed");
        private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag ("note");
        private static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag ("rcv");
        private static readonly XMLTag ATTR_DEP = XMLTagStrings.GetTag ("dep");

        public PCAReconDoc () : base (TAG_NAME) {}
        public PCAReconDoc (PCAReconDoc peer) : base (peer) {}
        protected override XMLTag EleTag {	get { return TAG_NAME; } }
        public void Assign (PCAReconDoc peer) { base.Assign (peer); }

        /// <summary>
        /// Get the parent document (will always be PCARecons)
        /// </summary>
        public bool GetPCARecons (out PCAReconsDoc pcaRecons)
        {
            pcaRecons = new PCAReconsDoc ();
            // The tag check guards against a parent of some other type being wrapped as
            // PCAReconsDoc.
            return GetParent (pcaRecons) && pcaRecons.DocTag == PCAReconsDoc.TAG_NAME;
        }

        /// <summary>
        /// Get the Parent Parent document (will always be SumItem)
        /// </summary>
        public bool GetSumItem (out SumItemDoc sumItem)
        {
            sumItem = new SumItemDoc ();
            // The check looks two levels up and requires the SumItem tag; any other ancestor makes
            // this return false.
            return GetParent (sumItem, 2) && sumItem.DocTag == SumItemDoc.TAG_NAME;
        }

        /// <summary>
        /// The position of this Reconciliation Document relative to its siblings
        /// </summary>
        public int PosOfSelf {  [SchemaMethod (ExcludeFromSchema = true)] get { PCAReconsDoc pcaRecons;  return GetPCARecons (out pcaRecons) ?  pcaRecons.GetChildPos (this) : 0; } }

        public int TOLNum { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadInt (ATTR_TOL_NUM); } set { Write (ATTR_TOL_NUM, value); } }

        //
        // ItemValues
        //
        /// <summary>
        /// True if the TOL(s) for this reconciliation document are to be reconciled (i.e. matched to the prior Claim's Settlement Item),
        /// and false if they are to be ignored (ignored and treated as a new Loss Item).
        /// </summary>
        public bool Recoverable { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadBool (ATTR_RECOVERABLE); } set { Write (ATTR_RECOVERABLE, value); } }

        /// <summary>
        /// Incurred cost, to be overridden in the Reconcile Item+ARC Settlements, and for the CAE estimate.
        /// </summary>
        public double Incurred { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_INCURRED); } set { Write (ATTR_INCURRED, value); } }

        /// <summary>
        /// ACV, Allowed, to be overridden in the Reconcile Item+ARC Settlements, and for the CAE estimate.
        /// </summary>
        public double Allowed { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_ALLOWED); } set { Write (ATTR_ALLOWED, value); } }

        //
        // Attributes
        //
        public string Note { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadString (ATTR_NOTE); } set { Write (ATTR_NOTE, value); } }

        /// <summary>
        /// ItemValues to be overridden in all estimates & settlements (e.g. Usual & Customary)
        /// </summary>
        public double RCV { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_RCV); } set { Write (ATTR_RCV, value); } }

        /// <summary>
        /// ItemValues to be overridden in all estimates & settlements (e.g. Usual & Customary)
        /// </summary>
        public double Deprec { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadDouble (ATTR_DEP); } set { Write (ATTR_DEP, value); } }
    }

    /// <summary>
    /// PCAReconsDoc is a container for PCAReconDoc.  It is used by the Claim Estimate Arrange, 
    /// which allows the graphically selected users to adjust Sketch-derived loss items.
    /// In addition to PCAReconDoc, PCAReconsDoc also implements methods allowing easy & efficient access to reconciliaiton information.
    /// </summary>
    [ClassCertified (NoMonetaryCalculations = true)]
    public partial class PCAReconsDoc : XactDocContainer <PCAReconDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("PCA_RECONS");
        public PCAReconsDoc () : base (TAG_NAME) {}
        public PCAReconsDoc (PCAReconsDoc peer) : base (peer) {}
        public PCAReconsDoc (XactDoc parent) : base (parent, TAG_NAME) {}
        protected override XMLTag EleTag {	get { return TAG_NAME; } }

        /// <summary>
        /// Get the position of the specified child doc
        /// </summary>
        public int GetChildPos (PCAReconDoc doc) { return base.GetChildPos (doc); }
    }
}
