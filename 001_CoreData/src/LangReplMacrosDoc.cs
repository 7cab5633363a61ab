/*
 * Container for code-and-description entries under the MACROS tag. Its children use the default
 * CODE_DESC tag and the inherited BuildHashTables variants.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplMacrosDoc : LangReplCodeAndDescContainer<LangReplMacrosDoc, LangReplCodeAndDescDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MACROS");

        public LangReplMacrosDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}
    }
}
