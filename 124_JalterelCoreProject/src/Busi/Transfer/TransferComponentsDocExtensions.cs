/*
 * Adds, copies and creates transfer components in a transfer container's component lists, routing
 * each one by kind to the labor, material or equipment list. Every add goes through AddWithNewID.
 * By default it reuses an equal existing entry, and otherwise it takes a fresh ID from the
 * container's shared counter, so IDs stay unique across all three lists. A failure to route,
 * whether from an unknown kind or a missing project component, is signalled by -1.
 */
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferComponentsDocExtensions
    {
        public static void CopyTo(this ITransferComponentsDoc source, ITransferComponentsDoc dest)
        {
            source.LaborComponents.CopyTo(dest.LaborComponents);
            source.MaterialComponents.CopyTo(dest.MaterialComponents);
            source.EquipmentComponents.CopyTo(dest.EquipmentComponents);
        }

        /// <summary>
        /// Copies docToAdd into a new item made by the target list, so the caller's object is never
        /// inserted itself. Returns the new ID, the ID of an existing equal entry, or -1 for an
        /// unknown kind.
        /// </summary>
        public static int AddCopy(this ITransferComponentsDoc doc, ITransferContainerDoc container, ITransferComponentDoc docToAdd, bool allowDuplicates = false)
        {
            if (docToAdd is ITransferMaterialComponentDoc)
            {
                ITransferMaterialComponentDoc mat = doc.MaterialComponents.CreateItem();
                docToAdd.CopyTo(mat);
                return doc.MaterialComponents.AddWithNewID(mat, container, allowDuplicates);
            }
            if (docToAdd is ITransferLaborComponentDoc)
            {
                ITransferLaborComponentDoc lab = doc.LaborComponents.CreateItem();
                docToAdd.CopyTo(lab);
                return doc.LaborComponents.AddWithNewID(lab, container, allowDuplicates);
            }
            if (docToAdd is ITransferEquipmentComponentDoc)
            {
                ITransferEquipmentComponentDoc equ = doc.EquipmentComponents.CreateItem();
                docToAdd.CopyTo(equ);
                return doc.EquipmentComponents.AddWithNewID(equ, container, allowDuplicates);
            }
            return -1;
        }

        /// <summary>
        /// Inserts docToAdd itself rather than a copy. When no equal entry exists, its ID is
        /// overwritten with the container's next ID.
        /// </summary>
        public static int Add(this ITransferComponentsDoc doc, ITransferContainerDoc container, ITransferComponentDoc docToAdd, bool allowDuplicates = false)
        {
            if (docToAdd is ITransferMaterialComponentDoc)
            {
                ITransferMaterialComponentDoc mat = (ITransferMaterialComponentDoc) docToAdd;
                return doc.MaterialComponents.AddWithNewID(mat, container, allowDuplicates);
            }
            if (docToAdd is ITransferLaborComponentDoc)
            {
                ITransferLaborComponentDoc lab = (ITransferLaborComponentDoc) docToAdd;
                return doc.LaborComponents.AddWithNewID(lab, container, allowDuplicates);
            }
            if (docToAdd is ITransferEquipmentComponentDoc)
            {
                ITransferEquipmentComponentDoc equ = (ITransferEquipmentComponentDoc) docToAdd;
                return doc.EquipmentComponents.AddWithNewID(equ, container, allowDuplicates);
            }
            return -1;
        }

        /// <summary>
        /// Looks up cmpRef in the project, and a missing reference returns -1. Contractor and
        /// homeowner labor share the labor list. Duplicates are always merged here because
        /// allowDuplicates keeps its default.
        /// </summary>
        public static int Add(this ITransferComponentsDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, int cmpRef, ItemFlags flags)
        {
            ProjDoc.IComponentDoc cmp;
            if (!projDoc.Get(cmpRef, out cmp))
            {
                return -1;
            }
            if (cmp.IsMaterial())
            {
                ITransferMaterialComponentDoc mat = doc.MaterialComponents.CreateItem();
                mat.FillFromMatProj((IMatComponentDoc) cmp, flags);
                return doc.MaterialComponents.AddWithNewID(mat, container);
            }
            if (cmp.IsContractorLabor() || cmp.IsHomeownerLabor())
            {
                ITransferLaborComponentDoc lab = doc.LaborComponents.CreateItem();
                lab.FillFromLabProj(cmp, flags);
                return doc.LaborComponents.AddWithNewID(lab, container);
            }
            if (cmp.IsEquipment())
            {
                ITransferEquipmentComponentDoc equ = doc.EquipmentComponents.CreateItem();
                equ.FillFromEquProj((IEquComponentDoc) cmp, flags);
                return doc.EquipmentComponents.AddWithNewID(equ, container);
            }
            return -1;
        }

        /// <summary>
        /// The duplicate search is a linear scan with EqualsIgnoringID that returns the first equal
        /// entry's ID without adding anything. Otherwise the ID is assigned before the add. For
        /// example, with LastUsedID at 7 the new item gets 8 and the container keeps 8.
        /// </summary>
        public static int AddWithNewID<T>(this ICollectionDoc<T> docs, T newDoc, ITransferContainerDoc container, bool allowDuplicates = false) where T : ITransferComponentDoc
        {
            if (!allowDuplicates)
            {
                foreach (T doc in docs.Items)
                {
                    if (doc.EqualsIgnoringID(newDoc))
                    {
                        return doc.ID;
                    }
                }
            }
            newDoc.ID = container.GetNextID();
            docs.Items.Add(newDoc);
            return newDoc.ID;
        }

        /// <summary>
        /// Only the lists are emptied. The container's LastUsedID is untouched, so later IDs
        /// continue from the last one handed out.
        /// </summary>
        public static void ClearAll(this ITransferComponentsDoc doc)
        {
            doc.EquipmentComponents.Items.Clear();
            doc.LaborComponents.Items.Clear();
            doc.MaterialComponents.Items.Clear();
        }

        /// <summary>
        /// Returns the created component, or null when the project component is none of material,
        /// contractor labor, homeowner labor or equipment.
        /// </summary>
        public static ITransferComponentDoc CreateFromProj(this ITransferComponentsDoc doc, ProjDoc.IComponentDoc component, ItemFlags flags)
        {
            if (component.IsMaterial())
            {
                return doc.MaterialComponents.CreateFromMatProj(component, flags);
            }
            if (component.IsContractorLabor() || component.IsHomeownerLabor())
            {
                return doc.LaborComponents.CreateFromLabProj(component, flags);
            }
            if (component.IsEquipment())
            {
                return doc.EquipmentComponents.CreateFromEquProj(component, flags);
            }
            return null;
        }
    }
}
