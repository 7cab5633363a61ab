namespace Ixrerio.Data
{
    /// <summary>
    /// Text limits of Ixrerio's own listings. Written from its callers (027's bid comparison dump,
    /// BidCompItem and BidCompCategory), as no version of the class is in the tree; the length is the
    /// one 124's newer copy of the same dump writes (a 50-character description column).
    /// Core.Data.Limits holds the database field lengths.
    /// </summary>
    public static class Limits
    {
        /// <summary>
        /// Width of the description column; longer descriptions are cut to it.
        /// </summary>
        public const int MAX_DESC_LENGTH = 50;
    }
}
