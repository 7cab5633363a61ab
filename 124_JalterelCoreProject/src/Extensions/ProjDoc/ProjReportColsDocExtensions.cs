/*
 * Maintains a project's list of report entries: full copies into dest, pruning of older reports
 * and the next report ID.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Linq;
    using Project.ProjDoc;

    public static class ProjReportColsDocExtensions
    {
        public static void CopyTo(this IProjReportColsDoc source, IProjReportColsDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var itemCopy = dest.CreateItem();
                item.CopyTo(itemCopy);
                dest.Items.Add(itemCopy);
            }
        }

        public static void RemovePrevNotNeededReports(this IProjReportColsDoc self, int id)
        {
            // Walks from the end, so removing an item does not shift the items still to be
            // checked.
            for (var i = self.Items.Count - 1; i >= 0; i--)
            {
                var doc = self.Items[i];

                // remove all reports whose report id is lower than the given id, however, PDF will never be removed
                if (id > doc.ReportID && doc.Name != "PDF")
                {
                    self.Items.Remove(doc);
                }
            }
        }

        /// <summary>
        /// Returns one above the highest ReportID, or 1 when the list is empty: IDs 2 and 5 give 6.
        /// </summary>
        public static int GetNextAvailID(this IProjReportColsDoc self)
        {
            return self.Items.Count == 0 ? 1 : self.Items.Max(x => x.ReportID) + 1;
        }
    }
}
