/*
 * Represents a single translation as an XML element carrying a language code attribute and a text
 * value attribute. Both properties read and write those attributes directly and have public
 * setters.
 */
using Jalterel.Core.Pricelist;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.PLDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class TranslationDoc : XactDocContained, ITranslationDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TRANSLATION");

        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("lang_code");
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

        public TranslationDoc() : base(TAG_NAME)
        {

        }
        /// <summary>
        /// Builds the element from an existing peer document through the base copy constructor.
        /// </summary>
        public TranslationDoc(BurdenTaxDoc peer) : base(peer)
        {

        }

        /// <summary>
        /// Reports the same tag that the default constructor passes to the base.
        /// </summary>
        protected override XMLTag EleTag => TAG_NAME;

        public string LangCode
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        public string Value
        {
            get { return ReadString(ATTR_VALUE); }
            set { Write(ATTR_VALUE, value); }
        }
    }
}
