/*
 * Copies a resolution's description, flag, timestamp and overage, then rebuilds the destination's
 * item list. For each source item it creates a new item and fills it through the item CopyTo.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectResolutionDocExtensions
    {

        public static void CopyTo(this IInspectResolutionDoc source, IInspectResolutionDoc dest)
        {
            dest.Desc = source.Desc;
            dest.ResolvedByAdd = source.ResolvedByAdd;

            dest.DateTime = source.DateTime;
            dest.Overage = source.Overage;

            dest.Items.Clear ();

            foreach (IInspectItemDoc doc in source.Items)
            {
                IInspectItemDoc destDoc = dest.CreateItem ();
                doc.CopyTo (destDoc);
                dest.Items.Add (destDoc);
            }
        }
    }
}
