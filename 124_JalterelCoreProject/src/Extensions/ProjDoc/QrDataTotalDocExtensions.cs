/*
 * Copies a total's ID, RCV, depreciation, ACV and reason onto another total document, with no
 * recalculation between the values.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class QrDataTotalDocExtensions
    {
        public static void CopyTo(this IQrDataTotalDoc source, IQrDataTotalDoc dest)
        {
            dest.ID = source.ID;
            dest.RCV = source.RCV;
            dest.Depreciation = source.Depreciation;
            dest.ACV = source.ACV;
            dest.Reason = source.Reason;
        }
    }
}
