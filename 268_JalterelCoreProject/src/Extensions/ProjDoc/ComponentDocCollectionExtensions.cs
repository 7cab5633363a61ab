using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Pricelist;

    using Project.ProjDoc;

    public static class ComponentDocCollectionExtensions
    {
        /// <summary>
        /// Compares the components of the given ComponentDocCollection to the given component
        /// </summary>
        /// <typeparam name="T">Type that inherits from ComponentBaseDoc</typeparam>
        /// <param name="list"></param>
        /// <param name="component">Component to compare against the list</param>
        /// <param name="id">If found, the ID of the component</param>
        /// <param name="compareBsc">If true, compare the CodeBase to the given BSC, if false skip it</param>
        public static bool Find<T>(
            this ICollectionDoc<T> list,
            IComponentDoc component,
            out int id,
            bool compareBsc)
            where T : IComponentDoc
        {
            // id stays 0 when no match is found.
            id = 0;
            foreach (var foundComponent in list.Items)
            {
                if (foundComponent.Compare(component, compareBsc) == 0)
                {
                    id = foundComponent.ID;
                    return true;
                }
                // This relies on the items being sorted by Code in ordinal order. Once an item's
                // code sorts after the target, the search stops early. An unsorted list can give
                // false negatives.
                if (string.CompareOrdinal(foundComponent.Code, component.Code) > 0)
                {
                    //Assuming component docs are sorted by code, 
                    //no other occurrences of "component" will be found
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the first component from the given ComponentDocCollection that matches the given code
        /// </summary>
        /// <typeparam name="T">Type that inherits from ComponentBaseDoc</typeparam>
        /// <param name="list"></param>
        /// <param name="code">Component code</param>
        /// <param name="doc">Instance of component base doc (null if not found)</param>
        public static bool GetFirstFromCode<T>(
            this ICollectionDoc<T> list,
            string code, out IComponentDoc doc)
            where T : IComponentDoc
        {
            // Code matching is ordinal and case-sensitive, and the first match wins.
            doc = list.Items.FirstOrDefault(x => x.Code == code);
            return doc != null;
        }

        /// <summary>
        /// Gets the first index of a component from the given ComponentDocCollection that matches the given code
        /// </summary>
        /// <typeparam name="T">Type that inherits from ComponentBaseDoc</typeparam>
        /// <param name="list"></param>
        /// <param name="code">Component code</param>
        /// <returns>Returns the first index of the component that matches the given code. If no match found, -1 is returned.</returns>
        public static int GetFirstIndexFromCode<T>(
            this ICollectionDoc<T> list,
            string code)
            where T : IComponentDoc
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

        /// <summary>
        /// Add the specifed component document to the collection
        /// <para>If found in the list, the existing entry is replaced</para>
        /// <para>Otherwise the component is added at the correct sorted position to
        /// the list</para>
        /// </summary>
        /// <typeparam name="T">Type that inherits from ComponentBaseDoc</typeparam>
        /// <param name="list">The collection to add to</param>
        /// <param name="componentDoc">The component to add</param>
        public static void AddComponent<T>(
            this ICollectionDoc<T> list,
            T componentDoc)
            where T : IComponentDoc
        {
            // Keeps the list ordered by Compare without the BSC check. An equal item is replaced
            // in place. Otherwise the component is inserted before the first larger item, or
            // appended at the end.
            var items = list.Items;

            // Find the correct position to update or add the component
            for (int i = 0; i < items.Count; i++)
            {
                // Compare component
                int cmp = items[i].Compare(componentDoc, false);

                // Component found: Replace it
                if (cmp == 0)
                {
                    items[i] = componentDoc;
                    return;
                }

                // Insert component on correct position
                if (cmp > 0)
                {
                    // Insertion before the first larger item keeps the sort order that Find's
                    // early exit depends on.
                    items.Insert(i, componentDoc);
                    return;
                }
            }

            // Component not found: Add component
            items.Add(componentDoc);
        }
    }
}
