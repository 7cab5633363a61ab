/*
 * Reads one entry holding an original string in orig and its display string in disp, keyed by the
 * original. The tag comes from the caller and there is no parameterless constructor. It can
 * therefore only be a container element through a subclass that supplies one.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplOrigDispDoc : XactDocContained
    {
        private XMLTag _tag;

        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("ORIG_DISP");
        private static readonly XMLTag ATTR_ORIGINAL    = XMLTagStrings.GetTag("orig");
        private static readonly XMLTag ATTR_DISPLAY = XMLTagStrings.GetTag("disp");

        public LangReplOrigDispDoc (XMLTag tag)
        : base (tag)
        {
            _tag      = tag;
        }

        protected override XMLTag EleTag {get {return _tag;}}

        [NotNull] public string Original {get {return ReadString (ATTR_ORIGINAL);}}
        [NotNull] public string Display {get {return ReadString (ATTR_DISPLAY);}}
        public override string GetKey() {return Original;}
    }
}
