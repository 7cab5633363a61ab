/*
 * Reads the foundation wall material flags and a description of any other material from a WALLS
 * child element. Each boolean property reads one attribute on every call. Property names and
 * attribute names do not line up one to one, so check the mapping before renaming either.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class FoundationWallsDoc: XactDoc
    {
        static FoundationWallsDoc() {
            TAG_NAME = XMLTagStrings.GetTag("WALLS");

            ATTR_BLOCK      = XMLTagStrings.GetTag("block");
            ATTR_URBLOCK    = XMLTagStrings.GetTag("unreinfBlock");
            ATTR_BRICK      = XMLTagStrings.GetTag("brick");
            ATTR_SHEAR      = XMLTagStrings.GetTag("concShear");
            ATTR_OTHER      = XMLTagStrings.GetTag("other");
            ATTR_PLYWOOD    = XMLTagStrings.GetTag("plywood");
            ATTR_RCONC      = XMLTagStrings.GetTag("reinfConc");
            ATTR_OTHER_DESC = XMLTagStrings.GetTag("otherDesc");
        }

        public FoundationWallsDoc(XactDoc parent): base(parent, TAG_NAME) { }

        /// <summary>
        /// Reads the block attribute.
        /// </summary>
        public bool Block { get { return ReadBool(ATTR_BLOCK); } }
        public bool Brick { get { return ReadBool(ATTR_BRICK); } }
        public bool Other { get { return ReadBool(ATTR_OTHER); } }
        public bool ReinforcedConcrete { get { return ReadBool(ATTR_RCONC); } }
        /// <summary>
        /// Reads the concShear attribute, while ReinforcedConcrete reads reinfConc.
        /// </summary>
        public bool ReinforcedConcreteShear { get { return ReadBool(ATTR_SHEAR); } }
        public bool TreatedPlywood { get { return ReadBool(ATTR_PLYWOOD); } }
        /// <summary>
        /// Free-text description that goes with the Other flag.
        /// </summary>
        public string OtherDesc { get { return ReadString(ATTR_OTHER_DESC); } }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
