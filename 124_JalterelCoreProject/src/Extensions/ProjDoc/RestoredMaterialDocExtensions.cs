/*
 * Copies a restored material's percent, quantity and type onto another material document,
 * replacing dest's values.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class RestoredMaterialDocExtensions
    {
        public static void CopyTo(this IRestoredMaterialDoc source, IRestoredMaterialDoc dest)
        {
            dest.Percent = source.Percent;
            dest.Qty = source.Qty;
            dest.Type = source.Type;
        }
    }
}
