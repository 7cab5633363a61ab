/*
 * Represents one FEMA_FLOOD_CAT_DEFAULT element whose attributes pair a category and an optional
 * selector pattern with two flags that say which kinds of default it supplies. Each property reads
 * or writes its attribute through the tag fields below, and the class keeps no other state.
 * FemaFloodCatDefaultsDoc walks these entries when it decides whether a category has its own
 * defaults.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class FemaFloodCatDefaultDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FEMA_FLOOD_CAT_DEFAULT");
        private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
        private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
        /// <summary>
        /// When set, Sel is matched as a prefix of the caller's selector instead of by equality.
        /// </summary>
        private static readonly XMLTag ATTR_SEL_STARTS_WITH = XMLTagStrings.GetTag("selStartsWith");
        private static readonly XMLTag ATTR_NON_REC_DEP_DEFAULT = XMLTagStrings.GetTag("nonRecDepDefault");
        private static readonly XMLTag ATTR_NON_OP_DEFAULT = XMLTagStrings.GetTag("nonOPDefault");

        public FemaFloodCatDefaultDoc()
            : base(TAG_NAME)
        {
        }

        public FemaFloodCatDefaultDoc([Core.Sys.NoRes.NotNull] FemaFloodCatDefaultDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Chooses which of the two flags a lookup in FemaFloodCatDefaultsDoc tests.
        /// </summary>
        public enum DefaultType
        {
            NonOP,
            NonRecoverableDepreciation
        }

        public string Cat
        {
            get { return ReadString(ATTR_CAT); }
            set { Write(ATTR_CAT, value); }
        }

        public string Sel
        {
            get { return ReadString(ATTR_SEL); }
            set { Write(ATTR_SEL, value); }
        }

        /// <summary>
        /// Only consulted when Sel is non-empty, because an empty Sel already matches every
        /// selector.
        /// </summary>
        public bool SelStartsWith
        {
            get { return ReadBool(ATTR_SEL_STARTS_WITH); }
            set { Write(ATTR_SEL_STARTS_WITH, value); }
        }

        public bool NonRecoverableDepreciationDefault
        {
            get { return ReadBool(ATTR_NON_REC_DEP_DEFAULT); }
            set { Write(ATTR_NON_REC_DEP_DEFAULT, value); }
        }

        public bool NonOPDefault
        {
            get { return ReadBool(ATTR_NON_OP_DEFAULT); }
            set { Write(ATTR_NON_OP_DEFAULT, value); }
        }
    }
}
