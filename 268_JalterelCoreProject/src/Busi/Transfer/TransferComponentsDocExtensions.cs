/*
 * Builds and copies the component lists of a transfer document, which keeps material, labor and
 * equipment components in three separate collections. Components come in either as copies of other
 * transfer components (AddCopy) or from project components looked up by reference (Add). Both
 * create an empty item in the matching collection, fill it, then pass it to AddWithNewID. That
 * method draws on the container's ID counter, so IDs are unique across all three collections of
 * one container. By default it returns the ID of an equal existing component instead of adding a
 * duplicate.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferComponentsDocExtensions
    {
        /// <summary>
        /// Each collection's CopyTo decides whether dest is replaced or appended to; the equipment
        /// one clears dest first.
        /// </summary>
        public static void CopyTo(this ITransferComponentsDoc source, ITransferComponentsDoc dest)
        {
            source.LaborComponents.CopyTo(dest.LaborComponents);
            source.MaterialComponents.CopyTo(dest.MaterialComponents);
            source.EquipmentComponents.CopyTo(dest.EquipmentComponents);
        }

        /// <summary>
        /// Picks the collection by the runtime type of docToAdd, testing material, then labor, then
        /// equipment; any other type returns -1 and adds nothing.
        /// </summary>
        public static int AddCopy(this ITransferComponentsDoc doc, ITransferContainerDoc container, ITransferComponentDoc docToAdd, bool allowDuplicates = false)
        {
            if (docToAdd is ITransferMaterialComponentDoc)
            {
                ITransferMaterialComponentDoc newDoc = doc.MaterialComponents.CreateItem();
                docToAdd.CopyTo(newDoc);
                return doc.MaterialComponents.AddWithNewID<ITransferMaterialComponentDoc>(newDoc, container, allowDuplicates);
            }
            if (docToAdd is ITransferLaborComponentDoc)
            {
                ITransferLaborComponentDoc newDoc = doc.LaborComponents.CreateItem();
                docToAdd.CopyTo(newDoc);
                return doc.LaborComponents.AddWithNewID<ITransferLaborComponentDoc>(newDoc, container, allowDuplicates);
            }
            if (docToAdd is ITransferEquipmentComponentDoc)
            {
                ITransferEquipmentComponentDoc newDoc = doc.EquipmentComponents.CreateItem();
                docToAdd.CopyTo(newDoc);
                return doc.EquipmentComponents.AddWithNewID<ITransferEquipmentComponentDoc>(newDoc, container, allowDuplicates);
            }

            return -1;
        }

        /// <summary>
        /// Returns -1 when cmpRef is not found in projDoc or the component is none of material,
        /// contractor labor, homeowner labor or equipment. Duplicates are always merged here, since
        /// allowDuplicates is left at false.
        /// </summary>
        public static int Add(this ITransferComponentsDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, int cmpRef, ItemFlags flags)
        {
            Jalterel.Core.Project.ProjDoc.IComponentDoc projCmp;
            if (!projDoc.Get(cmpRef, out projCmp))
                return -1;
            if (projCmp.IsMaterial())
            {
                ITransferMaterialComponentDoc newDoc = doc.MaterialComponents.CreateItem();
                newDoc.FillFromMatProj((IMatComponentDoc)projCmp, flags);
                return doc.MaterialComponents.AddWithNewID<ITransferMaterialComponentDoc>(newDoc, container);
            }

            if (projCmp.IsContractorLabor() || projCmp.IsHomeownerLabor())
            {
                ITransferLaborComponentDoc newDoc = doc.LaborComponents.CreateItem();
                newDoc.FillFromLabProj(projCmp, flags);
                return doc.LaborComponents.AddWithNewID<ITransferLaborComponentDoc>(newDoc, container);
            }

            if (projCmp.IsEquipment())
            {
                ITransferEquipmentComponentDoc newDoc = doc.EquipmentComponents.CreateItem();
                newDoc.FillFromEquProj((IEquComponentDoc)projCmp, flags);
                return doc.EquipmentComponents.AddWithNewID<ITransferEquipmentComponentDoc>(newDoc, container);
            }
            return -1;
        }

        /// <summary>
        /// The duplicate check compares every field but ID, so a match costs no new ID; the counter
        /// advances only when an item is appended. Example: with LastUsedID 7 and no match, newDoc
        /// gets ID 8 and LastUsedID becomes 8.
        /// </summary>
        public static int AddWithNewID<T>(this ICollectionDoc<T> docs, T newDoc, ITransferContainerDoc container, bool allowDuplicates = false)
            where T : ITransferComponentDoc
        {
            if (!allowDuplicates)
            {
                foreach (T existingDoc in docs.Items)
                    if (((ITransferComponentDoc)existingDoc).EqualsIgnoringID(newDoc))
                        return existingDoc.ID;
            }
            newDoc.ID = container.GetNextID();
            docs.Items.Add(newDoc);
            return newDoc.ID;
        }
    }
}
