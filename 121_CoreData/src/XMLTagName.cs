/*
 * String constants for the element and attribute names of the smart list and dialog XML, grouped
 * in one static class so readers and writers share a single spelling. Each value equals its member
 * name, upper-case names first and the camel-case ones after. Because the members are const, code
 * in other assemblies compiles the literal into itself: changing a value changes the names written
 * and read only after those assemblies are rebuilt.
 */
namespace Core.Data
{
    /// <summary>
    /// Element and attribute names of the smart list and dialog documents, each written in the XML
    /// as it is named here.
    /// </summary>
    public static class XMLTagName
    {
        public const string COLUMN = "COLUMN";
        public const string COLUMNS = "COLUMNS";
        public const string DIALOGS = "DIALOGS";
        public const string DIALOG_DOC = "DIALOG_DOC";
        public const string IsContentsView = "IsContentsView";
        public const string SL2S = "SL2S";
        public const string SMARTLISTS = "SMARTLISTS";
        public const string SMARTLIST_DIALOG_DOC = "SMARTLIST_DIALOG_DOC";
        public const string SMARTLIST_DOC = "SMARTLIST_DOC";
        public const string SlId = "SlId";
        public const string SortAsc = "SortAsc";
        /// <summary>
        /// XML names are case-sensitive, so SortIndex here and sortIndex below are two different
        /// names and cannot be swapped.
        /// </summary>
        public const string SortIndex = "SortIndex";
        public const string VIEW = "VIEW";
        public const string XcoColumnInfo = "XcoColumnInfo";
        public const string XcoColumnInfos = "XcoColumnInfos";
        public const string XcoSmartListDoc = "XcoSmartListDoc";
        public const string XcoSmartLists = "XcoSmartLists";
        public const string colHeader = "colHeader";
        public const string colHidden = "colHidden";
        public const string colId = "colId";
        /// <summary>
        /// Holds the literal "colName" for an attribute name; it is unrelated to the column ordinal
        /// of the same name in CustomForm.
        /// </summary>
        public const string colName = "colName";
        public const string colNum = "colNum";
        public const string colWidth = "colWidth";
        public const string displayName = "displayName";
        public const string fieldName = "fieldName";
        public const string hidden = "hidden";
        public const string isAutoWidth = "isAutoWidth";
        public const string noneStandard = "noneStandard";
        public const string sortColumn = "sortColumn";
        public const string sortDirection = "sortDirection";
        /// <summary>
        /// Differs from SortIndex only in case; see that constant.
        /// </summary>
        public const string sortIndex = "sortIndex";
        public const string sortOrder = "sortOrder";
        public const string tags = "tags";
        public const string view_settings = "view_settings";
        public const string visibleIndex = "visibleIndex";
        public const string width = "width";
        public const string win_info = "win_info";
        public const string windowInfo = "windowInfo";
    }
}
