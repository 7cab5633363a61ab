/*
 * Read-only view of one MIL_HIERARCHY_REC element held in an XactDoc container. Each property
 * reads one attribute on demand: the two IDs as decimals and the rest as strings.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class MILHierarchyRec : XactDocContained
    {
        #region Private Static Fields

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_HIERARCHY_REC");

        /// <summary>
        /// The string is the attribute name matched in the XML, so changing its spelling changes
        /// which attribute HierarchyID reads.
        /// </summary>
        private static readonly XMLTag ATTR_HIERARCHY_ID = XMLTagStrings.GetTag("hiearchyID");
        private static readonly XMLTag ATTR_PARENT_ID = XMLTagStrings.GetTag("parentID");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");

        #endregion


        #region Constructors

        public MILHierarchyRec() : base(TAG_ID) {}

        #endregion


        #region Public Instance Properties

        /// <summary>
        /// No setters exist, so these values come only from the loaded XML.
        /// </summary>
        public decimal HierarchyID => ReadDecimal(ATTR_HIERARCHY_ID);

        public decimal ParentID => ReadDecimal(ATTR_PARENT_ID);

        public string Name => ReadString(ATTR_NAME);

        public string Type => ReadString(ATTR_TYPE);

        public string Cat => ReadString(ATTR_CAT);

        #endregion

    }
}
