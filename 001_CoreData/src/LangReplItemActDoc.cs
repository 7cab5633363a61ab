/*
 * Reads one ITEM_ACT element, keyed by its act attribute. Only Act is exposed as a property. The
 * element tag is fixed, so EleTag and the constructor both use ITEM_ACT.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplItemActDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME         = XMLTagStrings.GetTag("ITEM_ACT");

        private static readonly XMLTag ATTR_ACT         = XMLTagStrings.GetTag("act");

        private static readonly XMLTag ATTR_ORIG_DEFN_INC   = XMLTagStrings.GetTag("origDefnInc");
        private static readonly XMLTag ATTR_DEFN_INCL   = XMLTagStrings.GetTag("defnIncl");

        private static readonly XMLTag ATTR_ORIG_DEFN_EXCL  = XMLTagStrings.GetTag("origDefnExcl");
        private static readonly XMLTag ATTR_DEFN_EXCL   = XMLTagStrings.GetTag("defnExcl");

        private static readonly XMLTag ATTR_ORIG_DEFN_QUAL  = XMLTagStrings.GetTag("origDefnQual");
        private static readonly XMLTag ATTR_DEFN_QUAL   = XMLTagStrings.GetTag("defnQual");

        private static readonly XMLTag ATTR_ORIG_DEFN_REF   = XMLTagStrings.GetTag("origDefnRef");
        private static readonly XMLTag ATTR_DEFN_REF    = XMLTagStrings.GetTag("defnRef");

        private static readonly XMLTag ATTR_ORIG_DEFN_NOTES = XMLTagStrings.GetTag("origDefnNotes");
        private static readonly XMLTag ATTR_DEFN_NOTES  = XMLTagStrings.GetTag("defnNotes");


        /// <summary>
        /// Parameterless so that a container with a new() constraint can create it.
        /// </summary>
        public LangReplItemActDoc()
        : base (TAG_NAME)
        { }

        protected override XMLTag EleTag {get {return TAG_NAME;}}
        /// <summary>
        /// GetKey and Act read the same attribute, so two entries with the same act value share a
        /// key.
        /// </summary>
        public override string GetKey() {return Act;}
        public string Act {get {return ReadString (ATTR_ACT);}}
    }
}
