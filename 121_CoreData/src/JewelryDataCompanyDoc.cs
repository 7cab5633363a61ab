/*
 * Wraps a COMPANY element, exposing its attributes as typed properties and its child collections
 * as wrapper docs. The collections cover item types, metal types, prong head metal types, metal
 * weights, weight units, shapes, fittings, genders, metal styles and several stone attributes.
 * Each collection property creates its wrapper on the first get or set, with this doc as parent,
 * and caches it in a private field. DestroySubElements clears every cache so the next access
 * builds a new wrapper. GetCatSelDescForItemType searches the item type collection and returns the
 * cat, sel and description of one item type.
 */
using System;
using Core.Sys;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class JewelryDataCompanyDoc : XactDoc
    {
        /// <summary>
        /// Element tag used by the constructors and by the EleTag override; the ATTR_ tags below
        /// name attributes on this same element.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag(@"COMPANY");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag(@"name");
        /// <summary>
        /// Stores the allowed company types as one comma-separated string; AllowedCompanyTypes
        /// converts between that string and an int array.
        /// </summary>
        private static readonly XMLTag ATTR_ALLOWED_COMPANY_TYPES = XMLTagStrings.GetTag(@"allowedCompanyTypes");
        /// <summary>
        /// The tag text is hasUKPurchaseInfo while the property is HasUKPurchasedInfo; the XML uses
        /// the tag string, so renaming the property leaves the stored format unchanged.
        /// </summary>
        private static readonly XMLTag ATTR_HAS_UK_PURCHASED_INFO = XMLTagStrings.GetTag(@"hasUKPurchaseInfo");
        private static readonly XMLTag ATTR_REQUIRE_EMAIL_ON_SUBMIT = XMLTagStrings.GetTag(@"requireEmailOnSubmit");
        private static readonly XMLTag ATTR_MANUAL_QUOTE_ADDRESS = XMLTagStrings.GetTag(@"manualQuoteAddress");
        private static readonly XMLTag ATTR_WEB_SERVICE_ADDRESS = XMLTagStrings.GetTag(@"webServiceAddress");

        /// <summary>
        /// There are three ways to construct this doc: from the tag alone, as a copy of a peer, or
        /// as a child of a parent doc under the COMPANY tag.
        /// </summary>
        public JewelryDataCompanyDoc() : base(TAG_NAME) { }

        public JewelryDataCompanyDoc(JewelryDataCompanyDoc peer) : base(peer) { }

        public JewelryDataCompanyDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Accepts only another company doc; the copying itself is done by the base Assign.
        /// </summary>
        public void Assign(JewelryDataCompanyDoc peer)
        {
            base.Assign(peer);
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        /// <summary>
        /// Converts between the stored comma-separated text and an int array.
        /// </summary>
        public int[] AllowedCompanyTypes
        {
            get {
                String str = ReadString(ATTR_ALLOWED_COMPANY_TYPES);
                // A missing or empty attribute returns a zero-length array without calling the
                // parser, so on that path callers get an array rather than null. Any other text
                // goes to SysConvert.StringToIntArray with a comma as separator.
                return String.IsNullOrEmpty(str) ? new int[0] : SysConvert.StringToIntArray(str, new[] { ',' });
            }
            // Serializes through SysConvert.IntArrayToString and writes with WriteEmptyIsSig
            // instead of the plain Write used by every other attribute here.
            set { WriteEmptyIsSig(ATTR_ALLOWED_COMPANY_TYPES, SysConvert.IntArrayToString(value)); }
        }

        /// <summary>
        /// Tells whether the attribute is present at all, so callers can tell a missing address
        /// apart from one that is stored.
        /// </summary>
        public bool ManualQuoteAddressExists()
        {
            return AttributeExists(ATTR_MANUAL_QUOTE_ADDRESS);
        }

        public string ManualQuoteAddress
        {
            // A missing attribute reads as an empty string; ReadString is called only once the
            // attribute is known to exist.
            get { return ManualQuoteAddressExists() ? ReadString(ATTR_MANUAL_QUOTE_ADDRESS) : ""; }
            set{ Write(ATTR_MANUAL_QUOTE_ADDRESS, value);}
        }

        public String WebServiceAddress
        {
            // Unlike ManualQuoteAddress, this read has no existence check, so a missing attribute
            // returns whatever ReadString gives for it.
            get { return ReadString(ATTR_WEB_SERVICE_ADDRESS); }
            set { Write(ATTR_WEB_SERVICE_ADDRESS, value); }
        }

        public bool HasUKPurchasedInfoExists()
        {
            return AttributeExists(ATTR_HAS_UK_PURCHASED_INFO);
        }

        public bool HasUKPurchasedInfo
        {
            // Reads false when the attribute is missing; the && short-circuits, so ReadBool runs
            // only on an attribute that exists.
            get { return HasUKPurchasedInfoExists() && ReadBool(ATTR_HAS_UK_PURCHASED_INFO); }
            set { Write(ATTR_HAS_UK_PURCHASED_INFO, value); }
        }

        public bool EmailRequiredOnSubmitExists()
        {
            return AttributeExists(ATTR_REQUIRE_EMAIL_ON_SUBMIT);
        }

        public bool EmailRequiredOnSubmit
        {
            // Same guard as HasUKPurchasedInfo: a missing attribute means false and ReadBool is
            // never reached.
            get { return EmailRequiredOnSubmitExists() && ReadBool(ATTR_REQUIRE_EMAIL_ON_SUBMIT); }
            set { Write(ATTR_REQUIRE_EMAIL_ON_SUBMIT, value); }
        }

 
        /// <summary>
        /// Cached wrapper for the ITEM_TYPES child; null until JewelryItems is first read or
        /// written, and reset to null by DestroySubElements.
        /// </summary>
        private JewelryDataItemsDoc _jewelryDataItems;

        /// <summary>
        /// Both accessors create the wrapper on demand with this doc as parent, so the getter never
        /// returns null. The setter keeps the same wrapper object, so references handed out earlier
        /// still point to it.
        /// </summary>
        public JewelryDataItemsDoc JewelryItems
        {
            get
            {
                if (_jewelryDataItems == null)
                {
                    _jewelryDataItems = new JewelryDataItemsDoc(this);
                }
                return _jewelryDataItems;
            }
            set
            {
                if (_jewelryDataItems == null)
                {
                    _jewelryDataItems = new JewelryDataItemsDoc(this);
                }
                // Only the content of the cached wrapper is replaced, by copying from value; the
                // field itself never takes the caller's object.
                _jewelryDataItems.Assign(value);
            }
        }

        /// <summary>
        /// Cached METAL_TYPES wrapper, created on demand and cleared in DestroySubElements like the
        /// other child fields.
        /// </summary>
        private JewelryDataMetalItemsDoc _jewelryDataMetalItems;

        /// <summary>
        /// Uses the same create-on-demand and copy-on-set pattern as JewelryItems.
        /// </summary>
        public JewelryDataMetalItemsDoc MetalTypeItems
        {
            get
            {
                if (_jewelryDataMetalItems == null)
                {
                    _jewelryDataMetalItems = new JewelryDataMetalItemsDoc(this);
                }
                return _jewelryDataMetalItems;
            }
            set
            {
                if (_jewelryDataMetalItems == null)
                {
                    _jewelryDataMetalItems = new JewelryDataMetalItemsDoc(this);
                }
                _jewelryDataMetalItems.Assign(value);
            }
        }
        /// <summary>
        /// Cached PRONG_HEAD_METAL_TYPES wrapper.
        /// </summary>
        private JewelryDataProngHeadMetalTypesDoc _jewelryDataProngHeadMetalTypes;

        [CanBeNull] public JewelryDataProngHeadMetalTypesDoc ProngHeadMetalTypes
        {
            // When the field is null the getter builds a wrapper, so it returns an object on every
            // call despite the CanBeNull marking.
            get
            {
                if (_jewelryDataProngHeadMetalTypes == null)
                {
                    _jewelryDataProngHeadMetalTypes = new JewelryDataProngHeadMetalTypesDoc(this);
                }
                return _jewelryDataProngHeadMetalTypes;
            }
            set
            {
                if (_jewelryDataProngHeadMetalTypes == null)
                {
                    _jewelryDataProngHeadMetalTypes = new JewelryDataProngHeadMetalTypesDoc(this);
                }
                _jewelryDataProngHeadMetalTypes.Assign(value);
            }
        }

        /// <summary>
        /// Cached metal weight items wrapper; its property follows the same pattern as
        /// JewelryItems.
        /// </summary>
        private JewelryDataMetalWeightItemsDoc _jewelryDataMetalWeights;

        public JewelryDataMetalWeightItemsDoc MetalWeightItems 
        {
            get
            {
                if (_jewelryDataMetalWeights == null)
                {
                    _jewelryDataMetalWeights = new JewelryDataMetalWeightItemsDoc(this);
                }
                return _jewelryDataMetalWeights;
            }
            set
            {
                if (_jewelryDataMetalWeights == null)
                {
                    _jewelryDataMetalWeights = new JewelryDataMetalWeightItemsDoc(this);
                }
                _jewelryDataMetalWeights.Assign(value);
            }
        }

        /// <summary>
        /// Cached weight units wrapper.
        /// </summary>
        private JewelryDataWeightUnitsDoc _jewelryDataWeightUnits;

        public JewelryDataWeightUnitsDoc WeightUnits
        {
            get 
            {
                if (_jewelryDataWeightUnits == null)
                {
                    _jewelryDataWeightUnits = new JewelryDataWeightUnitsDoc(this);
                }
                return _jewelryDataWeightUnits;
            }
            set 
            {
                if (_jewelryDataWeightUnits == null)
                {
                    _jewelryDataWeightUnits = new JewelryDataWeightUnitsDoc(this);
                }
                _jewelryDataWeightUnits.Assign(value);
            }
        }

        /// <summary>
        /// Cached shapes wrapper.
        /// </summary>
        private JewelryDataShapesDoc _jewelryDataShapes;

        public JewelryDataShapesDoc Shapes
        {
            get
            {
                if (_jewelryDataShapes == null)
                {
                    _jewelryDataShapes = new JewelryDataShapesDoc(this);
                }
                return _jewelryDataShapes;
            }
            set 
            {
                if (_jewelryDataShapes == null)
                {
                    _jewelryDataShapes = new JewelryDataShapesDoc(this);
                }
                _jewelryDataShapes.Assign(value);
            }
        }

        /// <summary>
        /// Cached fittings wrapper.
        /// </summary>
        private JewelryDataFittingsDoc _jewelryDataFittings;

        public JewelryDataFittingsDoc Fittings
        {
            get 
            {
                if (_jewelryDataFittings == null)
                {
                    _jewelryDataFittings = new JewelryDataFittingsDoc(this);
                }
                return _jewelryDataFittings;
            }
            set 
            {
                if (_jewelryDataFittings == null)
                {
                    _jewelryDataFittings = new JewelryDataFittingsDoc(this);
                }
                _jewelryDataFittings.Assign(value);
            }
        }

        /// <summary>
        /// Cached genders wrapper.
        /// </summary>
        private JewelryDataGendersDoc _jewelryDataGenders;

        public JewelryDataGendersDoc Genders
        {
            get 
            {
                if (_jewelryDataGenders == null)
                {
                    _jewelryDataGenders = new JewelryDataGendersDoc(this);
                }
                return _jewelryDataGenders;
            }
            set
            {
                if (_jewelryDataGenders == null)
                {
                    _jewelryDataGenders = new JewelryDataGendersDoc(this);
                }
                _jewelryDataGenders.Assign(value);
            }
        }

        /// <summary>
        /// Cached metal styles wrapper. This is the company-level collection, separate from the
        /// per-item MetalStyles list on JewelryDataItemDoc.
        /// </summary>
        private JewelryDataMetalStylesDoc _jewelryDataMetalStyles;

        public JewelryDataMetalStylesDoc MetalStyles
        {
            get 
            {
                if (_jewelryDataMetalStyles == null)
                {
                    _jewelryDataMetalStyles = new JewelryDataMetalStylesDoc(this);
                }
                return _jewelryDataMetalStyles;
            }
            set 
            {
                if (_jewelryDataMetalStyles == null)
                {
                    _jewelryDataMetalStyles = new JewelryDataMetalStylesDoc(this);
                }
                _jewelryDataMetalStyles.Assign(value);
            }
        }

        /// <summary>
        /// Cached stone settings wrapper.
        /// </summary>
        private JewelryDataStoneSettingsDoc _jewelryDataStoneSettings;

        public JewelryDataStoneSettingsDoc StoneSettings
        {
            get 
            {
                if (_jewelryDataStoneSettings == null)
                {
                    _jewelryDataStoneSettings = new JewelryDataStoneSettingsDoc(this);
                }
                return _jewelryDataStoneSettings;
            }
            set 
            {
                if (_jewelryDataStoneSettings == null)
                {
                    _jewelryDataStoneSettings = new JewelryDataStoneSettingsDoc(this);
                }
                _jewelryDataStoneSettings.Assign(value);
            }
        }

        /// <summary>
        /// Cached stone types wrapper.
        /// </summary>
        private JewelryDataStoneTypesDoc _jewelryDataStoneTypes;

        public JewelryDataStoneTypesDoc StoneTypes
        {
            get 
            {
                if (_jewelryDataStoneTypes == null)
                {
                    _jewelryDataStoneTypes = new JewelryDataStoneTypesDoc(this);
                }
                return _jewelryDataStoneTypes;
            }
            set 
            {
                if (_jewelryDataStoneTypes == null)
                {
                    _jewelryDataStoneTypes = new JewelryDataStoneTypesDoc(this);
                }
                _jewelryDataStoneTypes.Assign(value);
            }
        }

        /// <summary>
        /// Cached stone cuts wrapper.
        /// </summary>
        private JewelryDataStoneCutsDoc _jewelryDataStoneCuts;

        public JewelryDataStoneCutsDoc StoneCuts
        {
            get 
            {
                if (_jewelryDataStoneCuts == null)
                {
                    _jewelryDataStoneCuts = new JewelryDataStoneCutsDoc(this);
                }
                return _jewelryDataStoneCuts;
            }
            set 
            {
                if (_jewelryDataStoneCuts == null)
                {
                    _jewelryDataStoneCuts = new JewelryDataStoneCutsDoc(this);
                }
                _jewelryDataStoneCuts.Assign(value);
            }
        }

        /// <summary>
        /// Cached stone colors wrapper.
        /// </summary>
        private JewelryDataStoneColorsDoc _jewelryDataStoneColors;

        public JewelryDataStoneColorsDoc StoneColors
        {
            get 
            {
                if (_jewelryDataStoneColors == null)
                {
                    _jewelryDataStoneColors = new JewelryDataStoneColorsDoc(this);
                }
                return _jewelryDataStoneColors;
            }
            set 
            {
                if (_jewelryDataStoneColors == null)
                {
                    _jewelryDataStoneColors = new JewelryDataStoneColorsDoc(this);
                }
                _jewelryDataStoneColors.Assign(value);
            }
        }

        /// <summary>
        /// Cached stone clarities wrapper.
        /// </summary>
        private JewelryDataStoneClaritiesDoc _jewelryDataStoneClarities;

        public JewelryDataStoneClaritiesDoc StoneClarities
        {
            get 
            {
                if (_jewelryDataStoneClarities == null)
                {
                    _jewelryDataStoneClarities = new JewelryDataStoneClaritiesDoc(this);
                }
                return _jewelryDataStoneClarities;
            }
            set 
            {
                if (_jewelryDataStoneClarities == null)
                {
                    _jewelryDataStoneClarities = new JewelryDataStoneClaritiesDoc(this);
                }
                _jewelryDataStoneClarities.Assign(value);
            }
        }

        /// <summary>
        /// Cached stone qualities wrapper, the last of the fifteen cached child fields.
        /// </summary>
        private JewelryDataStoneQualitiesDoc _jewelryDataStoneQualities;

        public JewelryDataStoneQualitiesDoc StoneQualities
        {
            get 
            {
                if (_jewelryDataStoneQualities == null)
                {
                    _jewelryDataStoneQualities = new JewelryDataStoneQualitiesDoc(this);
                }
                return _jewelryDataStoneQualities;
            }
            set 
            {
                if (_jewelryDataStoneQualities == null)
                {
                    _jewelryDataStoneQualities = new JewelryDataStoneQualitiesDoc(this);
                }
                _jewelryDataStoneQualities.Assign(value);
            }
        }

        /// <summary>
        /// Searches the item types in order for the first one whose EnumValue equals itemType. The
        /// match uses String.Compare, which is culture-sensitive and case-sensitive. Reading
        /// JewelryItems here may create the ITEM_TYPES wrapper if it did not exist yet.
        /// </summary>
        public bool GetCatSelDescForItemType(string itemType, out string cat, out String sel, out string desc)
        {
            // Scratch doc that GetFirst loads with the first child; GetNext then replaces the
            // variable with a newly allocated doc for each later child.
            JewelryDataItemDoc jewelryTempDoc = new JewelryDataItemDoc();
            if (JewelryItems.GetFirst(jewelryTempDoc))
            {
                do
                {
                    if (String.Compare(jewelryTempDoc.EnumValue, itemType) == 0) //compare enum value with jewelry type
                    {
                        // On the first match, the three outs come from that item's Cat, Sel and
                        // PLDesc, and the loop stops, so later items with the same enum value are
                        // never reached.
                        cat = jewelryTempDoc.Cat;
                        sel = jewelryTempDoc.Sel;
                        desc = jewelryTempDoc.PLDesc;
                        return true;
                    }
                } while (JewelryItems.GetNext(jewelryTempDoc, out jewelryTempDoc));
            }
       
            // With no match, or no children at all, every out is set to an empty string. Only the
            // false return tells a miss apart from a match whose fields are empty.
            cat = "";
            sel = "";
            desc = "";
            return false;
        }

        /// <summary>
        /// Clears all fifteen cached child wrappers; each property's null check then builds a new
        /// wrapper on its next access. Any new collection field has to be cleared here too, or it
        /// keeps its old wrapper.
        /// </summary>
        protected override void DestroySubElements()
        {
            _jewelryDataItems = null;
            _jewelryDataMetalItems = null;
            _jewelryDataProngHeadMetalTypes = null;
            _jewelryDataMetalWeights = null;
            _jewelryDataWeightUnits = null;
            _jewelryDataShapes = null;
            _jewelryDataFittings = null;
            _jewelryDataGenders = null;
            _jewelryDataMetalStyles = null;
            _jewelryDataStoneSettings = null;
            _jewelryDataStoneTypes = null;
            _jewelryDataStoneCuts = null;
            _jewelryDataStoneColors = null;
            _jewelryDataStoneClarities = null;
            _jewelryDataStoneQualities = null;
        }
    }
}
