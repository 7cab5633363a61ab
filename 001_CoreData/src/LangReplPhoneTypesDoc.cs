/*
 * Container for PHONE_TYPE entries under the PHONE_TYPES tag. The inherited BuildHashTables maps
 * each entry's origDesc to its desc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplPhoneTypesDoc : LangReplDescOnlyContainer<LangReplPhoneTypesDoc, LangReplPhoneTypeDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PHONE_TYPES");

        public LangReplPhoneTypesDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) { }
    }
}
