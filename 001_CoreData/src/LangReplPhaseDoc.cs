/*
 * A description-only entry under the PHASE tag that also carries a numeric phase attribute, read
 * through ReadInt as ID. The key is still the original description.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplPhaseDoc : LangReplDescOnlyDoc
    {
        private static readonly XMLTag TAG_NAME     = XMLTagStrings.GetTag("PHASE");
        private static readonly XMLTag ATTR_PHASE_ID    = XMLTagStrings.GetTag("phase");

        public LangReplPhaseDoc()
        : base (TAG_NAME) { }
        
        public int ID {get {return ReadInt (ATTR_PHASE_ID);}}
    }
}
