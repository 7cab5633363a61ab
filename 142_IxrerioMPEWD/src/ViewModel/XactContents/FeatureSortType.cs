/*
 * Two feature sort orders, Score = 0 and Alphabetical = 1.
 */
namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public enum FeatureSortType
    {
        Score,
        Alphabetical
    }
}
