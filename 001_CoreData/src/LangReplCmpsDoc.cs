/*
 * Wraps the COMPONENTS element of a language replacement document as a container of LangReplCmpDoc
 * children. It also exposes four extra string attributes on the container element itself: divMAT,
 * divRLB, divHLB and divEQU. Each one is read on demand through ReadString.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplCmpsDoc : LangReplContainer<LangReplCmpsDoc, LangReplCmpDoc>
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("COMPONENTS");
        private static readonly XMLTag ATTR_MAT    = XMLTagStrings.GetTag("divMAT");
        private static readonly XMLTag ATTR_RLB    = XMLTagStrings.GetTag("divRLB");
        private static readonly XMLTag ATTR_HLB    = XMLTagStrings.GetTag("divHLB");
        private static readonly XMLTag ATTR_EQU    = XMLTagStrings.GetTag("divEQU");

        /// <summary>
        /// The parent is the enclosing XactDoc. The fixed COMPONENTS tag goes to the base, which
        /// also stores it for EleTag.
        /// </summary>
        public LangReplCmpsDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}

        public string DivTypeMat {get {return ReadString (ATTR_MAT);}}
        public string DivTypeRetLab {get {return ReadString (ATTR_RLB);}}
        public string DivTypeHOLab {get {return ReadString (ATTR_HLB);}}
        public string DivTypeEqu {get {return ReadString (ATTR_EQU);}}
    }
}
