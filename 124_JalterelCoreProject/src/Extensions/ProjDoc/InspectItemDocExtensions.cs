/*
 * Copies an inspection line item's id, category, quantity, cost and total into another item. It
 * then replaces the destination's activities with new CreateItem instances, each filled by the
 * matching source activity's CopyTo.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectItemDocExtensions
    {
        public static void CopyTo(this IInspectItemDoc source, IInspectItemDoc dest)
        {
            dest.Id = source.Id;
            dest.Cat = source.Cat;
            dest.Sel = source.Sel;
            dest.Qty = source.Qty;
            dest.UnitCost = source.UnitCost;
            dest.Unit = source.Unit;
            dest.Act = source.Act;
            dest.ItemTotal = source.ItemTotal;

            // Clearing first stops a destination that already had activities from ending up with
            // duplicates.
            dest.Items.Clear ();

            foreach (IInspectActivityDoc doc in source.Items)
            {
                IInspectActivityDoc destDoc = dest.CreateItem ();
                doc.CopyTo (destDoc);
                dest.Items.Add (destDoc);
            }
        }

    }
}
