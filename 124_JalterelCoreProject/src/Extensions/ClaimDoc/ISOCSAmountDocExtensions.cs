/*
 * Copies the ISO amount breakdown (building, contents, other, stock, use) from source to dest by
 * direct assignment.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class ISOCSAmountDocExtensions
    {
        public static void CopyTo(this IISOCSAmountDoc source, IISOCSAmountDoc dest)
        {
            dest.Building = source.Building;
            dest.Contents = source.Contents;
            dest.Other = source.Other;
            dest.Stock = source.Stock;
            dest.Use = source.Use;
        }
    }
}
