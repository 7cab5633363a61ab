/*
 * Groups seven section documents under one element. Each section is created lazily the first time
 * its property is read, with this node as its parent, and is then cached in a private field.
 * DestroySubElements clears every cache, so the next read builds a new wrapper. The class stores
 * no values of its own and only hands out these sections.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAsBuiltDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_DOC");

        /// <summary>
        /// Cached section wrappers. Each stays null until its property is first read and goes back
        /// to null when DestroySubElements runs.
        /// </summary>
        private InteriorFinishesUpgradesSectionDoc _interiorFinishesUpgradesSectionDoc;
        private KitchensDoc _kitchensDoc;
        private BathroomsDoc _bathroomsDoc;
        private AdditionalFeaturesDoc _additionalFeaturesDoc;
        private HomeSystemsDoc _homeSystemsDoc;
        private ExteriorFeatureUpgradesDoc _exteriorFeatureUpgradesDoc;
        private XVAsBuiltUserDefinedFeaturesDoc _userDefinedFeaturesDoc;

        public XVAsBuiltDoc() : base(TAG_NAME) { }
        public XVAsBuiltDoc(XVAsBuiltDoc peer) : base(peer) { }
        public XVAsBuiltDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public void Assign(XVAsBuiltDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Overrides the base hook by dropping all seven cached wrappers. Any section added later
        /// needs a line here, or a stale wrapper would survive the reset.
        /// </summary>
        protected override void DestroySubElements()
        {
            _interiorFinishesUpgradesSectionDoc = null;
            _kitchensDoc = null;
            _bathroomsDoc = null;
            _homeSystemsDoc = null;
            _exteriorFeatureUpgradesDoc = null;
            _additionalFeaturesDoc = null;
            _userDefinedFeaturesDoc = null;
        }
        #region psuedo-subdocuments
        /// <summary>
        /// Each getter follows the same pattern: on the first read it builds the section with this
        /// as parent, and on later reads it returns that same instance until the caches are
        /// cleared.
        /// </summary>
        public InteriorFinishesUpgradesSectionDoc InteriorFinishesUpgradesSectionDoc
        {
            get {
                if (_interiorFinishesUpgradesSectionDoc == null)
                {
                    _interiorFinishesUpgradesSectionDoc = new InteriorFinishesUpgradesSectionDoc(this);
                }
                return _interiorFinishesUpgradesSectionDoc;
            }
        }

        public KitchensDoc KitchensDoc
        {
            get {
                if (_kitchensDoc == null)
                {
                    _kitchensDoc = new KitchensDoc(this);
                }
                return _kitchensDoc;
            }
        }

        public BathroomsDoc BathroomsDoc
        {
            get {
                if (_bathroomsDoc == null)
                {
                    _bathroomsDoc = new BathroomsDoc(this);
                }
                return _bathroomsDoc;
            }
        }

        public AdditionalFeaturesDoc AdditionalFeaturesDoc
        {
            get {
                if (_additionalFeaturesDoc == null)
                {
                    _additionalFeaturesDoc = new AdditionalFeaturesDoc(this);
                }
                return _additionalFeaturesDoc;
            }
        }

        public HomeSystemsDoc HomeSystemsDoc
        {
            get {
                if (_homeSystemsDoc == null)
                {
                    _homeSystemsDoc = new HomeSystemsDoc(this);
                }
                return _homeSystemsDoc;
            }
        }

        public ExteriorFeatureUpgradesDoc ExteriorFeatureUpgradesDoc
        {
            get {
                if (_exteriorFeatureUpgradesDoc == null)
                {
                    _exteriorFeatureUpgradesDoc = new ExteriorFeatureUpgradesDoc(this);
                }
                return _exteriorFeatureUpgradesDoc;
            }
        }

        public XVAsBuiltUserDefinedFeaturesDoc UserDefinedFeaturesDoc
        {
            get {
                if (_userDefinedFeaturesDoc == null)
                {
                    // Unlike the other sections, this one uses the XVAsBuiltUserDefinedFeaturesDoc
                    // collection type, built with its parent constructor.
                    _userDefinedFeaturesDoc = new XVAsBuiltUserDefinedFeaturesDoc(this);
                }
                return _userDefinedFeaturesDoc;
            }
        }
        #endregion
        protected override XMLTag EleTag => TAG_NAME;
    }
}
