/*
 * Reads the pier material flags and a free-text description from a PIERS child element. Each
 * property reads its attribute on every call through ReadBool or ReadString.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class FoundationPiersDoc: XactDoc
    {
        static FoundationPiersDoc() {
            TAG_NAME = XMLTagStrings.GetTag("PIERS");

            ATTR_BLOCK      = XMLTagStrings.GetTag("block");
            ATTR_BRICK      = XMLTagStrings.GetTag("brick");
            ATTR_OTHER      = XMLTagStrings.GetTag("other");
            ATTR_RBLOCK     = XMLTagStrings.GetTag("reinfBlock");
            ATTR_RCONC      = XMLTagStrings.GetTag("reinfConc");
            ATTR_OTHER_DESC = XMLTagStrings.GetTag("otherDesc");
        }

        public FoundationPiersDoc(XactDoc parent): base(parent, TAG_NAME) { }

        public bool Brick { get { return ReadBool(ATTR_BRICK); } }
        public bool Other { get { return ReadBool(ATTR_OTHER); } }
        public bool ReinforcedBlock { get { return ReadBool(ATTR_RBLOCK); } }
        public bool ReinforcedConcrete { get { return ReadBool(ATTR_RCONC); } }
        /// <summary>
        /// The unreinforced case reads the plain block attribute, while ReinforcedBlock reads
        /// reinfBlock.
        /// </summary>
        public bool UnreinforcedBlock { get { return ReadBool(ATTR_BLOCK); } }
        /// <summary>
        /// Text that goes with the Other flag.
        /// </summary>
        public string OtherDesc { get { return ReadString(ATTR_OTHER_DESC); } }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
