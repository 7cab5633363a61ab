namespace Jalterel.Core.Project
{
    /// <summary>
    /// Single-bit Flags values 0x1 to 0x8 that can be combined. None (0) means nothing is paid.
    /// </summary>
    [System.FlagsAttribute]
    public enum PTPayTypeFlags
    {
        None = 0x0,
        ACV = 0x01, // Pay for both acv and supp
        Supplement = 0x02, // PreviouslyPaid and supp
        Deferred = 0x04, // PayForDeferred
        PrintSupp = 0x08 // pay for both acv and supp and print supp file
    }
}
