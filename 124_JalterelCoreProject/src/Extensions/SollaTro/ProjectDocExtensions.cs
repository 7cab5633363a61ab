/*
 * Copies a whole project document onto another. The version is assigned first. Project info and
 * the inventory, additional info, reports and receipts histories are then each rebuilt through
 * their own CopyTo methods, and finally the last smart object names and the WasManuallySent flag
 * are copied.
 */
namespace Jalterel.Core.Project.Extensions.SollaTro
{
    // Inside the namespace, so the SollaTro documents win over Jalterel.Core.Project's.
    using Jalterel.Core.Project.SollaTro;

    public static class ProjectDocExtensions
    {
        public static void CopyTo(this IProjectDoc source, IProjectDoc dest)
        {
            dest.DocVersion = source.DocVersion;

            source.ProjectInfo.CopyTo(dest.ProjectInfo);
            source.InventoryHistory.CopyTo(dest.InventoryHistory);
            source.AdditionalInfoHistory.CopyTo(dest.AdditionalInfoHistory);
            source.ReportsHistory.CopyTo(dest.ReportsHistory);
            source.ReceiptsHistory.CopyTo(dest.ReceiptsHistory);

            dest.LastReceiptSmartObjectName = source.LastReceiptSmartObjectName;
            dest.LastReportSmartObjectName = source.LastReportSmartObjectName;
            dest.WasManuallySent = source.WasManuallySent;
        }
    }
}
