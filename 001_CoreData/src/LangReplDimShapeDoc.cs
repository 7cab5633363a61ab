/*
 * A description-only entry stored under the DIM_SHAPE tag, serving as the element type of
 * LangReplDimShapesDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplDimShapeDoc : LangReplDescOnlyDoc
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("DIM_SHAPE");

        public LangReplDimShapeDoc()
        : base (TAG_NAME) { }
    }
}
