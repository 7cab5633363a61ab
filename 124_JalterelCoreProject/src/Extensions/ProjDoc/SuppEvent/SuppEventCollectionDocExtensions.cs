/*
 * Keeps collections of ISuppEventDoc items in ascending order, as defined by each item's Compare.
 * Compare returns zero for a match and a positive value when the item sorts after the argument.
 * AddSuppEvent maintains this order, and Find depends on it to stop early.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjDoc.SuppEvent;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent
{
    public static class SuppEventCollectionDocExtensions
    {
        public static bool Find<T>(this ICollectionDoc<T> list, ISuppEventDoc docToFind, out int id) where T : ISuppEventDoc
        {
            id = 0;
            foreach (T doc in list.Items)
            {
                int compareValue = doc.Compare(docToFind);
                if (compareValue == 0)
                {
                    id = doc.ID;
                    return true;
                }
                else if (compareValue > 0)
                {
                    // Because the list is sorted, the first item that orders after the target
                    // means no later item can match, and id stays 0.
                    return false;
                }
            }
            return false;
        }

        public static void AddSuppEvent<T>(this ICollectionDoc<T> list, T suppEventDoc) where T : ISuppEventDoc
        {
            var docList = list.Items;
            for (int i = 0; i < docList.Count; ++i)
            {
                int compareValue = docList[i].Compare(suppEventDoc);
                if (compareValue == 0)
                {
                    // An equal item is replaced in place, so a key is never stored twice. For
                    // example, adding B to [A, B, C] still leaves three items.
                    docList[i] = suppEventDoc;
                    return;
                }
                else if (compareValue > 0)
                {
                    // This inserts before the first item that orders after the new one. For
                    // example, adding B to [A, C] gives [A, B, C]. If no such item exists, the new
                    // item goes on the end.
                    docList.Insert(i, suppEventDoc);
                    return;
                }
            }
            docList.Add(suppEventDoc);
        }
    }
}
