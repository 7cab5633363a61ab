/*
 * Looks up, steps through and inserts components in a component collection. Find and AddComponent
 * treat the items as ordered by ComponentDocExtensions.Compare. Find also relies on codes rising
 * in ordinal order so it can stop early. AddComponent keeps that order by replacing an equal item
 * or inserting before the first greater one.
 */
using System;
using System.Linq;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// IComponentDoc ICollectionDoc{IComponentDoc} Extensions.
    /// </summary>
    public static class ComponentDocCollectionExtensions
    {
        public static bool Get<T>(this ICollectionDoc<T> list, int id, out T doc) where T : IComponentDoc
        {
            doc = list.Items.FirstOrDefault(x => x.ID == id);
            return doc != null;
        }

        /// <summary>
        /// If doc is not in the list, IndexOf gives -1, so the first item is returned. At the last
        /// item the result is default and the method returns false.
        /// </summary>
        public static bool GetNext<T>(this ICollectionDoc<T> list, T doc, out T nextDoc) where T : IComponentDoc
        {
            var index = list.Items.IndexOf(doc);
            nextDoc = list.Items.ElementAtOrDefault(index + 1);

            return nextDoc != null;
        }

        /// <summary>
        /// Overwrites doc with its successor, or with default at the end, so a caller can advance
        /// through the list in a loop.
        /// </summary>
        public static bool GetNext<T>(this ICollectionDoc<T> list, ref T doc) where T : IComponentDoc
        {
            return GetNext(list, doc, out doc);
        }

        public static bool Find<T>(this ICollectionDoc<T> list, IComponentDoc component, out int id, bool compareBsc) where T : IComponentDoc
        {
            id = 0;
            foreach (var docComponent in list.Items)
            {
                var diff = ComponentDocExtensions.Compare(docComponent, component, compareBsc);
                if (diff == 0)
                {
                    id = docComponent.ID;
                    return true;
                }
                // Stops once a code sorts after the searched code, since no later item can match;
                // id stays 0 on failure.
                if (string.CompareOrdinal(docComponent.Code, component.Code) > 0)
                {
                    return false;
                }
            }
            return false;
        }

        public static bool GetFirstFromCode<T>(this ICollectionDoc<T> list, string code, out IComponentDoc doc) where T : IComponentDoc
        {
            doc = list.Items.FirstOrDefault(x => x.Code == code);
            return doc != null;
        }

        /// <summary>
        /// Returns the index of the first exact, case-sensitive code match, or -1.
        /// </summary>
        public static int GetFirstIndexFromCode<T>(this ICollectionDoc<T> list, string code) where T : IComponentDoc
        {
            var items = list.Items;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Code == code)
                {
                    return i;
                }
            }
            return -1;
        }

        public static void AddComponent<T>(this ICollectionDoc<T> list, T componentDoc) where T : IComponentDoc
        {
            var items = list.Items;
            for (var i = 0; i < items.Count; i++)
            {
                var com = items[i];
                var dif = ComponentDocExtensions.Compare(com, componentDoc, false);
                if (dif == 0)
                {
                    // An equal component is replaced in place, so duplicates never accumulate.
                    items[i] = componentDoc;
                    return;
                }
                if (dif > 0)
                {
                    items.Insert(i, componentDoc);
                    return;
                }
            }
            items.Add(componentDoc);
        }
    }
}
