/*
 * Declares a read-only key/value element under the INSPECTION_KEY_VALUE_PAIR tag, keyed by its key
 * attribute. InspectionRuleCache compares the key with a profile name and uses the value as that
 * profile's setting.
 */
namespace Core.Data
{
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;

    public class InspectionKeyValuePairDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSPECTION_KEY_VALUE_PAIR");
        internal static readonly XMLTag ATTR_KEY = XMLTagStrings.GetTag("key");
        internal static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

        public InspectionKeyValuePairDoc() : base(TAG_NAME) { }

        public string Key
        {
            get { return ReadString(ATTR_KEY); }
        }

        public string Value
        {
            get { return ReadString(ATTR_VALUE); }
        }

        public override string GetKey()
        {
            return Key;
        }
    }
}
