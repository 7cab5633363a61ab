/*
 * Wraps one ITEM_TYPE element that describes a jewelry item type. It holds an enum value and
 * display text, plus comma-separated lists of metal types, required questions and metal styles. It
 * also holds question and weight field text, the cat, sel and plDesc values, and a custom-setting
 * flag. List attributes are stored as one comma-joined string and split back into arrays when
 * read. JewelryDataItemsDoc finds these items by EnumValue, and JewelryDataCompanyDoc reads Cat,
 * Sel and PLDesc from the match.
 */
using System;
using Core.Sys;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class JewelryDataItemDoc : XactDoc
    {
        /// <summary>
        /// Element tag for one item type; the ATTR_ tags are attributes on it.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag(@"ITEM_TYPE");
        private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag(@"enumValue");
        private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag(@"displayValue");
        private static readonly XMLTag ATTR_METAL_TYPES = XMLTagStrings.GetTag(@"metalTypes");
        private static readonly XMLTag ATTR_ADDITIONAL_QUESTIONS = XMLTagStrings.GetTag(@"additionalQuestions");
        private static readonly XMLTag ATTR_WEIGHT_FIELDS = XMLTagStrings.GetTag(@"weightFields");
        private static readonly XMLTag ATTR_REQUIRED_QUESTIONS = XMLTagStrings.GetTag(@"requiredQuestions");
        private static readonly XMLTag ATTR_METAL_STYLES = XMLTagStrings.GetTag(@"metalStyles");
        private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag(@"cat");
        private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag(@"sel");
        private static readonly XMLTag ATTR_PL_DESC = XMLTagStrings.GetTag(@"plDesc");
        private static readonly XMLTag ATTR_SHOW_CUSTOM_SETTING = XMLTagStrings.GetTag(@"showCustomSetting");
        

        public JewelryDataItemDoc() : base(TAG_NAME) {}

        public JewelryDataItemDoc(JewelryDataItemDoc peer) : base(peer) {}

        public JewelryDataItemDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign(JewelryDataItemDoc peer)
        {
            base.Assign(peer);
        }

        public String EnumValue
        {
            get { return ReadString(ATTR_ENUM_VALUE); }
            set {Write(ATTR_ENUM_VALUE, value);}
        }

        public String DisplayValue
        {
            get { return ReadString(ATTR_DISPLAY_VALUE); }
            set {Write(ATTR_DISPLAY_VALUE, value);}
        }

        /// <summary>
        /// Lets callers check for the attribute before reading MetalTypes, whose getter splits the
        /// text without any existence test.
        /// </summary>
        public bool MetalTypesExist()
        {
            return AttributeExists(ATTR_METAL_TYPES);
        }

        public string[] MetalTypes
        {
            // Setting {"gold","silver"} stores "gold,silver", and reading splits that back into
            // two entries. An entry that itself contains a comma comes back as two entries. An
            // empty stored string splits into a one-element array holding an empty string.
            get { return ReadString(ATTR_METAL_TYPES).Split(new[]{','}); }
            set { Write(ATTR_METAL_TYPES, string.Join(",", value)); }
        }

        public String AdditionalQuestions
        {
            get { return ReadString(ATTR_ADDITIONAL_QUESTIONS); }
            set { Write(ATTR_ADDITIONAL_QUESTIONS, value); }
        }

        public String WeightFields
        {
            get { return ReadString(ATTR_WEIGHT_FIELDS); }
            set { Write(ATTR_WEIGHT_FIELDS, value); }
        }

        public string[] RequiredQuestions
        {
            // Uses the same comma join and split as MetalTypes;
            // JewelryDataItemsDoc.GetRequiredQuestionsForType returns this array for the matched
            // type.
            get { return ReadString(ATTR_REQUIRED_QUESTIONS).Split(new[] { ',' }); }
            set { Write(ATTR_REQUIRED_QUESTIONS, String.Join(",", value)); }
        }

        public string[] MetalStyles
        {
            // Uses the same comma join and split; JewelryDataItemsDoc.GetMetalStylesForType
            // returns this array for the matched type.
            get { return ReadString(ATTR_METAL_STYLES).Split(new[] { ',' }); }
            set { Write(ATTR_METAL_STYLES, String.Join(",", value)); }
        }

        public String Cat
        {
            get { return ReadString(ATTR_CAT); }
            set { Write(ATTR_CAT, value); }
        }

        public String Sel
        {
            get { return ReadString(ATTR_SEL); }
            set { Write(ATTR_SEL, value); }
        }

        public String PLDesc
        {
            get { return ReadString(ATTR_PL_DESC); }
            set { Write(ATTR_PL_DESC, value); }
        }

        /// <summary>
        /// Allows the item type to show the "Custom Setting" question. Defaults to true.
        /// </summary>
        public bool ShowCustomSetting
        {
            // ReadBool runs only when the attribute exists, so the getter is false only when the
            // attribute is present and reads as false.
            get { return AttributeExists(ATTR_SHOW_CUSTOM_SETTING) == false || ReadBool(ATTR_SHOW_CUSTOM_SETTING); }
            set { Write(ATTR_SHOW_CUSTOM_SETTING, value); }
        }
    }
}
