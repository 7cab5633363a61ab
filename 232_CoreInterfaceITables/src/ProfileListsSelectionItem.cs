using Core.Sys;

namespace Core.Interface.ITables
{
    /// <summary>
    /// A selection item for the Profile Lists grid. Basically a key-value pair.
    /// </summary>
    public class ProfileListsSelectionItem
    {
        /// <summary>
        /// Gets or sets the selected list item's code.
        /// </summary>
       [CanBeNull]
       public string Code { get; set; }
        /// <summary>
       /// Gets or sets the selected list item's description.
        /// </summary>
       [CanBeNull]
       public string Desc { get; set; }
    }
}
