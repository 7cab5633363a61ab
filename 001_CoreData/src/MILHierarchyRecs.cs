/*
 * Container of MILHierarchyRec children under a MIL_HIERARCHY_RECS element, with all behavior
 * inherited from XactDocContainer.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class MILHierarchyRecs : XactDocContainer<MILHierarchyRec>
    {
        #region Private Static Fields

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_HIERARCHY_RECS");

        #endregion


        #region Constructors

        public MILHierarchyRecs() : base(TAG_ID) {}

        #endregion
    }
}
