/*
 * Container for code-and-description entries under the EXPENSES tag. Its children use the default
 * CODE_DESC element tag because LangReplCodeAndDescDoc is the element type directly.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplExpensesDoc : LangReplCodeAndDescContainer<LangReplExpensesDoc, LangReplCodeAndDescDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EXPENSES");

        public LangReplExpensesDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}
    }
}
