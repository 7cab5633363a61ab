/*
 * Reads the pile material flags (concrete, steel, wood, other) and a description of any other
 * material from a PILES child element. Every getter reads its attribute directly on each call.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class FoundationPilesDoc: XactDoc
    {
        static FoundationPilesDoc() {
            TAG_NAME = XMLTagStrings.GetTag("PILES");

            ATTR_CONC       = XMLTagStrings.GetTag("concrete");
            ATTR_STEEL      = XMLTagStrings.GetTag("steel");
            ATTR_WOOD       = XMLTagStrings.GetTag("wood");
            ATTR_OTHER      = XMLTagStrings.GetTag("other");
            ATTR_OTHER_DESC = XMLTagStrings.GetTag("otherDesc");
        }

        public FoundationPilesDoc(XactDoc parent): base(parent, TAG_NAME) { }

        public bool Concrete { get { return ReadBool(ATTR_CONC); } }
        public bool Steel { get { return ReadBool(ATTR_STEEL); } }
        public bool Wood { get { return ReadBool(ATTR_WOOD); } }
        public bool Other { get { return ReadBool(ATTR_OTHER); } }
        /// <summary>
        /// Free text that goes with the Other flag. It is read as a string through ReadString.
        /// </summary>
        public string OtherDesc { get { return ReadString(ATTR_OTHER_DESC); } }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
