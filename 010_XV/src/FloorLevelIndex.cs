// Written for the build: the slots of XVDataMHCalc.FinishedSF (two slots) that XVDataMH names;
// no version of the enum is in the tree.
namespace XV
{
    /// <summary>Slot 0 holds the above-grade (one-story) finished SF, slot 1 the finished basement SF.</summary>
    public enum FloorLevelIndex
    {
        OneStory = 0,
        FinBasement = 1
    }
}
