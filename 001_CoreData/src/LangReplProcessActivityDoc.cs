/*
 * Reads one PROCESS_ACTIVITY element holding three original and replacement pairs: activity,
 * description and text. Entries are keyed by the original activity. Every property reads its
 * attribute through ReadString on each access rather than caching it.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist.Extensions;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplProcessActivityDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROCESS_ACTIVITY");

        private static readonly XMLTag ATTR_ORIG_ACTIVITY   = XMLTagStrings.GetTag("origActivity");
        private static readonly XMLTag ATTR_ACTIVITY    = XMLTagStrings.GetTag("activity");

        private static readonly XMLTag ATTR_ORIG_DESC   = XMLTagStrings.GetTag("origDesc");
        private static readonly XMLTag ATTR_DESC        = XMLTagStrings.GetTag("desc");

        private static readonly XMLTag ATTR_ORIG_TEXT   = XMLTagStrings.GetTag("origText");
        private static readonly XMLTag ATTR_TEXT        = XMLTagStrings.GetTag("text");

        /// <summary>
        /// Parameterless so that LangReplProcessActivitiesDoc can use this type as its element
        /// type.
        /// </summary>
        public LangReplProcessActivityDoc()
        : base (TAG_NAME)
        { }

        protected override XMLTag EleTag {get {return TAG_NAME;}}

        /// <summary>
        /// Keyed by the original activity, so changing the activity attribute does not change the
        /// key.
        /// </summary>
        [NotNull] public override string GetKey() {return OrigActivity;}

        [NotNull] public string OrigActivity {get {return ReadString (ATTR_ORIG_ACTIVITY);}}
        [NotNull] public string Activity {get {return ReadString (ATTR_ACTIVITY);}}

        [NotNull] public string OrigDesc {get {return ReadString (ATTR_ORIG_DESC);}}
        [NotNull] public string Desc {get {return ReadString (ATTR_DESC);}}

        [NotNull] public string OrigText {get {return ReadString (ATTR_ORIG_TEXT);}}
        [NotNull] public string Text {get {return ReadString (ATTR_TEXT);}}
    }
}
