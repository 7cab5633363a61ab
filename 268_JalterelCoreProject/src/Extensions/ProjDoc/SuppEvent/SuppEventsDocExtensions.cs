/*
 * Looks up, locates, adds, removes and numbers supplementary events held in four typed collections
 * of one events document: contractor labor, homeowner labor, material and equipment. Lookup by
 * code picks a collection from a one-letter division key, while Find and Add pick it from the
 * event's own kind checks. IDs are shared across all four collections, so new IDs come from the
 * highest ID in any of them, and removal by ID searches the collections in turn.
 */
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent
{
    public static class SuppEventsDocExtensions
    {
        /// <summary>
        /// Division letters L, H, M and E map to contractor labor, homeowner labor, material and
        /// equipment. Any other letter, including null, leaves the out value null and returns
        /// false, as does a code with no match.
        /// </summary>
        public static bool Get(this ISuppEventsDoc doc, string div, string code, out ISuppEventDoc suppEventDoc)
        {
            switch (div)
            {
                case "L":
                    suppEventDoc = GetByCode<IContractorLabSuppEventDoc>(doc.ContractorLabSuppEvents, code);
                    break;
                case "H":
                    suppEventDoc = GetByCode<IHomeownerLabSuppEventDoc>(doc.HomeownerLabSuppEvents, code);
                    break;
                case "M":
                    suppEventDoc = GetByCode<IMatSuppEventDoc>(doc.MatSuppEvents, code);
                    break;
                case "E":
                    suppEventDoc = GetByCode<IEquSuppEventDoc>(doc.EquSuppEvents, code);
                    break;
                default:
                    suppEventDoc = null;
                    break;
            }

            return suppEventDoc != null;
        }

        private static ISuppEventDoc GetByCode<T>(ICollectionDoc<T> list, string code)
            where T : ISuppEventDoc
        {
            // With duplicate codes, the first item in collection order is returned, and no match
            // gives null.
            return list.Items.FirstOrDefault(x => x.Code == code);
        }

        public static bool Find(this ISuppEventsDoc doc, ISuppEventDoc suppEventDoc, out int id)
        {
            // Checks run in this order and the first one that passes decides the collection; an
            // event matching none yields id 0 and false.
            if (SuppEventDocExtensions.IsContractorLabor(suppEventDoc))
            {
                return SuppEventCollectionDocExtensions.Find(doc.ContractorLabSuppEvents, suppEventDoc, out id);
            }
            else if (SuppEventDocExtensions.IsHomeownerLabor(suppEventDoc))
            {
                return SuppEventCollectionDocExtensions.Find(doc.HomeownerLabSuppEvents, suppEventDoc, out id);
            }
            else if (SuppEventDocExtensions.IsMaterial(suppEventDoc))
            {
                return SuppEventCollectionDocExtensions.Find(doc.MatSuppEvents, suppEventDoc, out id);
            }
            else if (SuppEventDocExtensions.IsEquipment(suppEventDoc))
            {
                return SuppEventCollectionDocExtensions.Find(doc.EquSuppEvents, suppEventDoc, out id);
            }
            id = 0;
            return false;
        }

        public static void Add(this ISuppEventsDoc doc, ISuppEventDoc suppEventDoc)
        {
            // Each check is separate rather than chained, so the event is added to every
            // collection whose check passes, and to none if all checks fail.
            if (SuppEventDocExtensions.IsContractorLabor(suppEventDoc))
            {
                doc.ContractorLabSuppEvents.AddSuppEvent((IContractorLabSuppEventDoc)suppEventDoc);
            }
            if (SuppEventDocExtensions.IsHomeownerLabor(suppEventDoc))
            {
                doc.HomeownerLabSuppEvents.AddSuppEvent((IHomeownerLabSuppEventDoc)suppEventDoc);
            }
            if (SuppEventDocExtensions.IsMaterial(suppEventDoc))
            {
                doc.MatSuppEvents.AddSuppEvent((IMatSuppEventDoc)suppEventDoc);
            }
            if (SuppEventDocExtensions.IsEquipment(suppEventDoc))
            {
                doc.EquSuppEvents.AddSuppEvent((IEquSuppEventDoc)suppEventDoc);
            }
        }

        public static int GetNextAvailId(this ISuppEventsDoc doc)
        {
            // Four values are always produced, so Max never sees an empty sequence. For example, a
            // highest contractor ID of 4, a highest material ID of 9 and the other two collections
            // empty gives 9 + 1 = 10, and an entirely empty document gives 1.
            return GetHighestIds(doc).Max(x => x) + 1;
        }

        private static System.Collections.Generic.IEnumerable<int> GetHighestIds(this ISuppEventsDoc doc)
        {
            yield return GetHighestId(doc.ContractorLabSuppEvents);

            yield return GetHighestId(doc.MatSuppEvents);

            yield return GetHighestId(doc.EquSuppEvents);

            yield return GetHighestId(doc.HomeownerLabSuppEvents);
        }

        private static int GetHighestId<T>(this ICollectionDoc<T> list)
            where T : ISuppEventDoc
        {
            // Empty collections report 0 because Max over an empty sequence throws.
            if (list.Items.Count <= 0) { return 0; }
            return list.Items.Max(x => x.ID);
        }

        /// <summary>
        /// Collections are searched in the order contractor labor, material, equipment, then
        /// homeowner labor, and only the first match in the first collection holding the ID is
        /// removed.
        /// </summary>
        public static bool Remove(this ISuppEventsDoc source, int id)
        {
            // find the SuppEvent with the id to delete and remove it
            var conLab = source.ContractorLabSuppEvents.Items.FirstOrDefault(x => x.ID == id);
            if (conLab != null)
            {
                source.ContractorLabSuppEvents.Items.Remove(conLab);
                return true;
            }

            var mat = source.MatSuppEvents.Items.FirstOrDefault(x => x.ID == id);
            if (mat != null)
            {
                source.MatSuppEvents.Items.Remove(mat);
                return true;
            }

            var equip = source.EquSuppEvents.Items.FirstOrDefault(x => x.ID == id);
            if (equip != null)
            {
                source.EquSuppEvents.Items.Remove(equip);
                return true;
            }

            var homeLab = source.HomeownerLabSuppEvents.Items.FirstOrDefault(x => x.ID == id);
            if (homeLab != null)
            {
                source.HomeownerLabSuppEvents.Items.Remove(homeLab);
                return true;
            }
            // False means no collection held an event with this ID.
            return false;
        }
    }
}
