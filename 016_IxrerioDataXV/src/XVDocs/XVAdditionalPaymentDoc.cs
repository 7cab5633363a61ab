/*
 * Defines small XML-backed document types: an item-info record and its container for a question
 * section, plus an additional-feature record and its keyed container. Each type supplies its own
 * element tag through EleTag and forwards construction and Assign to its base. The items-info
 * container creates its items through CreateItemInfoDoc, and features are keyed by their Feature
 * string through GetKey.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    public class XVACItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        /// <summary>
        /// TAG_NAME is declared lower down but is a static field, so it is initialized before any
        /// instance constructor uses it.
        /// </summary>
        public XVACItemInfoDoc()
            : base(TAG_NAME)
        {
        }

        public XVACItemInfoDoc([NotNull] XVACItemInfoDoc peer)
            : base(peer)
        {
        }

        public XVACItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public void Assign([NotNull] XVACItemInfoDoc peer)
        {
            base.Assign(peer);
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AC_ITEM_INFO");

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }

    public class XVACItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        #region Construction

        public XVACItemsInfoDoc()
            : base(TAG_NAME)
        {
        }

        public XVACItemsInfoDoc([NotNull] XVACItemsInfoDoc peer)
            : base(peer)
        {
        }

        public XVACItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion

        #region XactDoc Members

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AC_ITEMS_INFO");

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        #endregion

        #region XVQuestionSectionItemsInfoDoc Members

        /// <summary>
        /// Returns a new, unattached item-info wrapper of the type this container holds, so the
        /// question-section base works with this subclass.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            return new XVACItemInfoDoc();
        }

        #endregion
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAddFeatureDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ADD_FEATURE");

        private static readonly XMLTag ATTR_COUNT = XMLTagStrings.GetTag("count");
        private static readonly XMLTag ATTR_FEATURE = XMLTagStrings.GetTag("feature");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");

        #region Construction

        public XVAddFeatureDoc()
            : base(TAG_NAME)
        {
        }

        public XVAddFeatureDoc(XVAddFeatureDoc peer)
            : base(peer)
        {
        }

        #endregion

        #region XactDoc Members

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign(XVAddFeatureDoc peer)
        {
            base.Assign(peer);
        }

        #endregion

        #region XactDocContained related

        /// <summary>
        /// The container key is the Feature attribute, so features with the same name share one
        /// key.
        /// </summary>
        public override String GetKey()
        {
            return Feature;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Integer attribute stored independently of Amount; neither value is derived from the
        /// other here.
        /// </summary>
        public int Count
        {
            get { return ReadInt(ATTR_COUNT); }
            set { Write(ATTR_COUNT, value); }
        }

        public string Feature
        {
            get { return ReadString(ATTR_FEATURE); }
            set { Write(ATTR_FEATURE, value); }
        }

        public double Amount
        {
            get { return ReadDouble(ATTR_AMOUNT); }
            set { Write(ATTR_AMOUNT, value); }
        }

        #endregion
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAddFeaturesDoc : XactDocContainer<XVAddFeatureDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ADD_FEATURES");

        #region Construction

        public XVAddFeaturesDoc()
            : base(TAG_NAME)
        {
        }

        public XVAddFeaturesDoc(XVAddFeaturesDoc peer)
            : base(peer)
        {
        }

        public XVAddFeaturesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion

        #region XactDoc Members

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign(XVAddFeaturesDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Binds the caller's doc to the nth child and returns whether that worked; unlike
        /// KitchensDoc.GetNth, it makes no new instance, so the caller supplies doc.
        /// </summary>
        public bool Get(int nth, ref XVAddFeatureDoc doc)
        {
            return GetNthChild(nth, doc);
        }

        #endregion
    }
}
