/*
 * Keeps a sum item collection in SumItemDocExtensions.Compare order and hands out IDs. Add inserts
 * by that order, GetFromID looks an item up by ID, and GetNextAvailableId returns one past the
 * highest ID in use.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {

    public static class SumItemsDocExtensions {

        #region Extensions
        /// <summary>
        /// Returns the first item with that ID, or null when none has it.
        /// </summary>
        public static ISumItemDoc GetFromID(this ISumItemsDoc self, int id) {
            return self.Items.FirstOrDefault(sumItemDoc => sumItemDoc.ID == id);
        }

        /// <summary>
        /// Inserts before the first existing item that compares greater than or equal, so a new
        /// item equal to existing ones lands ahead of them; the order holds only if the list was
        /// already sorted. Returning right after Insert stops the foreach before it enumerates the
        /// changed list any further.
        /// </summary>
        public static void Add(this ISumItemsDoc self, ISumItemDoc sumItemDoc) {
            int index = 0;

            foreach (ISumItemDoc item in self.Items) {
                if (item.Compare(sumItemDoc) >= 0) {
                    self.Items.Insert(index, sumItemDoc);
                    return;
                }

                ++index;
            }

            self.Items.Add(sumItemDoc);
        }

        /// <summary>
        /// Returns the highest ID plus one, or 1 for an empty list. IDs 3 and 7 yield 8, and gaps
        /// in the IDs are not reused.
        /// </summary>
        public static int GetNextAvailableId(this ISumItemsDoc self) {
            var found = self.Items.OrderByDescending(x => x.ID).FirstOrDefault();

            return found != null ? found.ID + 1 : 1;
        }
        #endregion
    }
}
