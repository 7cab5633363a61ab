/*
 * Container for DIM_SHAPE entries under the DIM_SHAPES tag. Its inherited BuildHashTables maps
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
    public class LangReplDimShapesDoc : LangReplDescOnlyContainer<LangReplDimShapesDoc, LangReplDimShapeDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DIM_SHAPES");

        public LangReplDimShapesDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}
    }
}
