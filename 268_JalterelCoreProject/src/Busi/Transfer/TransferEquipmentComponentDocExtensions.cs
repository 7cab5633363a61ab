/*
 * Fills a transfer equipment component either from a project equipment component or from a price
 * list equipment component. The project path also keeps the project ID in RefID and the
 * PriceModified state, while the price list path sets PLFeeTags instead. CreateFromPL wraps the
 * price list path around a caller-supplied factory.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferEquipmentComponentDocExtensions
    {
        public static void FillFromEquProj(this ITransferEquipmentComponentDoc doc, IEquComponentDoc projCmp, ItemFlags flags)
        {

            doc.PLId = projCmp.PLId;
            // With MinimalComponentQty set, Code, Desc and Unit are left as they were and only the
            // pricing and linking fields are copied.
            if ((flags & ItemFlags.MinimalComponentQty) == 0)
            {
                doc.Code = projCmp.Code;
                doc.Desc = projCmp.Desc;
                doc.Unit = projCmp.Unit;
            }
            doc.BaseUnitPrice = projCmp.Base;
            doc.PriceModified = projCmp.PriceModified;
            doc.Taxable = projCmp.Taxable;
            doc.RefID = projCmp.ID;
            doc.Tags = projCmp.Tags;
            doc.ConsumptionRate = projCmp.ConsumptionRate;
        }

        public static void FillFromEquPL(this ITransferEquipmentComponentDoc doc, IEquipmentComponentDoc plCmp)
        {
            doc.PLId = plCmp.IdString;
            doc.Code = plCmp.Code;
            doc.Desc = plCmp.Desc;
            doc.Unit = plCmp.Unit;
            doc.BaseUnitPrice = plCmp.UnitPrice;
            doc.Taxable = plCmp.Taxable;
            doc.PLFeeTags = plCmp.PLFeeTags;
            doc.Tags = plCmp.Tags;
            doc.ConsumptionRate = plCmp.ConsumptionRate;
        }

        public static ITransferEquipmentComponentDoc CreateFromPL(IEquipmentComponentDoc plEquCmp, System.Func<ITransferEquipmentComponentDoc> createFunc)
        {
            ITransferEquipmentComponentDoc newCmp = createFunc();
            newCmp.FillFromEquPL(plEquCmp);
            return newCmp;
        }
    }
}
