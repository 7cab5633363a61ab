/*
 * Keeps a supplement event collection sorted by SuppEventDocExtensions.Compare, with no two
 * entries comparing equal. AddSuppEvent either replaces an equal entry or inserts the new one in
 * order. Find relies on that order to stop searching early.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent {

    public static class SuppEventCollectionDocExtensions {

        #region Extensions
        /// <summary>
        /// Scans the list in order and returns true, with the matching item's ID, on an equal
        /// Compare. It gives up at the first item that sorts after docToFind, which is valid only
        /// when the list is in ascending Compare order. id stays 0 when nothing matches.
        /// </summary>
        public static bool Find<T>(this ICollectionDoc<T> list, ISuppEventDoc docToFind, out int id) where T : ISuppEventDoc {
            id = 0;

            foreach (var doc in list.Items) {
                int compareResult = SuppEventDocExtensions.Compare(doc, docToFind);

                if (compareResult == 0) {
                    id = doc.ID;

                    return true;
                }
                else if (compareResult > 0) {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// An equal entry is overwritten in place, so the collection never holds two entries that
        /// compare equal. Otherwise the new event goes before the first greater entry, or at the
        /// end if there is none.
        /// </summary>
        public static void AddSuppEvent<T>(this ICollectionDoc<T> list, T suppEventDoc) where T : ISuppEventDoc {
            var items = list.Items;

            for (int ix = 0; ix < items.Count; ix++) {
                int compareResult = SuppEventDocExtensions.Compare(items[ix], suppEventDoc);

                if (compareResult == 0) {
                    items[ix] = suppEventDoc;
                    return;
                }
                else if (compareResult > 0) {
                    items.Insert(ix, suppEventDoc);
                    return;
                }
            }

            list.Items.Add(suppEventDoc);
        }
        #endregion
    }
}
