/*
 * Builds display transfer items for estimate line items and repairs the components of a line
 * item's summary item. FixComponentsNotFound first finds the summary item the line refers to. It
 * rebuilds a fresh copy from the stored MIL search result or from the price list, then runs the
 * caller's activity delegate on it. It then copies the rebuilt activities, or only their
 * assemblies, into the existing summary item. Finally GetDisplayLinItem produces the display item.
 * A failed rebuild returns its own status, and a missing summary item yields a
 * component-not-in-estimate status.
 */
using Core.Sys.NoRes;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.EstimateData
{
    public static class EstDataExtensions
    {
        /// <summary>
        /// The line's group goes in with a fixed flag set: item, activity, unit, quantity, unit
        /// price, and the remove, replace, repair and refinish parts. trItem is assigned even when
        /// the returned status is not SUCCESS.
        /// </summary>
        public static ErrorStatus GetDisplayLinItem(this EstData estData, [NotNull] Ixrerio.Data.ProjDoc.ItemDoc item, out Ixrerio.Busi.Transfer.TransferItemDoc trItem)
        {
            item.GetGroup(out Ixrerio.Data.ProjDoc.GroupingDoc group);

            trItem = Ixrerio.Busi.Transfer.TransferItemDoc.Create();
            return trItem.GetFromLinObj(
                container: trItem.Container,
                translator: estData.Xm8State.Translator,
                projDoc: estData.EstimateDoc,
                linItem: item,
                group: group,
                sumRefTyp: null,
                itemFlags: ItemFlags.ITEM | ItemFlags.ACT | ItemFlags.UNIT | ItemFlags.QTY | ItemFlags.UNIT_PRICE |
                    ItemFlags.REMOVE | ItemFlags.REPLACE | ItemFlags.REPAIR | ItemFlags.REFINISH);
        }

        /// <summary>
        /// The caller supplies this to add required activities to a rebuilt summary item.
        /// bscsNeedingEval is passed by ref and starts as null in FixComponentsNotFound.
        /// </summary>
        public delegate void SUMAddActivities(ITransferItemDoc trItem, Ixrerio.Data.ProjDoc.SumItemDoc sumItem, bool fromReprice, ref List<string> bscsNeedingEval);

        public static ErrorStatus FixComponentsNotFound(this EstData estData, [NotNull] Ixrerio.Data.ProjDoc.ItemDoc item, PriceList priceList, out Ixrerio.Busi.Transfer.TransferItemDoc trItem, SUMAddActivities sumAddActivities)
        {
            // trItem stays null unless the rebuild succeeds and the display item is built.
            trItem = null;
            item.GetSummaryRef(out Ixrerio.Data.ProjDoc.ItemSummaryRefDoc sumRef);
            ISumItemDoc sumItem;
            if (estData.Estimate.Get(sumRef.SumRef, out sumItem))
            {
                var tmpItem = Ixrerio.Busi.Transfer.TransferItemDoc.Create();
                ErrorStatus status;
                // MIL summary items are rebuilt from their stored search result. All others are
                // rebuilt from the price list by cat, sel and act, blocking on Result for the
                // outcome.
                if (sumItem.IsFromMIL())
                {
                    status = tmpItem.GetFromMIL(generalData: estData.GetGeneralDataProvider(), projDoc: estData.Estimate, itemFlags: ItemFlags.MATCH_ALL, result: sumItem.SearchResultItem, addToDatabaseIfNotAlreadyAdded: tag => estData.AddToDatabaseIfNotAlreadyAddedTag(tag), containsCategory: catMils => estData.IsCatMIL(catMils));
                }
                else
                {
                    status = tmpItem.GetFromPriceList(tmpItem.Container, priceList, sumItem.Cat, sumItem.Sel, sumItem.Act, ItemFlags.ITEM | ItemFlags.ACT | ItemFlags.UNIT | ItemFlags.UNIT_PRICE | ItemFlags.COMPONENTS, LaborEfficienciesType.EFFICIENCY_BASED_ON_ITEM, estData.Translator).Result;
                }

                if (status == ErrorStatus.SUCCESS)
                {
                    List<string> bscsNeedingEval = null;

                    // The rebuilt summary item takes the existing summary ID, so activities copied
                    // from it line up with the line's reference.
                    var newSumItem = tmpItem.GetSumItemFromTransferItem(sumRef.SumRef);

                    // Add required activities
                    sumAddActivities(tmpItem, newSumItem, false, ref bscsNeedingEval);

                    // If the unit price is unmodified, all rebuilt activities are copied into the
                    // existing item. If it is modified, the existing activities stay in place and
                    // only receive the assemblies of a rebuilt activity with the same Act;
                    // activities with no match are left untouched.
                    if (sumItem.UnitPriceModified() == false)
                    {
                        newSumItem.SumActivities.CopyTo(sumItem.SumActivities);
                    }
                    else
                    {
                        foreach (var activity in sumItem.SumActivities.Items)
                        {
                            var refActivity = newSumItem.SumActivities.FirstOrDefault(act => act.Act == activity.Act);

                            //make sure components match.
                            if (refActivity != null)
                            {
                                refActivity.SumAssemblies.CopyTo(activity.SumAssemblies);
                            }
                        }
                    }

                    // The display item is built after the summary item is updated, so it shows the
                    // repaired components.
                    return estData.GetDisplayLinItem(item, out trItem);
                }
                return status;
            }
            return ErrorStatus.ERROR_ECOMP_COMPONENT_NOT_IN_ESTIMATE;
        }

    }
}
