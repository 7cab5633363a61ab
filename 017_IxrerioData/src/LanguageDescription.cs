/*
 * One culture-tagged piece of text, nested inside a code description entry, made of a culture
 * attribute and a desc attribute.
 */
using Core.Sys;

namespace Ixrerio.Data
{
    public partial class LanguageDescription : XactDocContained
    {
        public LanguageDescription() : base(TAG_NAME) { }
        public LanguageDescription (LanguageDescription peer) : base(peer) { }

        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            // Returns the literal element name instead of reading it from the node.
            get { return "LANGUAGE_DESCRIPTION"; }
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LANGUAGE_DESCRIPTION");
        private static readonly XMLTag ATTR_CULTURE = XMLTagStrings.GetTag("culture");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        #endregion

        #region Mutables
        /// <summary>
        /// Compared with == against the requested culture name, such as "en-US", so matching is
        /// exact and case-sensitive.
        /// </summary>
        public string Culture
        {
            get { return ReadString(ATTR_CULTURE); }
            set { Write(ATTR_CULTURE, value); }
        }
        public string Desc
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }
        #endregion
    }
}
