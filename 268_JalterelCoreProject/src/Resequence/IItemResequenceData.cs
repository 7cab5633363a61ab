/*
 * A resequencing entry that pairs an item with its labor minimum; only LineNumber can be changed.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Resequence
{
    public interface IItemResequenceData
    {
        IItemDoc Item { get; }
        IMinimumDoc LaborMinimum { get; }
        int LineNumber { get; set; }
        bool IsLaborMinimum { get; }
    }
}
