/*
 * Wraps one as-built kitchen XML element, which KitchensDoc holds as a child and looks up by its
 * Tag value. It exposes six attributes: tag, an integer size, quality, edited flags for size and
 * quality, and notes. It also exposes eight child sections, seven XVReplItemsDoc and one
 * XVNewFeaturesDoc. Each section is created on first property read with this document as parent
 * and cached until DestroySubElements clears them all.
 */
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class KitchenItemDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_KITCHEN_ITEM");
        //attrs - these are labeled because we save Standard Q or Q, and the As-Built can be modified
        private static readonly XMLTag ATTR_KITCHEN_TAG = XMLTagStrings.GetTag("tag");
        /// <summary>
        /// Size and quality each have their own edited flag. Each value and its flag are written
        /// through separate properties.
        /// </summary>
        private static readonly XMLTag ATTR_KITCHEN_SIZE = XMLTagStrings.GetTag("size");
        private static readonly XMLTag ATTR_KITCHEN_SIZE_EDITED = XMLTagStrings.GetTag("sizeEdited");
        private static readonly XMLTag ATTR_QUALITY = XMLTagStrings.GetTag("quality");
        private static readonly XMLTag ATTR_QUALITY_EDITED = XMLTagStrings.GetTag("qualityEdited");
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");

        //subelements - could be XactDoc or PCollections depending on doc
        private static readonly XMLTag ATTR_RF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_RF_ITEMS");
        /// <summary>
        /// Section tags; each one is used by exactly one lazy property below.
        /// </summary>
        private static readonly XMLTag ATTR_RNG_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_RNG_ITEMS");
        private static readonly XMLTag ATTR_RGH_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_RGH_ITEMS");
        private static readonly XMLTag ATTR_DW_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_DW_ITEMS");
        private static readonly XMLTag ATTR_OA_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_OA_ITEMS");
        private static readonly XMLTag ATTR_CNT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CNT_ITEMS");
        private static readonly XMLTag ATTR_CAB_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CAB_ITEMS");
        private static readonly XMLTag ATTR_CABF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CABF_ITEMS");

        /// <summary>
        /// Cached replacement-item sections. They are null until first read and after
        /// DestroySubElements.
        /// </summary>
        private XVReplItemsDoc _refrigeratorItemsDoc;
        private XVReplItemsDoc _rangeOvenItemsDoc;
        private XVReplItemsDoc _rangeHoodItemsDoc;
        private XVReplItemsDoc _dishwasherItemsDoc;
        private XVReplItemsDoc _otherItemsDoc;
        private XVReplItemsDoc _countertopsItemsDoc;
        private XVReplItemsDoc _cabinetryItemsDoc;

        /// <summary>
        /// Cached XVNewFeaturesDoc section, built from ATTR_CABF_ITEMS by NewCabinetFeaturesDoc.
        /// </summary>
        private XVNewFeaturesDoc _newCabinetFeatures;

        /// <summary>
        /// Builds the element with TAG_NAME and no parent. KitchensDoc also uses this constructor
        /// to make the wrapper it fills while walking its children.
        /// </summary>
        public KitchenItemDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Passes the peer to the base constructor. This instance's section caches start null.
        /// </summary>
        public KitchenItemDoc(KitchenItemDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates the element under the given parent. Sections are built only on demand.
        /// </summary>
        public KitchenItemDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Delegates to base.Assign. The cached section fields are not changed here.
        /// </summary>
        public void Assign(KitchenItemDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Nulls all eight cached wrappers, including the cabinet-features one, so each getter
        /// rebuilds on its next call.
        /// </summary>
        protected override void DestroySubElements()
        {
            _refrigeratorItemsDoc = null;
            _rangeOvenItemsDoc = null;
            _rangeHoodItemsDoc = null;
            _dishwasherItemsDoc = null;
            _otherItemsDoc = null;
            _countertopsItemsDoc = null;
            _cabinetryItemsDoc = null;
            _newCabinetFeatures = null;
        }

        public XVReplItemsDoc RefrigeratorItemsDoc
        {
            get
            {
                // First read creates the wrapper with this document as parent. Later reads return
                // the same object until the cache is cleared. The remaining section properties use
                // the same pattern.
                if (_refrigeratorItemsDoc == null)
                {
                    _refrigeratorItemsDoc = new XVReplItemsDoc(this, ATTR_RF_ITEMS);
                }
                return _refrigeratorItemsDoc;
            }
        }

        public XVReplItemsDoc RangeOvenItemsDoc
        {
            get
            {
                if (_rangeOvenItemsDoc == null)
                {
                    _rangeOvenItemsDoc = new XVReplItemsDoc(this, ATTR_RNG_ITEMS);
                }
                return _rangeOvenItemsDoc;
            }
        }

        public XVReplItemsDoc RangeHoodItemsDoc
        {
            get
            {
                if (_rangeHoodItemsDoc == null)
                {
                    _rangeHoodItemsDoc = new XVReplItemsDoc(this, ATTR_RGH_ITEMS);
                }
                return _rangeHoodItemsDoc;
            }
        }

        public XVReplItemsDoc DishwasherItemsDoc
        {
            get
            {
                if (_dishwasherItemsDoc == null)
                {
                    _dishwasherItemsDoc = new XVReplItemsDoc(this, ATTR_DW_ITEMS);
                }
                return _dishwasherItemsDoc;
            }
        }

        public XVReplItemsDoc OtherItemsDoc
        {
            get
            {
                if (_otherItemsDoc == null)
                {
                    _otherItemsDoc = new XVReplItemsDoc(this, ATTR_OA_ITEMS);
                }
                return _otherItemsDoc;
            }
        }

        public XVReplItemsDoc CountertopsItemsDoc
        {
            get
            {
                if (_countertopsItemsDoc == null)
                {
                    _countertopsItemsDoc = new XVReplItemsDoc(this, ATTR_CNT_ITEMS);
                }
                return _countertopsItemsDoc;
            }
        }

        public XVReplItemsDoc CabinetryItemsDoc
        {
            get
            {
                if (_cabinetryItemsDoc == null)
                {
                    _cabinetryItemsDoc = new XVReplItemsDoc(this, ATTR_CAB_ITEMS);
                }
                return _cabinetryItemsDoc;
            }
        }

        public XVNewFeaturesDoc NewCabinetFeaturesDoc
        {
            get
            {
                // The backing field lacks the ItemsDoc suffix its property has, but the lazy
                // pattern is the same.
                if (_newCabinetFeatures == null)
                {
                    _newCabinetFeatures = new XVNewFeaturesDoc(this, ATTR_CABF_ITEMS);
                }
                return _newCabinetFeatures;
            }
        }

        /// <summary>
        /// KitchensDoc.Get compares this value with == to find a kitchen, so changing a tag changes
        /// which lookup finds this element.
        /// </summary>
        public string Tag
        {
            get
            {
                return ReadString(ATTR_KITCHEN_TAG);
            }
            set
            {
                Write(ATTR_KITCHEN_TAG, value);
            }
        }

        /// <summary>
        /// Read with ReadInt and written as an int. No range is enforced here.
        /// </summary>
        public int KitchenSize
        {
            get
            {
                return ReadInt(ATTR_KITCHEN_SIZE);
            }
            set
            {
                Write(ATTR_KITCHEN_SIZE, value);
            }
        }

        /// <summary>
        /// Kept separate from KitchenSize, so callers must set it themselves when the size is
        /// changed by hand.
        /// </summary>
        public bool KitchenSizeEdited
        {
            get
            {
                return ReadBool(ATTR_KITCHEN_SIZE_EDITED);
            }
            set
            {
                Write(ATTR_KITCHEN_SIZE_EDITED, value);
            }
        }

        /// <summary>
        /// Stored as a string through ReadString and Write. QualityEdited is not touched by this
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
        /// Backed by ReadBool and Write. It is independent of the Quality value.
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
        /// Reads and writes the notes attribute through the base on every access.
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
        /// Returns the same TAG_NAME the constructors use.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
