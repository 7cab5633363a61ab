/*
 * Wraps one as-built additional-features XML element and exposes its notes attribute and eleven
 * child sections as typed properties. Each section property builds an XVReplItemsDoc or
 * XVNewFeaturesDoc the first time it is read, with this document as parent and a fixed tag, and
 * caches it in a private field. DestroySubElements drops every cached wrapper at once, so the next
 * read of a property builds a new one. The notes attribute is not cached; every get or set goes
 * through the base class read and write helpers.
 */
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdditionalFeaturesDoc : XactDoc
    {
        /// <summary>
        /// TAG_NAME is used by the constructors that do not take a peer and by EleTag, so both
        /// paths name the element the same way.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_ADDITIONAL_FEATURES");
        //attrs - these are labeled because we save Standard Q or Q, and the As-Built can be modified
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");

        //subelements - could be XactDoc or PCollections depending on doc
        private static readonly XMLTag ATTR_CHD_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CHD_ITEMS");
        private static readonly XMLTag ATTR_BVL_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_BVL_ITEMS");
        private static readonly XMLTag ATTR_OL_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_OL_ITEMS");
        private static readonly XMLTag ATTR_LA_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_LA_ITEMS");

        /// <summary>
        /// Each of the eleven section tags here and above is used by exactly one property below, so
        /// no two sections are built on the same child element.
        /// </summary>
        private static readonly XMLTag ATTR_ID_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_ID_ITEMS");
        private static readonly XMLTag ATTR_WT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_WT_ITEMS");
        private static readonly XMLTag ATTR_BM_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_BM_ITEMS");
        private static readonly XMLTag ATTR_CM_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CM_ITEMS");
        private static readonly XMLTag ATTR_CR_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CR_ITEMS");
        private static readonly XMLTag ATTR_DB_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_DB_ITEMS");
        private static readonly XMLTag ATTR_IFA_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_IFA_ITEMS");

        /// <summary>
        /// Cached wrappers for the replacement-item sections. Each is null until its property is
        /// first read, and null again after DestroySubElements.
        /// </summary>
        private XVReplItemsDoc _chandelierItemsDoc;
        private XVReplItemsDoc _bathVanityLightsItemsDoc;
        private XVReplItemsDoc _otherLightsItemsDoc;
        private XVReplItemsDoc _interiorDoorsItemsDoc;
        private XVReplItemsDoc _windowTrimItemsDoc;
        private XVReplItemsDoc _baseMoldingItemsDoc;
        private XVReplItemsDoc _crownMoldingItemsDoc;
        private XVReplItemsDoc _chairRailItemsDoc;

        /// <summary>
        /// Cached wrappers for the three sections typed as XVNewFeaturesDoc. They follow the same
        /// lifecycle as the item-section fields above.
        /// </summary>
        private XVNewFeaturesDoc _newLightsAddedDoc;
        private XVNewFeaturesDoc _newFeaturesDoc;
        private XVNewFeaturesDoc _otherInteriorFeaturesAddedItemsDoc;

        /// <summary>
        /// Builds a document with this class's element tag and no parent.
        /// </summary>
        public AdditionalFeaturesDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Passes the peer straight to the base constructor. The peer's cached section fields are
        /// not read here, so this instance starts with all of them null.
        /// </summary>
        public AdditionalFeaturesDoc(AdditionalFeaturesDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates the element under the given parent using TAG_NAME. The sections are still
        /// created only when their properties are first read.
        /// </summary>
        public AdditionalFeaturesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Copies only through base.Assign. The cached section fields of this instance are left as
        /// they were.
        /// </summary>
        public void Assign(AdditionalFeaturesDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Nulls all eleven cached wrappers, including the three XVNewFeaturesDoc ones listed last.
        /// The getters then rebuild them on the next access instead of returning wrappers made
        /// before this call.
        /// </summary>
        protected override void DestroySubElements()
        {
            _chandelierItemsDoc = null;
            _bathVanityLightsItemsDoc = null;
            _otherLightsItemsDoc = null;
            _interiorDoorsItemsDoc = null;
            _windowTrimItemsDoc = null;
            _baseMoldingItemsDoc = null;
            _crownMoldingItemsDoc = null;
            _chairRailItemsDoc = null;

            _otherInteriorFeaturesAddedItemsDoc = null;
            _newLightsAddedDoc = null;
            _newFeaturesDoc = null;
        }

        public XVReplItemsDoc ChandelierItemsDoc
        {
            get
            {
                // First read creates the wrapper with this document as parent. Later reads return
                // the same instance until DestroySubElements clears the field. Every section
                // property below uses this same pattern.
                if (_chandelierItemsDoc == null)
                {
                    _chandelierItemsDoc = new XVReplItemsDoc(this, ATTR_CHD_ITEMS);
                }
                return _chandelierItemsDoc;
            }
        }

        public XVReplItemsDoc BathVanityLightsItemsDoc
        {
            get
            {
                if (_bathVanityLightsItemsDoc == null)
                {
                    _bathVanityLightsItemsDoc = new XVReplItemsDoc(this, ATTR_BVL_ITEMS);
                }
                return _bathVanityLightsItemsDoc;
            }
        }

        public XVReplItemsDoc OtherLightsItemsDoc
        {
            get
            {
                if (_otherLightsItemsDoc == null)
                {
                    _otherLightsItemsDoc = new XVReplItemsDoc(this, ATTR_OL_ITEMS);
                }
                return _otherLightsItemsDoc;
            }
        }

        public XVReplItemsDoc InteriorDoorsItemsDoc
        {
            get
            {
                if (_interiorDoorsItemsDoc == null)
                {
                    _interiorDoorsItemsDoc = new XVReplItemsDoc(this, ATTR_ID_ITEMS);
                }
                return _interiorDoorsItemsDoc;
            }
        }

        public XVReplItemsDoc WindowTrimItemsDoc
        {
            get
            {
                if (_windowTrimItemsDoc == null)
                {
                    _windowTrimItemsDoc = new XVReplItemsDoc(this, ATTR_WT_ITEMS);
                }
                return _windowTrimItemsDoc;
            }
        }

        public XVReplItemsDoc BaseMoldingItemsDoc
        {
            get
            {
                if (_baseMoldingItemsDoc == null)
                {
                    _baseMoldingItemsDoc = new XVReplItemsDoc(this, ATTR_BM_ITEMS);
                }
                return _baseMoldingItemsDoc;
            }
        }

        public XVReplItemsDoc CrownMoldingItemsDoc
        {
            get
            {
                if (_crownMoldingItemsDoc == null)
                {
                    _crownMoldingItemsDoc = new XVReplItemsDoc(this, ATTR_CM_ITEMS);
                }
                return _crownMoldingItemsDoc;
            }
        }

        public XVReplItemsDoc ChairRailItemsDoc
        {
            get
            {
                if (_chairRailItemsDoc == null)
                {
                    _chairRailItemsDoc = new XVReplItemsDoc(this, ATTR_CR_ITEMS);
                }
                return _chairRailItemsDoc;
            }
        }

        /// <summary>
        /// This and the next two properties use the same create-once pattern, but build
        /// XVNewFeaturesDoc instead of XVReplItemsDoc.
        /// </summary>
        public XVNewFeaturesDoc OtherInteriorFeaturesAddedItemsDoc
        {
            get
            {
                if (_otherInteriorFeaturesAddedItemsDoc == null)
                {
                    _otherInteriorFeaturesAddedItemsDoc = new XVNewFeaturesDoc(this, ATTR_IFA_ITEMS);
                }
                return _otherInteriorFeaturesAddedItemsDoc;
            }
        }

        public XVNewFeaturesDoc NewLightsAddedDoc
        {
            get
            {
                if (_newLightsAddedDoc == null)
                {
                    _newLightsAddedDoc = new XVNewFeaturesDoc(this, ATTR_LA_ITEMS);
                }
                return _newLightsAddedDoc;
            }
        }

        public XVNewFeaturesDoc NewFeaturesDoc
        {
            get
            {
                if (_newFeaturesDoc == null)
                {
                    // Uses ATTR_DB_ITEMS. Changing this tag changes which child element this
                    // property reads and writes.
                    _newFeaturesDoc = new XVNewFeaturesDoc(this, ATTR_DB_ITEMS);
                }
                return _newFeaturesDoc;
            }
        }

        /// <summary>
        /// Each get calls ReadString and each set calls Write on the notes attribute. Nothing is
        /// kept in a field, so every read returns the stored attribute value.
        /// </summary>
        public string Notes
        {
            get
            {
                return ReadString(ATTR_NOTES);
            }
            set
            {
                Write(ATTR_NOTES, value);
            }
        }

        /// <summary>
        /// Returns the same tag the constructors use, which keeps this override in step with
        /// TAG_NAME.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
