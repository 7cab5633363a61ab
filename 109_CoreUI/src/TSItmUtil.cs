using System.Windows.Forms;
using Core.Sys;

namespace Core.UI {
    /// <summary>
    /// Class that hold static methods to add items or collections of items to existing
    /// collections
    /// </summary>
    public class TSItmUtil {
        /// <summary>
        /// Given toolstrip collections, adds the second collection to the 
        /// end of the first.
        /// </summary>
        /// <param name="items">The ToolStripItemCollection to add itemsToAdd to.</param>
        /// <param name="itemsToAdd">The ToolStripItemCollection to add to items.</param>
        /// <returns>
        /// Nothing
        /// </returns>
        public static void AddRangeToToolStripItemCollection(
          [CanBeNull] ToolStripItemCollection items,
          [CanBeNull] ToolStripItemCollection itemsToAdd) {
            if ((items != null) && (itemsToAdd != null)) {
                // Adding an item to a collection removes it from the collection that owned it.
                // itemsToAdd therefore shrinks on each pass, the loop ends when it is empty, and
                // order is kept.
                while (itemsToAdd.Count > 0) {
                    ToolStripItem item = itemsToAdd[0];
                    items.Add(item);
                }
            }
        }

        /// <summary>
        /// Inserts a single toolstrip item into a ToolStripItemCollection before the first toolstrip
        /// item that has a name matching inFrontOfThis
        /// </summary>
        /// <param name="items">The ToolStripItemCollection to insert item to.</param>
        /// <param name="item">The ToolStripItem to add to items.</param>
        /// <param name="inFrontOfThis"> name of a toolstrip item to insert the item in front of</param>
        /// <returns>
        /// Nothing
        /// </returns>
        public static void InsertToolStripItem(
            [CanBeNull] ToolStripItemCollection items,
            [CanBeNull] ToolStripItem item,
            [NotNull] string inFrontOfThis) {
            if ((items != null) && (item != null)) {
                // An empty name appends the item at the end. inFrontOfThis must not be null.
                if (inFrontOfThis.Length == 0) {
                    items.Add(item);
                    return;
                }
                // Matches the item Name, ignoring case. When nothing matches, the item is not
                // added at all.
                int index = items.IndexOfKey(inFrontOfThis);
                if (index > -1) {
                    items.Insert(index, item);
                }
            }
        }
    }
}
