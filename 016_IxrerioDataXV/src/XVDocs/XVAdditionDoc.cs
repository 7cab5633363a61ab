/*
 * Wraps one addition record as a node in the base document tree. The class holds no instance
 * fields: every property reads or writes a value keyed by one of the static tags below, so each
 * get reflects whatever the node holds at that moment.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAdditionDoc : XactDoc {
        /// <summary>
        /// Element tag passed to the base by the parameterless and parent constructors and returned
        /// from EleTag; the other tags key the individual property values.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ADDITION");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_SF = XMLTagStrings.GetTag("sf");
        private static readonly XMLTag ATTR_SFPERCENT = XMLTagStrings.GetTag("sfPercent");
        private static readonly XMLTag ATTR_YEAR = XMLTagStrings.GetTag("year");
        private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("profile");
        public XVAdditionDoc() : base(TAG_NAME) {
        }
        public XVAdditionDoc(XVAdditionDoc peer) : base(peer) {
        }
        /// <summary>
        /// Builds the node under the given parent with this class's element tag.
        /// </summary>
        public XVAdditionDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag => TAG_NAME;
        /// <summary>
        /// Copying is left entirely to the base, because every value of this class lives in the
        /// node rather than in fields.
        /// </summary>
        public void Assign(XVAdditionDoc peer) {
            base.Assign(peer);
        }
        public string Name {
            get => ReadString(ATTR_NAME);
            set => Write(ATTR_NAME, value);
        }
        /// <summary>
        /// SF is the value that XVAdditionsDoc.TotalSF adds up across all additions.
        /// </summary>
        public int SF {
            get => ReadInt(ATTR_SF);
            set => Write(ATTR_SF, value);
        }
        public int SFPercent {
            get => ReadInt(ATTR_SFPERCENT);
            set => Write(ATTR_SFPERCENT, value);
        }
        public int Year {
            get => ReadInt(ATTR_YEAR);
            set => Write(ATTR_YEAR, value);
        }

        public string Profile {
            get => ReadString(ATTR_PROFILE);
            set => Write(ATTR_PROFILE, value);
        }
    }
}
