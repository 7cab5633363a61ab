/*
 * Represents the bathrooms part of an as-built XV record as an XactDoc stored under the
 * XV_AS_BUILT_BATHROOMS tag. Three scalar values (quality, a quality-edited flag and notes) are
 * read and written through the base class's Read and Write helpers, keyed by their tags. Nine
 * child documents for fixtures and features are each built on first access, with this object as
 * parent and a tag of their own. The children are cached in fields, and DestroySubElements drops
 * those caches so that the next property read builds a new child.
 */
#region USING

using Core.Sys;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Core.Sys.NoRes;
using Core.Sys.PCL;
using Core.Sys.PCL.NoRes;
using Jalterel.Core.Collections;
using Ixrerio.Data.XVRes;

#endregion


namespace Ixrerio.Data.XV.XVDocs {
    /// <summary>
    /// This class serves as the Bathrooms section within the XV As Built object shouldn't be used outside of the XvAsBuiltDoc class
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class BathroomsDoc : XactDoc {
        #region fields

        /// <summary>
        /// These are caches for the child documents. Each one stays null until its property is
        /// first read, and DestroySubElements sets it back to null.
        /// </summary>
        private XVReplItemsDoc _sinkItemsDoc;
        private XVReplItemsDoc _bathtubItemsDoc;
        private XVReplItemsDoc _separateShowerItemsDoc;
        private XVReplItemsDoc _commodeItemsDoc;
        private XVReplItemsDoc _bidetItemsDoc;
        private XVReplItemsDoc _vanityTopsItemsDoc;
        private XVReplItemsDoc _vanityCabinetItemsDoc;
        private XVNewFeaturesDoc _newVanityFeaturesDoc;
        private XVNewFeaturesDoc _otherFeaturesDoc;

        #endregion


        #region statics

        /// <summary>
        /// This is the element tag of this document, used by EleTag and by the default and parent
        /// constructors.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_BATHROOMS");

        private static readonly XMLTag ATTR_QUALITY = XMLTagStrings.GetTag("quality");
        private static readonly XMLTag ATTR_QUALITY_EDITED = XMLTagStrings.GetTag("qualityEdited");
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");
        /// <summary>
        /// Each of these tags is handed to exactly one child document by its property, so no two
        /// children share a tag.
        /// </summary>
        private static readonly XMLTag ATTR_SNK_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_SNK_ITEMS");
        private static readonly XMLTag ATTR_BTB_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_BTB_ITEMS");
        private static readonly XMLTag ATTR_SSH_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_SSH_ITEMS");
        private static readonly XMLTag ATTR_TLT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_TLT_ITEMS");
        private static readonly XMLTag ATTR_BDT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_BDT_ITEMS");
        private static readonly XMLTag ATTR_VT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_VT_ITEMS");
        private static readonly XMLTag ATTR_VC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_VC_ITEMS");
        private static readonly XMLTag ATTR_NVF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_NVF_ITEMS");
        private static readonly XMLTag ATTR_OFA_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_OFA_ITEMS");

        #endregion

        /// <summary>
        /// Builds a standalone document under the bathrooms tag, with every child cache empty.
        /// </summary>
        public BathroomsDoc() : base(TAG_NAME) {
        }
        /// <summary>
        /// The XactDoc base constructor decides what is taken from the peer. The child caches start
        /// null and are filled on first read.
        /// </summary>
        public BathroomsDoc(BathroomsDoc peer) : base(peer) {
        }
        /// <summary>
        /// Builds the bathrooms section as a child of parent, under the bathrooms tag.
        /// </summary>
        public BathroomsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        #region Clone/Assign

        /// <summary>
        /// Copying is done entirely by XactDoc.Assign; this overload adds no work of its own.
        /// </summary>
        public void Assign(BathroomsDoc peer) {
            base.Assign(peer);
        }
        #endregion

        #region XactDoc Overrides

        /// <summary>
        /// Clearing all nine caches makes each child property create a new object on its next read
        /// instead of returning the old one.
        /// </summary>
        protected override void DestroySubElements() {
            // If subobjects dont destroy themselves, find and set = null.
            _sinkItemsDoc = null;
            _bathtubItemsDoc = null;
            _separateShowerItemsDoc = null;
            _commodeItemsDoc = null;
            _bidetItemsDoc = null;
            _vanityTopsItemsDoc = null;
            _vanityCabinetItemsDoc = null;
            _newVanityFeaturesDoc = null;
            _otherFeaturesDoc = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// All nine child properties follow this lazy pattern. The first read creates the child
        /// with this document as parent and caches it, and later reads return the same instance
        /// until DestroySubElements clears it.
        /// </summary>
        public XVReplItemsDoc SinkItemsDoc {
            get {
                if (_sinkItemsDoc == null) { _sinkItemsDoc = new XVReplItemsDoc(this, ATTR_SNK_ITEMS); }
                return (_sinkItemsDoc);
            }
        }
        public XVReplItemsDoc BathtubItemsDoc {
            get {
                if (_bathtubItemsDoc == null) { _bathtubItemsDoc = new XVReplItemsDoc(this, ATTR_BTB_ITEMS); }
                return (_bathtubItemsDoc);
            }
        }
        public XVReplItemsDoc SeparateShowerItemsDoc {
            get {
                if (_separateShowerItemsDoc == null) { _separateShowerItemsDoc = new XVReplItemsDoc(this, ATTR_SSH_ITEMS); }
                return (_separateShowerItemsDoc);
            }
        }
        public XVReplItemsDoc CommodeItemsDoc {
            get {
                if (_commodeItemsDoc == null) { _commodeItemsDoc = new XVReplItemsDoc(this, ATTR_TLT_ITEMS); }
                return (_commodeItemsDoc);
            }
        }
        public XVReplItemsDoc BidetItemsDoc {
            get {
                if (_bidetItemsDoc == null) { _bidetItemsDoc = new XVReplItemsDoc(this, ATTR_BDT_ITEMS); }
                return (_bidetItemsDoc);
            }
        }
        public XVReplItemsDoc VanityTopsItemsDoc {
            get {
                if (_vanityTopsItemsDoc == null) { _vanityTopsItemsDoc = new XVReplItemsDoc(this, ATTR_VT_ITEMS); }
                return (_vanityTopsItemsDoc);
            }
        }
        public XVReplItemsDoc VanityCabinetItemsDoc {
            get {
                if (_vanityCabinetItemsDoc == null) { _vanityCabinetItemsDoc = new XVReplItemsDoc(this, ATTR_VC_ITEMS); }
                return (_vanityCabinetItemsDoc);
            }
        }
        /// <summary>
        /// The two feature lists use XVNewFeaturesDoc rather than XVReplItemsDoc but follow the
        /// same lazy pattern.
        /// </summary>
        public XVNewFeaturesDoc NewVanityFeaturesDoc {
            get {
                if (_newVanityFeaturesDoc == null) { _newVanityFeaturesDoc = new XVNewFeaturesDoc(this, ATTR_NVF_ITEMS); }
                return (_newVanityFeaturesDoc);
            }
        }
        public XVNewFeaturesDoc OtherFeaturesDoc {
            get {
                if (_otherFeaturesDoc == null) { _otherFeaturesDoc = new XVNewFeaturesDoc(this, ATTR_OFA_ITEMS); }
                return (_otherFeaturesDoc);
            }
        }
        public string Quality {
            get { return (ReadString(ATTR_QUALITY)); }
            set { Write(ATTR_QUALITY, value); }
        }
        /// <summary>
        /// The flag is stored under its own tag, separate from Quality. The Quality setter writes
        /// only its own tag and never touches this flag.
        /// </summary>
        public bool QualityEdited {
            get { return (ReadBool(ATTR_QUALITY_EDITED)); }
            set { Write(ATTR_QUALITY_EDITED, value); }
        }
        public string Notes {
            get { return (ReadString(ATTR_NOTES)); }
            set { Write(ATTR_NOTES, value); }
        }

        #endregion

        /// <summary>
        /// Gives the base class the bathrooms tag, the same tag the default and parent constructors
        /// pass.
        /// </summary>
        protected override XMLTag EleTag { get { return (TAG_NAME); } }
    }
}
