/*
 * Wraps one XML element, tagged XV_AS_BUILT_ADDITIONAL_FEATURES, that groups additional interior
 * features into eleven child item documents plus a free-text notes attribute. Each child is
 * reached through a property that builds its wrapper on first access, bound to this document and
 * the child's own tag, and then caches it in a field. Eight children are replacement-item lists
 * and three are new-feature lists. DestroySubElements drops every cached wrapper, so the next
 * property access builds a fresh one instead of reusing the old instance.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    /// <summary>
    /// Every member of this class only reads or writes XML tags and text; nothing here computes
    /// amounts.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdditionalFeaturesDoc : XactDoc
    {
        /// <summary>
        /// Tag of this document's own element; it is returned by EleTag and passed to the
        /// standalone and parent constructors, so every construction path uses the same element
        /// name.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_ADDITIONAL_FEATURES");
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");
        /// <summary>
        /// Tags of the child item lists; each one is used by exactly one property below, which
        /// pairs it with its cached field. Note the pairing is not always by name: ATTR_LA_ITEMS
        /// backs NewLightsAddedDoc and ATTR_DB_ITEMS backs NewFeaturesDoc.
        /// </summary>
        private static readonly XMLTag ATTR_CHD_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CHD_ITEMS");
        private static readonly XMLTag ATTR_BVL_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_BVL_ITEMS");
        private static readonly XMLTag ATTR_OL_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_OL_ITEMS");
        private static readonly XMLTag ATTR_LA_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_LA_ITEMS");
        /// <summary>
        /// Backs InteriorDoorsItemsDoc.
        /// </summary>
        private static readonly XMLTag ATTR_ID_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_ID_ITEMS");
        private static readonly XMLTag ATTR_WT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_WT_ITEMS");
        private static readonly XMLTag ATTR_BM_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_BM_ITEMS");
        private static readonly XMLTag ATTR_CM_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CM_ITEMS");
        private static readonly XMLTag ATTR_CR_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CR_ITEMS");
        private static readonly XMLTag ATTR_DB_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_DB_ITEMS");
        private static readonly XMLTag ATTR_IFA_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_IFA_ITEMS");

        #region Fields
        /// <summary>
        /// Lazily filled caches, where null means the wrapper has not been built yet or was dropped
        /// by DestroySubElements. These initializers run on every constructor path, including the
        /// copy constructor, so a copy starts with empty caches and builds its own wrappers.
        /// </summary>
        private XVReplItemsDoc _chandelierItemsDoc = null;
        private XVReplItemsDoc _bathVanityLightsItemsDoc = null;
        private XVReplItemsDoc _otherLightsItemsDoc = null;
        private XVReplItemsDoc _interiorDoorsItemsDoc = null;
        private XVReplItemsDoc _windowTrimItemsDoc = null;
        private XVReplItemsDoc _baseMoldingItemsDoc = null;
        private XVReplItemsDoc _crownMoldingItemsDoc = null;
        private XVReplItemsDoc _chairRailItemsDoc = null;
        private XVNewFeaturesDoc _newLightsAddedDoc = null;
        private XVNewFeaturesDoc _newFeaturesDoc = null;
        private XVNewFeaturesDoc _otherInteriorFeaturesAddedItemsDoc = null;

        #endregion

        #region Constructors
        /// <summary>CTor</summary>
        public AdditionalFeaturesDoc() : base(TAG_NAME) { }
        /// <summary>Copy CTor</summary>
        public AdditionalFeaturesDoc(AdditionalFeaturesDoc peer) : base(peer) { }
        /// <summary>Create an XACTDOC object within a parent</summary>
        /// <param name="parent">[in] parent Element</param>
        public AdditionalFeaturesDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Assign Method
        /// </summary>
        public void Assign(AdditionalFeaturesDoc peer)
        {
            // This class holds no state beyond the caches, so all copying is left to the base.
            base.Assign(peer);
        }
        #endregion

        #region Destructors
        /// <summary>Destroy any sub-elements</summary>
        protected override void DestroySubElements()
        {
            // Clearing every cache makes each property build a new wrapper on its next access
            // instead of returning the previous instance.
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
        #endregion

        #region Properties
        #region Accessor functions
        /// <summary>
        /// Builds the wrapper from this document and ATTR_CHD_ITEMS on first access; later reads
        /// return the same instance until DestroySubElements runs. The other properties below
        /// follow the same pattern with their own tag and field.
        /// </summary>
        public XVReplItemsDoc ChandelierItemsDoc
        {
            get
            {
                if (_chandelierItemsDoc == null)
                    _chandelierItemsDoc = new XVReplItemsDoc(this, ATTR_CHD_ITEMS);
                return _chandelierItemsDoc;
            }
        }
        public XVReplItemsDoc BathVanityLightsItemsDoc
        {
            get
            {
                if (_bathVanityLightsItemsDoc == null)
                    _bathVanityLightsItemsDoc = new XVReplItemsDoc(this, ATTR_BVL_ITEMS);
                return _bathVanityLightsItemsDoc;
            }
        }
        public XVReplItemsDoc OtherLightsItemsDoc
        {
            get
            {
                if (_otherLightsItemsDoc == null)
                    _otherLightsItemsDoc = new XVReplItemsDoc(this, ATTR_OL_ITEMS);
                return _otherLightsItemsDoc;
            }
        }
        public XVReplItemsDoc InteriorDoorsItemsDoc
        {
            get
            {
                if (_interiorDoorsItemsDoc == null)
                    _interiorDoorsItemsDoc = new XVReplItemsDoc(this, ATTR_ID_ITEMS);
                return _interiorDoorsItemsDoc;
            }
        }
        public XVReplItemsDoc WindowTrimItemsDoc
        {
            get
            {
                if (_windowTrimItemsDoc == null)
                    _windowTrimItemsDoc = new XVReplItemsDoc(this, ATTR_WT_ITEMS);
                return _windowTrimItemsDoc;
            }
        }
        public XVReplItemsDoc BaseMoldingItemsDoc
        {
            get
            {
                if (_baseMoldingItemsDoc == null)
                    _baseMoldingItemsDoc = new XVReplItemsDoc(this, ATTR_BM_ITEMS);
                return _baseMoldingItemsDoc;
            }
        }
        public XVReplItemsDoc CrownMoldingItemsDoc
        {
            get
            {
                if (_crownMoldingItemsDoc == null)
                    _crownMoldingItemsDoc = new XVReplItemsDoc(this, ATTR_CM_ITEMS);
                return _crownMoldingItemsDoc;
            }
        }
        public XVReplItemsDoc ChairRailItemsDoc
        {
            get
            {
                if (_chairRailItemsDoc == null)
                    _chairRailItemsDoc = new XVReplItemsDoc(this, ATTR_CR_ITEMS);
                return _chairRailItemsDoc;
            }
        }
        /// <summary>
        /// A new-feature list, unlike the replacement lists above, keyed by ATTR_IFA_ITEMS.
        /// </summary>
        public XVNewFeaturesDoc OtherInteriorFeaturesAddedItemsDoc
        {
            get
            {
                if (_otherInteriorFeaturesAddedItemsDoc == null)
                    _otherInteriorFeaturesAddedItemsDoc = new XVNewFeaturesDoc(this, ATTR_IFA_ITEMS);
                return _otherInteriorFeaturesAddedItemsDoc;
            }
        }
        public XVNewFeaturesDoc NewLightsAddedDoc
        {
            get
            {
                if (_newLightsAddedDoc == null)
                    _newLightsAddedDoc = new XVNewFeaturesDoc(this, ATTR_LA_ITEMS);
                return _newLightsAddedDoc;
            }
        }
        /// <summary>
        /// Backed by ATTR_DB_ITEMS, so changing that tag changes which stored list this property
        /// reads.
        /// </summary>
        public XVNewFeaturesDoc NewFeaturesDoc
        {
            get
            {
                if (_newFeaturesDoc == null)
                    _newFeaturesDoc = new XVNewFeaturesDoc(this, ATTR_DB_ITEMS);
                return _newFeaturesDoc;
            }
        }
        /// <summary>
        /// Kept as an attribute of this element rather than as a child document, so no cache is
        /// involved; each get reads the current stored value.
        /// </summary>
        public string Notes
        {
            get { return ReadString(ATTR_NOTES); }
            set { Write(ATTR_NOTES, value); }
        }
        #endregion
        #endregion

        #region XactEleObj Members
        /// <summary>
        /// Reports the same tag the constructors use, so the element name stays consistent with
        /// TAG_NAME.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        #endregion
    }
}
