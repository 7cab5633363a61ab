/*
 * Extension methods that add labor, material and equipment supporting events to a transfer
 * document, each routed to its own typed collection. Whatever the source (another transfer
 * document, a project event looked up by reference, or a price-list lookup by code), the item is
 * first built as a fresh item of the target collection and then passed to
 * AddUnlessMatchExistsIgnoringID. That helper either returns the ID of an equal existing entry or
 * gives the new item the container's next ID and appends it. Add and the price-list methods return
 * 0 for an empty reference or code. AddCopy and Add return -1 when nothing can be placed.
 */
using System;
using System.Threading.Tasks;
using Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferSupportingEventsDocExtensions
    {
        /// <summary>
        /// Copies each of the three collections through its own type-specific extension.
        /// </summary>
        public static void CopyTo(this ITransferSupportingEventsDoc source, ITransferSupportingEventsDoc dest)
        {
            TransferLaborSupportingEventsDocExtensions.CopyTo(source.LaborSupportingEvents, dest.LaborSupportingEvents);
            TransferMaterialSupportingEventsDocExtensions.CopyTo(source.MaterialSupportingEvents, dest.MaterialSupportingEvents);
            TransferEquipmentSupportingEventsDocExtensions.CopyTo(source.EquipmentSupportingEvents, dest.EquipmentSupportingEvents);
        }

        public static int AddCopy(this ITransferSupportingEventsDoc doc, ITransferContainerDoc container, ITransferSupportingEventBaseDoc docToAdd)
        {
            if (docToAdd == null)
                return -1;
            // The type test picks the collection. The clone is created there and filled from
            // docToAdd, so docToAdd itself is not inserted. A type matching none of the three
            // tests returns -1.
            if (docToAdd is ITransferMaterialSupportingEventDoc)
            {
                var docClone = doc.MaterialSupportingEvents.CreateItem();
                docToAdd.CopyTo(docClone);
                return AddUnlessMatchExistsIgnoringID(doc.MaterialSupportingEvents, docClone, container);
            }
            if (docToAdd is ITransferLaborSupportingEventDoc)
            {
                var docClone = doc.LaborSupportingEvents.CreateItem();
                docToAdd.CopyTo(docClone);
                return AddUnlessMatchExistsIgnoringID(doc.LaborSupportingEvents, docClone, container);
            }
            if (docToAdd is ITransferEquipmentSupportingEventDoc)
            {
                var docClone = doc.EquipmentSupportingEvents.CreateItem();
                docToAdd.CopyTo(docClone);
                return AddUnlessMatchExistsIgnoringID(doc.EquipmentSupportingEvents, docClone, container);
            }
            return -1;
        }

        public static int Add(this ITransferSupportingEventsDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, int sptRef)
        {
            // A zero reference means no supporting event and returns 0, unlike a failed project
            // lookup, which returns -1.
            if (sptRef.Equals(0))
                return 0;

            ISuppEventDoc suppEventDoc;
            if (!projDoc.Get(sptRef, out suppEventDoc))
                return -1;

            // Contractor and homeowner labor both land in the labor collection. The tests run in
            // this order, so an event passing several of them goes to the first match.
            if (suppEventDoc.IsContractorLabor())
            {
                var docClone = doc.LaborSupportingEvents.CreateItem();
                docClone.GetPropertiesFromProject(suppEventDoc);
                return AddUnlessMatchExistsIgnoringID(doc.LaborSupportingEvents, docClone, container);
            }

            if (suppEventDoc.IsHomeownerLabor())
            {
                var docClone = doc.LaborSupportingEvents.CreateItem();
                docClone.GetPropertiesFromProject(suppEventDoc);
                return AddUnlessMatchExistsIgnoringID(doc.LaborSupportingEvents, docClone, container);
            }

            if (suppEventDoc.IsEquipment())
            {
                var docClone = doc.EquipmentSupportingEvents.CreateItem();
                docClone.GetPropertiesFromProject(suppEventDoc);
                return AddUnlessMatchExistsIgnoringID(doc.EquipmentSupportingEvents, docClone, container);
            }

            if (suppEventDoc.IsMaterial())
            {
                var docClone = doc.MaterialSupportingEvents.CreateItem();
                docClone.GetPropertiesFromProject(suppEventDoc);
                return AddUnlessMatchExistsIgnoringID(doc.MaterialSupportingEvents, docClone, container);
            }

            return -1;
        }

        /// <summary>
        /// Example: if a labor item with ID 7 equals newDoc in everything but ID, 7 is returned and
        /// newDoc is dropped without calling GetNextID. Otherwise newDoc gets the container's next
        /// ID and is appended.
        /// </summary>
        private static int AddUnlessMatchExistsIgnoringID<T>(ICollectionDoc<T> docs, T newDoc, ITransferContainerDoc container) where T : ITransferSupportingEventBaseDoc
        {
            // If a duplicate SPT is found (ignoring ID), return the ID of the existing item ...
            foreach (var existingDoc in docs.Items) // Use Items property, not iterator, because we may be adding new item.
            {
                // Duplicates are detected only within the one collection passed in, not across
                // labor, material and equipment.
                if (existingDoc.EqualsIgnoringID(newDoc))
                    return existingDoc.ID;
            }

            // ... otherwise assign a new ID ...
            newDoc.ID = container.GetNextID();

            // ... add to the collection and return the new ID.
            docs.Items.Add(newDoc);
            return newDoc.ID;
        }

        public static async Task<int> AddLabor(this ITransferSupportingEventsDoc doc, IPriceListBaseAsync pl, string code, ITransferContainerDoc container)
        {
            // An empty code and a code the price list does not return both yield 0, the same value
            // as no event. The material and equipment variants below repeat this pattern with
            // their own collections.
            if (string.IsNullOrEmpty(code))
                return 0;

            var labor = await pl.GetLaborSupportingEvent(code);
            if (labor == null)
                return 0;

            // GetFromPL is handed the labor collection's CreateItem as a factory instead of a
            // ready item.
            var docClone = TransferSupportingEventBaseDocExtensions.GetFromPL(labor, () => doc.LaborSupportingEvents.CreateItem());
            return AddUnlessMatchExistsIgnoringID(doc.LaborSupportingEvents, docClone, container);
        }

        public static async Task<int> AddMaterial(this ITransferSupportingEventsDoc doc, IPriceListBaseAsync pl, string code, ITransferContainerDoc container)
        {
            if (string.IsNullOrEmpty(code))
                return 0;

            var material = await pl.GetMaterialSupportingEvent(code);
            if (material == null)
                return 0;

            var docClone = TransferSupportingEventBaseDocExtensions.GetFromPL(material, () => doc.MaterialSupportingEvents.CreateItem());
            return AddUnlessMatchExistsIgnoringID(doc.MaterialSupportingEvents, docClone, container);
        }

        public static async Task<int> AddEquipment(this ITransferSupportingEventsDoc doc, IPriceListBaseAsync pl, string code, ITransferContainerDoc container)
        {
            if (string.IsNullOrEmpty(code))
                return 0;

            var eqpt = await pl.GetEquipmentSupportingEvent(code);
            if (eqpt == null)
                return 0;

            var docClone = TransferSupportingEventBaseDocExtensions.GetFromPL(eqpt, () => doc.EquipmentSupportingEvents.CreateItem());
            return AddUnlessMatchExistsIgnoringID(doc.EquipmentSupportingEvents, docClone, container);
        }
    }
}
