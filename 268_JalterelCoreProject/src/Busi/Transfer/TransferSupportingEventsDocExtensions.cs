/*
 * Adds supporting-event records to a transfer document's labor, material and equipment collections
 * and returns the ID under which each is stored. Records come from a copy of another record, a
 * project supporting-event reference, or an async price-list lookup by code. Every path ends in
 * AddUnlessMatchExistsIgnoringID, which reuses the ID of an existing record equal in all fields
 * but ID. Otherwise it assigns the container's next ID and appends the record. Return values
 * distinguish 0 for no reference or nothing found from -1 for unusable input, depending on the
 * entry point.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferSupportingEventsDocExtensions
    {
        /// <summary>
        /// Each of the three collections is copied by its own collection extension, in the order
        /// labor, material, equipment.
        /// </summary>
        public static void CopyTo(this ITransferSupportingEventsDoc source, ITransferSupportingEventsDoc dest)
        {
            TransferLaborSupportingEventsDocExtensions.CopyTo(source.LaborSupportingEvents, dest.LaborSupportingEvents);
            TransferMaterialSupportingEventsDocExtensions.CopyTo(source.MaterialSupportingEvents, dest.MaterialSupportingEvents);
            TransferEquipmentSupportingEventsDocExtensions.CopyTo(source.EquipmentSupportingEvents, dest.EquipmentSupportingEvents);
        }

        /// <summary>
        /// Returns -1 for null input or a record that is none of the three known kinds. Otherwise
        /// the copy is made in the matching collection and deduplicated.
        /// </summary>
        public static int AddCopy(this ITransferSupportingEventsDoc doc, ITransferContainerDoc container, ITransferSupportingEventBaseDoc docToAdd)
        {
            if (docToAdd == null)
            {
                return -1;
            }
            else if (docToAdd is ITransferMaterialSupportingEventDoc)
            {
                var matSpt = doc.MaterialSupportingEvents.CreateItem();
                // CopyTo also carries the source's ID over, but the dedupe step either returns a
                // match's ID or overwrites it with a new one.
                docToAdd.CopyTo(matSpt);
                return AddUnlessMatchExistsIgnoringID(doc.MaterialSupportingEvents, matSpt, container);
            }
            else if (docToAdd is ITransferLaborSupportingEventDoc)
            {
                var lborSpt = doc.LaborSupportingEvents.CreateItem();
                docToAdd.CopyTo(lborSpt);
                return AddUnlessMatchExistsIgnoringID(doc.LaborSupportingEvents, lborSpt, container);
            }
            else if (docToAdd is ITransferEquipmentSupportingEventDoc)
            {
                var eqSpt = doc.EquipmentSupportingEvents.CreateItem();
                docToAdd.CopyTo(eqSpt);
                return AddUnlessMatchExistsIgnoringID(doc.EquipmentSupportingEvents, eqSpt, container);
            }

            return -1;
        }

        /// <summary>
        /// A reference of 0 returns 0 without a lookup. A reference missing from the project
        /// returns -1, as does a supporting event of no recognised kind.
        /// </summary>
        public static int Add(this ITransferSupportingEventsDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, int sptRef)
        {
            if (sptRef == 0)
            {
                return 0;
            }

            ISuppEventDoc projSuppEventDoc;
            if (!projDoc.Get(sptRef, out projSuppEventDoc))
            {
                return -1;
            }

            // Contractor and homeowner labor both go to the labor collection, and the contractor
            // check comes first.
            if (projSuppEventDoc.IsContractorLabor())
            {
                var laborData = doc.LaborSupportingEvents.CreateItem();
                laborData.GetPropertiesFromProject(projSuppEventDoc);
                return AddUnlessMatchExistsIgnoringID(doc.LaborSupportingEvents, laborData, container);
            }
            else if (projSuppEventDoc.IsHomeownerLabor())
            {
                var laborData = doc.LaborSupportingEvents.CreateItem();
                laborData.GetPropertiesFromProject(projSuppEventDoc);
                return AddUnlessMatchExistsIgnoringID(doc.LaborSupportingEvents, laborData, container);
            }
            else if (projSuppEventDoc.IsEquipment())
            {
                var equipData = doc.EquipmentSupportingEvents.CreateItem();
                equipData.GetPropertiesFromProject(projSuppEventDoc);
                return AddUnlessMatchExistsIgnoringID(doc.EquipmentSupportingEvents, equipData, container);
            }
            else if (projSuppEventDoc.IsMaterial())
            {
                var matData = doc.MaterialSupportingEvents.CreateItem();
                matData.GetPropertiesFromProject(projSuppEventDoc);
                return AddUnlessMatchExistsIgnoringID(doc.MaterialSupportingEvents, matData, container);
            }

            return -1; // invalid data
        }

        /// <summary>
        /// Linear scan in collection order returns the first record equal ignoring ID. For example,
        /// if an equal record has ID 7, the result is 7 and newDoc is not added. Only when no match
        /// exists does newDoc get container.GetNextID() and join the collection.
        /// </summary>
        private static int AddUnlessMatchExistsIgnoringID<T>(ICollectionDoc<T> docs, T newDoc, ITransferContainerDoc container) where T : ITransferSupportingEventBaseDoc
        {
            foreach (var doc in docs.Items)
            {
                if (doc.EqualsIgnoringID(newDoc))
                {
                    return doc.ID;
                }
            }

            newDoc.ID = container.GetNextID();
            docs.Items.Add(newDoc);
            return newDoc.ID;
        }

        /// <summary>
        /// An empty code or a code the price list does not return gives 0 here, unlike the -1 that
        /// Add returns for a reference it cannot find.
        /// </summary>
        public static async Task<int> AddLabor(this ITransferSupportingEventsDoc doc, IPriceListBaseAsync pl, string code, ITransferContainerDoc container)
        {
            if (string.IsNullOrEmpty(code))
            {
                return 0;
            }

            var laborEventDoc = await pl.GetLaborSupportingEvent(code);
            if (laborEventDoc == null)
            {
                return 0;
            }

            // The collection's CreateItem is passed as the factory, so GetFromPL's record comes
            // from the same collection the dedupe step searches.
            var laborData = TransferSupportingEventBaseDocExtensions.GetFromPL(laborEventDoc, doc.LaborSupportingEvents.CreateItem);
            return AddUnlessMatchExistsIgnoringID(doc.LaborSupportingEvents, laborData, container);
        }

        public static async Task<int> AddMaterial(this ITransferSupportingEventsDoc doc, IPriceListBaseAsync pl, string code, ITransferContainerDoc container)
        {
            if (string.IsNullOrEmpty(code))
            {
                return 0;
            }

            var materialEventDoc = await pl.GetMaterialSupportingEvent(code);
            if (materialEventDoc == null)
            {
                return 0;
            }

            var matData = TransferSupportingEventBaseDocExtensions.GetFromPL(materialEventDoc, doc.MaterialSupportingEvents.CreateItem);
            return AddUnlessMatchExistsIgnoringID(doc.MaterialSupportingEvents, matData, container);
        }

        /// <summary>
        /// Same flow as AddLabor and AddMaterial, using the equipment lookup and collection.
        /// </summary>
        public static async Task<int> AddEquipment(this ITransferSupportingEventsDoc doc, IPriceListBaseAsync pl, string code, ITransferContainerDoc container)
        {
            if (string.IsNullOrEmpty(code))
            {
                return 0;
            }

            var equipmentEventDoc = await pl.GetEquipmentSupportingEvent(code);
            if (equipmentEventDoc == null)
            {
                return 0;
            }

            var eqData = TransferSupportingEventBaseDocExtensions.GetFromPL(equipmentEventDoc, doc.EquipmentSupportingEvents.CreateItem);
            return AddUnlessMatchExistsIgnoringID(doc.EquipmentSupportingEvents, eqData, container);
        }
    }
}
