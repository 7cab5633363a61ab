/*
 * Carries one grouping's name, ID and whether its own item list is non-empty.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    public class GroupingData
    {
        public string GroupingName { get; set; }

        public int GroupingId { get; set; }

        public bool GroupingHasItems { get; set; }
    }
}
