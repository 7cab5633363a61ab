/*
 * Wraps the as-built bathrooms XML element. It exposes three attributes (quality, a flag recording
 * whether quality was edited, and notes) and nine child sections. Seven sections are
 * XVReplItemsDoc and two are XVNewFeaturesDoc. Each section is created lazily on first property
 * read with this document as parent, then cached. DestroySubElements clears all nine caches
 * together. The attributes are read and written through the base class on every access and are
 * never held in fields.
 */
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class BathroomsDoc : XactDoc
    {
        /// <summary>
        /// Used by both the parentless and the parent constructor, and returned by EleTag.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_BATHROOMS");
        //attrs - these are labeled because we save Standard Q or Q, and the As-Built can be modified
        private static readonly XMLTag ATTR_QUALITY = XMLTagStrings.GetTag("quality");
        /// <summary>
        /// Pairs with ATTR_QUALITY. Quality holds the value, and this boolean is stored separately
        /// so the two can be set independently.
        /// </summary>
        private static readonly XMLTag ATTR_QUALITY_EDITED = XMLTagStrings.GetTag("qualityEdited");
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");

        //subelements - could be XactDoc or PCollections depending on doc
        private static readonly XMLTag ATTR_SNK_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_SNK_ITEMS");
        /// <summary>
        /// Section tags; each is used by exactly one lazy property. CommodeItemsDoc uses the TLT
        /// tag rather than a tag built from its own name.
        /// </summary>
        private static readonly XMLTag ATTR_BTB_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_BTB_ITEMS");
        private static readonly XMLTag ATTR_SSH_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_SSH_ITEMS");
        private static readonly XMLTag ATTR_TLT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_TLT_ITEMS");
        private static readonly XMLTag ATTR_BDT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_BDT_ITEMS");
        private static readonly XMLTag ATTR_VT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_VT_ITEMS");
        private static readonly XMLTag ATTR_VC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_VC_ITEMS");

        private static readonly XMLTag ATTR_NVF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_NVF_ITEMS");
        private static readonly XMLTag ATTR_OFA_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_OFA_ITEMS");

        /// <summary>
        /// Cached section wrappers. They are null until first read and reset to null by
        /// DestroySubElements.
        /// </summary>
        private XVReplItemsDoc _sinkItemsDoc;
        private XVReplItemsDoc _bathtubItemsDoc;
        private XVReplItemsDoc _separateShowerItemsDoc;
        private XVReplItemsDoc _commodeItemsDoc;
        private XVReplItemsDoc _bidetItemsDoc;
        private XVReplItemsDoc _vanityTopsItemsDoc;
        private XVReplItemsDoc _vanityCabinetItemsDoc;

        /// <summary>
        /// Cached XVNewFeaturesDoc sections with the same lifecycle as the fields above.
        /// </summary>
        private XVNewFeaturesDoc _newVanityFeaturesDoc;
        private XVNewFeaturesDoc _otherFeaturesDoc;

        /// <summary>
        /// Builds the element with TAG_NAME and no parent.
        /// </summary>
        public BathroomsDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Hands the peer to the base constructor. The cached section fields start null and are
        /// built on demand.
        /// </summary>
        public BathroomsDoc(BathroomsDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates the element under the given parent. No sections are built until their properties
        /// are read.
        /// </summary>
        public BathroomsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Delegates entirely to base.Assign. This instance's cached sections are not touched.
        /// </summary>
        public void Assign(BathroomsDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Clears all nine section caches, so each getter builds a new wrapper on its next call.
        /// </summary>
        protected override void DestroySubElements()
        {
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

        public XVReplItemsDoc SinkItemsDoc
        {
            get
            {
                // First read builds the wrapper with this document as parent. Later reads reuse it
                // until the field is cleared. The other eight section properties work the same
                // way.
                if (_sinkItemsDoc == null)
                {
                    _sinkItemsDoc = new XVReplItemsDoc(this, ATTR_SNK_ITEMS);
                }
                return _sinkItemsDoc;
            }
        }

        public XVReplItemsDoc BathtubItemsDoc
        {
            get
            {
                if (_bathtubItemsDoc == null)
                {
                    _bathtubItemsDoc = new XVReplItemsDoc(this, ATTR_BTB_ITEMS);
                }
                return _bathtubItemsDoc;
            }
        }

        public XVReplItemsDoc SeparateShowerItemsDoc
        {
            get
            {
                if (_separateShowerItemsDoc == null)
                {
                    _separateShowerItemsDoc = new XVReplItemsDoc(this, ATTR_SSH_ITEMS);
                }
                return _separateShowerItemsDoc;
            }
        }

        public XVReplItemsDoc CommodeItemsDoc
        {
            get
            {
                if (_commodeItemsDoc == null)
                {
                    // ATTR_TLT_ITEMS is the element this property reads and writes. Changing it
                    // moves commode items to another element.
                    _commodeItemsDoc = new XVReplItemsDoc(this, ATTR_TLT_ITEMS);
                }
                return _commodeItemsDoc;
            }
        }

        public XVReplItemsDoc BidetItemsDoc
        {
            get
            {
                if (_bidetItemsDoc == null)
                {
                    _bidetItemsDoc = new XVReplItemsDoc(this, ATTR_BDT_ITEMS);
                }
                return _bidetItemsDoc;
            }
        }

        public XVReplItemsDoc VanityTopsItemsDoc
        {
            get
            {
                if (_vanityTopsItemsDoc == null)
                {
                    _vanityTopsItemsDoc = new XVReplItemsDoc(this, ATTR_VT_ITEMS);
                }
                return _vanityTopsItemsDoc;
            }
        }

        public XVReplItemsDoc VanityCabinetItemsDoc
        {
            get
            {
                if (_vanityCabinetItemsDoc == null)
                {
                    _vanityCabinetItemsDoc = new XVReplItemsDoc(this, ATTR_VC_ITEMS);
                }
                return _vanityCabinetItemsDoc;
            }
        }

        public XVNewFeaturesDoc NewVanityFeaturesDoc
        {
            get
            {
                if (_newVanityFeaturesDoc == null)
                {
                    _newVanityFeaturesDoc = new XVNewFeaturesDoc(this, ATTR_NVF_ITEMS);
                }
                return _newVanityFeaturesDoc;
            }
        }

        public XVNewFeaturesDoc OtherFeaturesDoc
        {
            get
            {
                if (_otherFeaturesDoc == null)
                {
                    _otherFeaturesDoc = new XVNewFeaturesDoc(this, ATTR_OFA_ITEMS);
                }
                return _otherFeaturesDoc;
            }
        }

        /// <summary>
        /// Goes through ReadString and Write on each access. QualityEdited is not updated by this
        /// setter.
        /// </summary>
        public string Quality
        {
            get
            {
                return ReadString(ATTR_QUALITY);
            }
            set
            {
                Write(ATTR_QUALITY, value);
            }
        }

        /// <summary>
        /// Backed by ReadBool and Write. Setting Quality does not change this flag, so callers set
        /// it themselves.
        /// </summary>
        public bool QualityEdited
        {
            get
            {
                return ReadBool(ATTR_QUALITY_EDITED);
            }
            set
            {
                Write(ATTR_QUALITY_EDITED, value);
            }
        }

        /// <summary>
        /// Reads and writes the notes attribute through the base on each access.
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
        /// Returns TAG_NAME, the same tag the constructors use.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
