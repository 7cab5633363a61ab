/*
 * Exposes the state a merge between a source and a target PL reads and updates: two read-only
 * option flags, both PL names, and settable slots for each kind of comparison result and the merge
 * info.
 */
namespace Ixrerio.MP.PLCompareMerge.Presenter {
    using Ixrerio.Busi.PL;

    public interface IMergeProgressInfo {
        bool MergeAllCustomGraphics { get; }
        bool CompareSalesTaxes { get; }

        PLCompareBurdenResults CompareBurdenResults { get; set; }
        PLCompareComponentResults CompareComponentResults { get; set; }
        PLCompareSupportingEventResults CompareSupEvResults { get; set; }
        PLCompareAllItemResults CompareItemResults { get; set; }
        PLCompareAllLaborMinimumResults CompareAllLaborMinimumResults { get; set; }
        PLCompareMergeInfo CompareMergeInfo { get; set; }
        string SourcePLName { get; }
        string TargetPLName { get; }
    }
}
