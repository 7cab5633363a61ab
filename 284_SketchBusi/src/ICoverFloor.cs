/*
 * Floor-covering algorithm: material groups are set, Execute runs it, and replacement totals are
 * read per group, optionally for a stair.
 */
namespace Sketch.Busi
{
    public interface ICoverFloor : IAlgorithm
    {
        bool Execute(bool forceShowManualCutsModifiedTip);

        void SetMaterialGroups(MaterialGroups groups);
        double GetFlooringReplaceTotalsByGroup(string grpID);
        double GetFlooringReplaceTotalsByGroup(string grpID, StairSections stair);
    }
}
