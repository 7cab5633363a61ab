/*
 * Flood coverage is a CoverageDoc with three extra boolean attributes marking the policy limit,
 * deductible and reserve as read-only. FloodCoveragesDoc is a container of these documents that
 * can find one by ID. Because FloodCoverageDoc neither overrides EleTag nor passes a tag of its
 * own, it is written under the same COVERAGE tag as CoverageDoc.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    public class FloodCoverageDoc : CoverageDoc
    {
        #region constants and statics
        private static readonly XMLTag ATTR_POLICY_LIMIT_READONLY = XMLTagStrings.GetTag("policyLimitReadOnly");
        private static readonly XMLTag ATTR_DEDUCTIBLE_READONLY = XMLTagStrings.GetTag("deductibleReadOnly");
        private static readonly XMLTag ATTR_RESERVE_READONLY = XMLTagStrings.GetTag("reserveReadOnly");

        #endregion

        /// <summary>
        /// Runs CoverageDoc's parameterless constructor; unlike CoverageDoc, this class has no
        /// constructor that takes a parent.
        /// </summary>
        public FloodCoverageDoc() { }
        public FloodCoverageDoc([NotNull] FloodCoverageDoc peer) : base(peer) { }

        public bool PolicyLimitReadOnly {
            get { return ReadBool(ATTR_POLICY_LIMIT_READONLY); }
            set { Write(ATTR_POLICY_LIMIT_READONLY, value); }
        }

        public bool DeductibleReadOnly {
            get { return ReadBool(ATTR_DEDUCTIBLE_READONLY); }
            set { Write(ATTR_DEDUCTIBLE_READONLY, value); }
        }

        public bool ReserveReadOnly {
            get { return ReadBool(ATTR_RESERVE_READONLY); }
            set { Write(ATTR_RESERVE_READONLY, value); }
        }
    }

    public class FloodCoveragesDoc : XactDocContainer<FloodCoverageDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FLOOD_COVERAGES");

        public FloodCoveragesDoc() : base(TAG_NAME) { }
        public FloodCoveragesDoc([NotNull] FloodCoveragesDoc peer) : base(peer) { }
        public FloodCoveragesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Linear scan from GetFirst through GetNext that returns the first element whose ID
        /// matches. On an empty container or when nothing matches, the out value is null and the
        /// result is false. Each element's ID is read with the COV prefix inherited from
        /// CoverageDoc.
        /// </summary>
        public bool GetByID(int id, out FloodCoverageDoc floodCoverageDoc)
        {
            FloodCoverageDoc flood;
            if (GetFirst(out flood)) {
                do {
                    if (flood.ID == id) {
                        floodCoverageDoc = flood;
                        return true;
                    }
                } while (GetNext(ref flood));
            }

            floodCoverageDoc = null;
            return false;
        }
    }
}
