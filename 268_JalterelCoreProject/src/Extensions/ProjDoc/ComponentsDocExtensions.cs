namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Collections;
    using global::Jalterel.Core.Collections;
    using global::Jalterel.Core.Project.ProjDoc;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Extensions for components doc</summary>
    public static class ComponentsDocExtensions
    {
        /// <summary>Gets the next available unique id '1 + the "highest ever" component id'.</summary>
        /// <param name="doc">The components doc.</param>
        /// <returns>The next unique id in the component docs.</returns>
        public static int GetNextAvailId(this IComponentsDoc doc)
        {
            // Ids are unique across all four lists, not per list, so the next id is one above the
            // highest in any of them; with every list empty this gives 1.
            return doc.GetHighestIds().Max(x => x) + 1;
        }

        private static IEnumerable<int> GetHighestIds(this IComponentsDoc doc)
        {
            // Each list reports 0 when empty, so Max always has four values and never throws on an
            // empty sequence.
            yield return doc.ContractorLabComponents.GetHighestId<IContractorLabComponentDoc>();
            yield return doc.MatComponents.GetHighestId<IMatComponentDoc>();
            yield return doc.EquComponents.GetHighestId<IEquComponentDoc>();
            yield return doc.HomeownerLabComponents.GetHighestId<IHomeownerLabComponentDoc>();
        }

        /// <summary>Finds the id of the specified <see cref="IComponentDoc"/>.</summary>
        /// <param name="doc">This <see cref="IComponentsDoc"/>.</param>
        /// <param name="component">The component <see cref="IComponentDoc"/>.</param>
        /// <param name="id">[OUT] if found, returns the id of the component doc if found</param>
        /// <param name="compareBsc">if set to <c>true</c> compare bsc.</param>
        /// <returns><c>true</c> if found; otherwise <c>false</c></returns>
        public static bool Find(this IComponentsDoc doc, IComponentDoc component, out int id, bool compareBsc)
        {
            // The component is routed to the list for its runtime type; a component of none of the
            // four types is not found and id is set to -1.
            if (component.IsContractorLabor())
            {
                return doc.ContractorLabComponents.Find((IContractorLabComponentDoc)component, out id, compareBsc);
            }

            if (component.IsHomeownerLabor())
            {
                return doc.HomeownerLabComponents.Find((IHomeownerLabComponentDoc)component, out id, compareBsc);
            }

            if (component.IsMaterial())
            {
                return doc.MatComponents.Find((IMatComponentDoc)component, out id, compareBsc);
            }

            if (component.IsEquipment())
            {
                return doc.EquComponents.Find((IEquComponentDoc)component, out id, compareBsc);
            }

            id = -1;
            return false;
        }

        /// <summary>Adds a component to the component doc.</summary>
        /// <param name="doc">This <see cref="IComponentsDoc"/>.</param>
        /// <param name="component">The component <see cref="IComponentDoc"/>.</param>
        public static void Add(this IComponentsDoc doc, IComponentDoc component)
        {
            // A component that matches none of the four types is silently ignored and nothing is
            // added.
            if (component.IsContractorLabor())
            {
                doc.ContractorLabComponents.AddComponent((IContractorLabComponentDoc)component);
                return;
            }

            if (component.IsHomeownerLabor())
            {
                doc.HomeownerLabComponents.AddComponent((IHomeownerLabComponentDoc)component);
                return;
            }

            if (component.IsMaterial())
            {
                doc.MatComponents.AddComponent((IMatComponentDoc)component);
                return;
            }

            if (component.IsEquipment())
            {
                doc.EquComponents.AddComponent((IEquComponentDoc)component);
            }
        }

        private static int GetHighestId<T>(this Pricelist.ICollectionDoc<T> list) where T : IComponentDoc
        {
            // An empty list yields 0 so that a document with no components starts ids at 1.
            return list.Items.Count > 0 ? list.Items.Max(x => x.ID) : 0;
        }

        /// <summary>Gets a component doc reference; use TryGet unless you are certain the component exist.</summary>
        /// <param name="source">The source <see cref="IComponentsDoc"/>.</param>
        /// <param name="componentId">The component identifier.</param>
        /// <param name="componentDoc">[OUT] The component doc.</param>
        /// <returns>
        ///   <c>true</c> if the component exists; otherwise, <c>false</c>.
        /// </returns>
        public static bool Get(this IComponentsDoc source, int componentId, out IComponentDoc componentDoc)
        {
            // All four lists are searched before any check, and the first non-null match in the
            // order contractor labour, equipment, homeowner labour, material is returned; ids are
            // expected to be unique across lists.
            IContractorLabComponentDoc conLab = source.ContractorLabComponents.Items.FirstOrDefault(x => x.ID == componentId);
            IEquComponentDoc equ = source.EquComponents.Items.FirstOrDefault(x => x.ID == componentId);
            IHomeownerLabComponentDoc homLab = source.HomeownerLabComponents.Items.FirstOrDefault(x => x.ID == componentId);
            IMatComponentDoc mat = source.MatComponents.Items.FirstOrDefault(x => x.ID == componentId);

            if (conLab != null)
            {
                componentDoc = conLab;
                return true;
            }

            if (equ != null)
            {
                componentDoc = equ;
                return true;
            }

            if (homLab != null)
            {
                componentDoc = homLab;
                return true;
            }

            if (mat != null)
            {
                componentDoc = mat;
                return true;
            }

            componentDoc = null;
            return false;
        }

        /// <summary>Removes the component with the specified identifier.</summary>
        /// <param name="source">The source <see cref="IComponentsDoc"/>.</param>
        /// <param name="componentId">The component identifier.</param>
        /// <returns><c>true</c> if the component was removed; otherwise, <c>false</c>.</returns>
        public static bool Remove(this IComponentsDoc source, int componentId)
        {
            // Only the first match is removed, checked in the same list order as Get, so a
            // duplicate id in another list stays in place.
            IContractorLabComponentDoc conLab = source.ContractorLabComponents.Items.FirstOrDefault(x => x.ID == componentId);
            IEquComponentDoc equ = source.EquComponents.Items.FirstOrDefault(x => x.ID == componentId);
            IHomeownerLabComponentDoc homLab = source.HomeownerLabComponents.Items.FirstOrDefault(x => x.ID == componentId);
            IMatComponentDoc mat = source.MatComponents.Items.FirstOrDefault(x => x.ID == componentId);

            if (conLab != null)
                return source.ContractorLabComponents.Items.Remove(conLab);
            if (equ != null)
                return source.EquComponents.Items.Remove(equ);
            if (homLab != null)
                return source.HomeownerLabComponents.Items.Remove(homLab);
            if (mat != null)
                return source.MatComponents.Items.Remove(mat);

            return false;
        }
    }
}
