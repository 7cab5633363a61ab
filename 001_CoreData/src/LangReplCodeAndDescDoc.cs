/*
 * Reads one translation entry with orig, code, origDesc and desc attributes, keyed by the original
 * code. The element tag is CODE_DESC unless a subclass supplies its own, and EleTag reports
 * whichever tag was given to the constructor.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplCodeAndDescDoc : XactDocContained
    {
        private readonly XMLTag _tag;

        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("CODE_DESC");
        private static readonly XMLTag ATTR_ORIG   = XMLTagStrings.GetTag("orig");
        private static readonly XMLTag ATTR_CODE   = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_ORIG_DESC    = XMLTagStrings.GetTag("origDesc");
        private static readonly XMLTag ATTR_DESC   = XMLTagStrings.GetTag("desc");


        /// <summary>
        /// The parameterless constructor lets this class serve directly as a container element type
        /// that needs new(), as the expense and macro containers use it.
        /// </summary>
        public LangReplCodeAndDescDoc ()
        : base (TAG_NAME)
        {
            _tag = TAG_NAME;
        }

        public LangReplCodeAndDescDoc (XMLTag tag)
        : base (tag)
        {
            _tag = tag;
        }

        protected override XMLTag EleTag {get {return _tag;}}
        public override string GetKey () {return OrigCode;}

        [NotNull] public string OrigCode {get {return ReadString (ATTR_ORIG);}}
        [NotNull] public string Code {get {return ReadString (ATTR_CODE);}}

        [NotNull] public string OrigDesc {get {return ReadString (ATTR_ORIG_DESC);}}
        [NotNull] public string Desc {get {return ReadString (ATTR_DESC);}}
    }
}
