/*
 * Routes supplement events into one of four typed sub-collections: contractor labor, homeowner
 * labor, material and equipment. Get picks the sub-collection by a one-letter division code ("L",
 * "H", "M", "E"), the same letters GetDiv produces, while Find and Add pick it by the supplement's
 * interface type. IDs are handled across all four lists together. GetNextAvailId returns one past
 * the highest ID in any list, and Remove searches the lists one after another for an ID.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent
{
    /// <summary>
    /// Extension methods for SuppEventsDoc objects
    /// </summary>
    public static class SuppEventsDocExtensions
    {
        /// <summary>
        /// Copy all the supplement events to a supp events doc.
        /// </summary>
        public static void CopyTo(this ISuppEventsDoc source, ISuppEventsDoc dest)
        {
            // Each sub-collection is copied by its own extension class, so both docs must expose
            // all four collections.
            MatSuppEventsDocExtensions.CopyTo(source.MatSuppEvents, dest.MatSuppEvents);
            EquSuppEventsDocExtensions.CopyTo(source.EquSuppEvents, dest.EquSuppEvents);
            ContractorLabSuppEventsDocExtensions.CopyTo(source.ContractorLabSuppEvents, dest.ContractorLabSuppEvents);
            HomeownerLabSuppEventsDocExtensions.CopyTo(source.HomeownerLabSuppEvents, dest.HomeownerLabSuppEvents);
        }

        /// <summary>
        /// Gets a supplement from the doc with the provided code and div
        /// </summary>
        public static bool Get(this ISuppEventsDoc doc, string div, string code, out ISuppEventDoc suppEventDoc)
        {
            // The match is exact and case-sensitive. A null, lowercase or unknown div reaches the
            // default case and returns false with a null result.
            switch (div)
            {
                case "L":
                    suppEventDoc = GetByCode(doc.ContractorLabSuppEvents, code);
                    break;
                case "H":
                    suppEventDoc = GetByCode(doc.HomeownerLabSuppEvents, code);
                    break;
                case "M":
                    suppEventDoc = GetByCode(doc.MatSuppEvents, code);
                    break;
                case "E":
                    suppEventDoc = GetByCode(doc.EquSuppEvents, code);
                    break;
                default:
                    suppEventDoc = null;
                    break;
            }
            return suppEventDoc != null;
        }

        /// <summary>
        /// If several items share the code, the earliest in list order wins. The == comparison is
        /// ordinal, and a null code matches an item whose Code is null.
        /// </summary>
        private static ISuppEventDoc GetByCode<T>(ICollectionDoc<T> list, string code) where T : ISuppEventDoc
        {
            return list.Items.FirstOrDefault(x => x.Code == code);
        }

        /// <summary>
        /// Find an existing supplement in the doc
        /// </summary>
        public static bool Find(this ISuppEventsDoc doc, ISuppEventDoc suppEventDoc, out int id)
        {
            // The type checks run in a fixed order, so a supplement matching more than one
            // interface is looked up only in the first matching collection. One matching none gets
            // id 0 and false.
            if (suppEventDoc.IsContractorLabor())
            {
                return SuppEventCollectionDocExtensions.Find(doc.ContractorLabSuppEvents, suppEventDoc, out id);
            }
            if (suppEventDoc.IsHomeownerLabor())
            {
                return SuppEventCollectionDocExtensions.Find(doc.HomeownerLabSuppEvents, suppEventDoc, out id);
            }
            if (suppEventDoc.IsMaterial())
            {
                return SuppEventCollectionDocExtensions.Find(doc.MatSuppEvents, suppEventDoc, out id);
            }
            if (suppEventDoc.IsEquipment())
            {
                return SuppEventCollectionDocExtensions.Find(doc.EquSuppEvents, suppEventDoc, out id);
            }

            id = 0;
            return false;
        }

        /// <summary>
        /// Add a supplement's substance to the appropriate supp event doc in the supplement list
        /// </summary>
        public static void Add(this ISuppEventsDoc doc, ISuppEventDoc suppEventDoc)
        {
            // These are separate ifs, not else-ifs. A supplement matching several interfaces is
            // added to every matching collection, and one matching none is dropped without any
            // signal.
            if (suppEventDoc.IsContractorLabor())
            {
                SuppEventCollectionDocExtensions.AddSuppEvent(doc.ContractorLabSuppEvents, (IContractorLabSuppEventDoc)suppEventDoc);
            }
            if (suppEventDoc.IsHomeownerLabor())
            {
                SuppEventCollectionDocExtensions.AddSuppEvent(doc.HomeownerLabSuppEvents, (IHomeownerLabSuppEventDoc)suppEventDoc);
            }
            if (suppEventDoc.IsMaterial())
            {
                SuppEventCollectionDocExtensions.AddSuppEvent(doc.MatSuppEvents, (IMatSuppEventDoc)suppEventDoc);
            }
            if (suppEventDoc.IsEquipment())
            {
                SuppEventCollectionDocExtensions.AddSuppEvent(doc.EquSuppEvents, (IEquSuppEventDoc)suppEventDoc);
            }
        }

        /// <summary>
        /// Returns the next available ID for the (presumably) new supp event doc
        /// </summary>
        public static int GetNextAvailId(this ISuppEventsDoc doc)
        {
            // GetHighestIds always yields four values, so Max never sees an empty sequence. For
            // example, highest IDs 3, 7, 0 and 2 give 8, and a doc with all lists empty gives 1.
            return doc.GetHighestIds().Max(x => x) + 1;
        }

        /// <summary>
        /// Clears the sub-collections of supplement events
        /// </summary>
        public static void RemoveAll(this ISuppEventsDoc source)
        {
            source.ContractorLabSuppEvents.Items.Clear();
            source.MatSuppEvents.Items.Clear();
            source.EquSuppEvents.Items.Clear();
            source.HomeownerLabSuppEvents.Items.Clear();
        }

        /// <summary>
        /// Iterates the highest ids across the sub collections.
        /// </summary>
        private static IEnumerable<int> GetHighestIds(this ISuppEventsDoc doc)
        {
            yield return GetHighestId(doc.ContractorLabSuppEvents);
            yield return GetHighestId(doc.MatSuppEvents);
            yield return GetHighestId(doc.EquSuppEvents);
            yield return GetHighestId(doc.HomeownerLabSuppEvents);
        }

        private static int GetHighestId<T>(this ICollectionDoc<T> list) where T : ISuppEventDoc
        {
            // Enumerable.Max throws on an empty sequence, so an empty list counts as highest ID 0.
            if (list.Items.Count <= 0)
            {
                return 0;
            }
            return list.Items.Max(x => x.ID);
        }

        /// <summary>
        /// The lists are searched in the order contractor, material, equipment, homeowner, which
        /// differs from the order Find uses. Only the first item with the ID is removed, and the
        /// result is false when no list holds it.
        /// </summary>
        public static bool Remove(this ISuppEventsDoc source, int id)
        {
            var contLabSupp = source.ContractorLabSuppEvents.Items.FirstOrDefault(x => x.ID == id);
            if (contLabSupp != null)
            {
                source.ContractorLabSuppEvents.Items.Remove(contLabSupp);
                return true;
            }
            var matSupp = source.MatSuppEvents.Items.FirstOrDefault(x => x.ID == id);
            if (matSupp != null)
            {
                source.MatSuppEvents.Items.Remove(matSupp);
                return true;
            }
            var equSupp = source.EquSuppEvents.Items.FirstOrDefault(x => x.ID == id);
            if (equSupp != null)
            {
                source.EquSuppEvents.Items.Remove(equSupp);
                return true;
            }
            var homLabSupp = source.HomeownerLabSuppEvents.Items.FirstOrDefault(x => x.ID == id);
            if (homLabSupp != null)
            {
                source.HomeownerLabSuppEvents.Items.Remove(homLabSupp);
                return true;
            }
            return false;
        }
    }
}
