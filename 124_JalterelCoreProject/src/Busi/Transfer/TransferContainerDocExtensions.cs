/*
 * Fills a transfer container from project data and copies its state. Items come in through
 * FillFromGrp, which builds each one with a caller-supplied factory and hands it to AddItem.
 * Categories come in through AddEstCatData. GetNextID is where component IDs come from, so code
 * that adds components goes through it to keep IDs unique within the container.
 */
using System;
using System.Linq;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferContainerDocExtensions
    {
        /// <summary>
        /// The item is copied into a fresh container item and added to doc before AddConnectedData
        /// pulls in the data it references from the source container. newItem is therefore already
        /// part of doc when that call runs.
        /// </summary>
        public static void AddItem(this ITransferContainerDoc doc, ITransferContainerWithItem item)
        {
            ITransferItemDoc newItem = doc.Items.CreateItem();
            item.Item.CopyTo(newItem);
            doc.Items.Items.Add(newItem);
            newItem.AddConnectedData(doc, item.Item, item.Container);
        }

        /// <summary>
        /// A category already present by code is left as is and counts as success. With
        /// CatData the code must exist in the project's price list, else CatNotFound;
        /// without it, a category holding only the code is added, with a description when one is
        /// found.
        /// </summary>
        public static ErrorStatus AddEstCatData(this ITransferContainerDoc doc, IProjectDoc projDoc, string catCode, ItemFlags flags)
        {
            if (doc.Categories.Items.Any(c => c.Code == catCode))
            {
                return ErrorStatus.Success;
            }
            if ((flags & ItemFlags.CatData) > 0)
            {
                ICategoryDoc cat = projDoc.EmbeddedPL.Categories.Items.FirstOrDefault(c => c.Code == catCode);
                if (cat == null)
                {
                    return ErrorStatus.CatNotFound;
                }
                ITransferCategoryDoc newCat = doc.Categories.CreateItem();
                newCat.FillFromProjCat(cat);
                doc.Categories.Items.Add(newCat);
            }
            else
            {
                ITransferCategoryDoc newCat = doc.Categories.CreateItem();
                newCat.Code = catCode;
                if (projDoc != null)
                {
                    ICategoryDoc cat = projDoc.EmbeddedPL.Categories.Items.FirstOrDefault(c => c.Code == catCode);
                    if (cat != null)
                    {
                        newCat.Desc = cat.Desc;
                    }
                }
                doc.Categories.Items.Add(newCat);
            }
            return ErrorStatus.Success;
        }

        public static ErrorStatus FillFromGrp(this ITransferContainerDoc doc, IProjectDoc projDoc, int grpID, Func<ITransferContainerWithItem> createItem, ITranslator translator)
        {
            return FillFromGrp(doc, projDoc, grpID, false, createItem, translator);
        }

        /// <summary>
        /// A failing item stops the loop and returns its error, and any items added so far stay in
        /// doc. With sketchOnly true no item passes the test, so the result is Success with nothing
        /// added.
        /// </summary>
        public static ErrorStatus FillFromGrp(this ITransferContainerDoc doc, IProjectDoc projDoc, int grpID, bool sketchOnly, Func<ITransferContainerWithItem> createItem, ITranslator translator)
        {
            IGroupingDoc grpDoc = null;
            if (!projDoc.Get(grpID, out grpDoc))
            {
                return ErrorStatus.GrpNotFound;
            }
            foreach (IItemDoc itemDoc in grpDoc.Items.Items)
            {
                // Items auto-created as availability notes or availability upgrade notes are
                // skipped.
                if (!sketchOnly && itemDoc.ItemAutoCreated != ItemAutoCreatedType.AvailabilityNote && itemDoc.ItemAutoCreated != ItemAutoCreatedType.AvailabilityUpgradeNote)
                {
                    ITransferContainerWithItem it = createItem();
                    // Each item gets its own container from the factory, and GetFromLinObj fills
                    // it with LinFill flags before AddItem merges it into doc.
                    ErrorStatus es = it.Item.GetFromLinObj(it.Container, translator, projDoc, itemDoc.ID, null, ItemFlags.LinFill);
                    if (es != ErrorStatus.Success)
                    {
                        return es;
                    }
                    doc.AddItem(it);
                }
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// The item keeps whatever defaults CreateItem gives it, and the caller fills it through
        /// the returned reference.
        /// </summary>
        public static ITransferItemDoc AttachBlankItem(this ITransferContainerDoc doc)
        {
            ITransferItemDoc item = doc.Items.CreateItem();
            doc.Items.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Increments before returning, so IDs start at LastUsedID + 1. A container at 0 hands out
        /// 1, then 2.
        /// </summary>
        public static int GetNextID(this ITransferContainerDoc doc)
        {
            doc.LastUsedID++;
            return doc.LastUsedID;
        }

        public static void CopyTo(this ITransferContainerDoc source, ITransferContainerDoc dest)
        {
            source.Items.CopyTo(dest.Items);
            source.Components.CopyTo(dest.Components);
            source.SupportingEvents.CopyTo(dest.SupportingEvents);
            source.Categories.CopyTo(dest.Categories);
            source.Minimums.CopyTo(dest.Minimums);
            // LastUsedID is copied along with the lists, so the copy goes on handing out IDs after
            // those already in use.
            dest.LastUsedID = source.LastUsedID;
            dest.EstName = source.EstName;
            dest.UserName = source.UserName;
            dest.PLCode = source.PLCode;
            dest.Currency = source.Currency;
            dest.ContainsUpgradeItem = source.ContainsUpgradeItem;
            dest.LaborCostModel = source.LaborCostModel;
        }
    }
}
