/*
 * Copies a restored material's Percent, Qty and Type onto another instance and leaves the
 * destination's other members unchanged.
 */
using Jalterel.Core.Project.ProjDoc;
using System;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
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
