/*
 * Adds equipment components by price list code and copies a whole equipment component list.
 */
using System.Threading.Tasks;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferEquipmentComponentsDocExtensions
    {
        /// <summary>
        /// Returns -1 when the price list has no such code; otherwise AddWithNewID may return the
        /// ID of an equal component already in the list.
        /// </summary>
        public static async Task<int> Add(this ITransferEquipmentComponentsDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, string code)
        {
            var plEquCmp = await pl.GetEquipmentComponent(code);
            if (plEquCmp == null)
                return -1;
            return doc.AddWithNewID(TransferEquipmentComponentDocExtensions.CreateFromPL(plEquCmp, doc.CreateItem), container);
        }

        public static void CopyTo(this ITransferEquipmentComponentsDoc source, ITransferEquipmentComponentsDoc dest)
        {
            // Clearing first makes dest hold only copies of source's items rather than an
            // extension of its old contents.
            dest.Items.Clear();
            foreach (ITransferEquipmentComponentDoc sourceCmp in source.Items)
            {
                ITransferEquipmentComponentDoc destCmp = dest.CreateItem();
                sourceCmp.CopyTo(destCmp);
                dest.Items.Add(destCmp);
            }
        }
    }
}
