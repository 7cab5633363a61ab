/*
 * Describes one factor type as an XML element: whether it is the default, the FactorTypeEnum value
 * it maps to, and its name, which can be read plainly or for a given culture.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project;

namespace Ixrerio.Data
{
    public class FactorTypeDoc : XactDocContained
    {
        /// <summary>
        /// This is the plain-string form of the name attribute, used by GetName because
        /// ReadCultureString takes a string key rather than an XMLTag.
        /// </summary>
        private const string NAME = "name";
        
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FACTOR_TYPE");
        private static readonly XMLTag ATTR_IS_DEFAULT = XMLTagStrings.GetTag("isDefault");
        private static readonly XMLTag ATTR_ENUM_TYPE = XMLTagStrings.GetTag("enumType");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        public FactorTypeDoc() : base(TAG_NAME) { }
        public FactorTypeDoc([NotNull] FactorTypeDoc peer) : base(peer) { }

        public bool IsDefault
        {
            get => ReadBool(ATTR_IS_DEFAULT);
            set => Write(ATTR_IS_DEFAULT, value);
        }

        public Jalterel.Core.Project.FactorTypeEnum EnumType
        {
            get => (Jalterel.Core.Project.FactorTypeEnum)ReadInt(ATTR_ENUM_TYPE);
            set => Write(ATTR_ENUM_TYPE, (int)value);
        }

        public string Name
        {
            get => ReadString(ATTR_NAME);
            set => Write(ATTR_NAME, value);
        }

        /// <summary>
        /// Culture-specific lookup is left to the base ReadCultureString, while Name reads the same
        /// attribute without a culture.
        /// </summary>
        public string GetName(string culture)
        {
            return ReadCultureString(NAME, culture);
        }
    }
}
