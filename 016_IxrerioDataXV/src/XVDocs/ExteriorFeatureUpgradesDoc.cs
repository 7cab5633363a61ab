/*
 * Wraps the XV_AS_BUILT_EXTERIOR_FEATURE_UPGRADES element, which groups exterior upgrades into
 * five replacement-item lists, one new-feature list and a notes attribute. Each list is built on
 * first access as a child wrapper bound to this document and its tag, then cached in a field.
 * DestroySubElements clears the caches so that later accesses build fresh wrappers.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ExteriorFeatureUpgradesDoc : XactDoc
    {
        /// <summary>
        /// Own element tag, shared by the constructors and EleTag.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_EXTERIOR_FEATURE_UPGRADES");
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");
        /// <summary>
        /// Child list tags, each used by exactly one property. XDR backs DoorsItemsDoc and OEF
        /// backs OtherExteriorFeaturesAddedDoc.
        /// </summary>
        private static readonly XMLTag ATTR_XDR_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_XDR_ITEMS");
        private static readonly XMLTag ATTR_WIN_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_WIN_ITEMS");
        private static readonly XMLTag ATTR_OEF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_OEF_ITEMS");
        private static readonly XMLTag ATTR_PD_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_PD_ITEMS");
        private static readonly XMLTag ATTR_PDC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_PDC_ITEMS");
        private static readonly XMLTag ATTR_ENC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_ENC_ITEMS");

        #region Fields
        /// <summary>
        /// Caches that stay null until first access and return to null after DestroySubElements.
        /// The copy constructor also leaves them null, so a copy builds its own wrappers.
        /// </summary>
        private XVReplItemsDoc _doorsItemsDoc = null;
        private XVReplItemsDoc _windowsItemsDoc = null;
        private XVReplItemsDoc _patioDecksItemsDoc = null;
        private XVReplItemsDoc _patioDeckCoverItemsDoc = null;
        private XVReplItemsDoc _enclosureItemsDoc = null;
        private XVNewFeaturesDoc _otherExteriorFeaturesAddedDoc = null;
        #endregion

        #region Constructors
        /// <summary>CTor</summary>
        public ExteriorFeatureUpgradesDoc() : base(TAG_NAME) { }
        /// <summary>Copy CTor</summary>
        public ExteriorFeatureUpgradesDoc(ExteriorFeatureUpgradesDoc peer) : base(peer) { }
        /// <summary>Create an XACTDOC object within a parent</summary>
        /// <param name="parent">[in] parent Element</param>
        public ExteriorFeatureUpgradesDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Assign Method
        /// </summary>
        public void Assign(ExteriorFeatureUpgradesDoc peer)
        {
            // No state beyond the caches, so copying is left entirely to the base.
            base.Assign(peer);
        }
        #endregion

        #region Destructors
        /// <summary>Destroy any sub-elements</summary>
        protected override void DestroySubElements()
        {
            // Resetting the caches forces the next property access to build a new wrapper rather
            // than return the previous one.
            _doorsItemsDoc = null;
            _windowsItemsDoc = null;
            _patioDecksItemsDoc = null;
            _patioDeckCoverItemsDoc = null;
            _enclosureItemsDoc = null; 
            _otherExteriorFeaturesAddedDoc = null;
        }
        #endregion

        #region Properties
        #region Accessor functions
        /// <summary>
        /// Built lazily from ATTR_XDR_ITEMS; repeated reads return the same instance until the
        /// caches are cleared. The properties below repeat this pattern.
        /// </summary>
        public XVReplItemsDoc DoorsItemsDoc
        {
            get
            {
                if (_doorsItemsDoc == null)
                    _doorsItemsDoc = new XVReplItemsDoc(this, ATTR_XDR_ITEMS);
                return _doorsItemsDoc;
            }
        }
        public XVReplItemsDoc WindowsItemsDoc
        {
            get
            {
                if (_windowsItemsDoc == null)
                    _windowsItemsDoc = new XVReplItemsDoc(this, ATTR_WIN_ITEMS);
                return _windowsItemsDoc;
            }
        }
        public XVReplItemsDoc PatioDecksItemsDoc
        {
            get
            {
                if (_patioDecksItemsDoc == null)
                    _patioDecksItemsDoc = new XVReplItemsDoc(this, ATTR_PD_ITEMS);
                return _patioDecksItemsDoc;
            }
        }
        public XVReplItemsDoc PatioDeckCoverItemsDoc
        {
            get
            {
                if (_patioDeckCoverItemsDoc == null)
                    _patioDeckCoverItemsDoc = new XVReplItemsDoc(this, ATTR_PDC_ITEMS);
                return _patioDeckCoverItemsDoc;
            }
        }
        public XVReplItemsDoc EnclosureItemsDoc
        {
            get
            {
                if (_enclosureItemsDoc == null)
                    _enclosureItemsDoc = new XVReplItemsDoc(this, ATTR_ENC_ITEMS);
                return _enclosureItemsDoc;
            }
        }
        /// <summary>
        /// The only new-feature list in this document; all the others are replacement lists.
        /// </summary>
        public XVNewFeaturesDoc OtherExteriorFeaturesAddedDoc
        {
            get
            {
                if (_otherExteriorFeaturesAddedDoc == null)
                    _otherExteriorFeaturesAddedDoc = new XVNewFeaturesDoc(this, ATTR_OEF_ITEMS);
                return _otherExteriorFeaturesAddedDoc;
            }
        }
        /// <summary>
        /// Read from and written to the notes attribute on every call, with no caching.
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
        /// Matches the TAG_NAME used by the constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        #endregion
    }
}
