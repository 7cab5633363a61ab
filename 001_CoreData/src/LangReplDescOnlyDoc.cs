/*
 * Base element holding an original description and its replacement in origDesc and desc, keyed by
 * the original description. It takes its tag from the caller and has no parameterless constructor.
 * Containers therefore use subclasses such as LangReplDescDoc, which pass their own tag.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplDescOnlyDoc : XactDocContained
    {
        private XMLTag _tag;

        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("DESC_ONLY");
        private static readonly XMLTag ATTR_ORIG_DESC    = XMLTagStrings.GetTag("origDesc");
        private static readonly XMLTag ATTR_DESC   = XMLTagStrings.GetTag("desc");

        public LangReplDescOnlyDoc (XMLTag tag)
        : base (tag)
        {
            _tag      = tag;
        }

        protected override XMLTag EleTag {get {return _tag;}}
        [NotNull] public override string GetKey() {return OrigDesc;}

        [NotNull] public string OrigDesc {get {return ReadString (ATTR_ORIG_DESC);}}
        [NotNull] public string Desc {get {return ReadString (ATTR_DESC);}}
    }
}
