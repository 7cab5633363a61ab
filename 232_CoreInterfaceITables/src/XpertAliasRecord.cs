/*
 * Holds an Xpert alias name and description; the record type adds nothing to the selection item.
 */
namespace Core.Interface.ITables
{
    public class XpertAliasSelectionItem
    {
        #region Properties

        /// <summary>
        /// Xpert alias UniqueID
        /// </summary>
        public string Name { get; set; }

        public string Desc { get; set; }

        #endregion
    }

    public class XpertAliasRecord : XpertAliasSelectionItem
    {
    }
}
