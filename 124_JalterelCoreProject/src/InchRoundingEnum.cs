namespace Jalterel.Core.Project
{
    /// <summary>
    /// Values run from 0 (Whole) to 5 (Foot) by declaration order, so a new member inserted
    /// mid-list renumbers any stored value after it.
    /// </summary>
    public enum InchRoundingEnum
    {
        Whole = 0,
        Half,
        Quarter,
        Eighth,
        Sixteenth,
        Foot,
        // Named by Ixrerio.Busi.PL's ItemDef2 (roof exposure shown rounded up to the whole inch), which no
        // version of the enum held; added at the end, no number moved.
        Ceiling
    }
}
