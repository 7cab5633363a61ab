/*
 * A description-only entry stored under the PHONE_TYPE tag, serving as the element type of
 * LangReplPhoneTypesDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplPhoneTypeDoc : LangReplDescOnlyDoc
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("PHONE_TYPE");

        public LangReplPhoneTypeDoc()
        : base (TAG_NAME) { }
    }
}
