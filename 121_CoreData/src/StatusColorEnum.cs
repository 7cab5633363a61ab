namespace Core.Data
{
    /// <summary>
    /// An enumeration that defines the status colors of an estimate.
    /// </summary>
    [System.Flags]
    public enum StatusColorEnum
    {
        /// <summary>
        /// None is 1 rather than 0, so it is a set bit of its own, and a zero value means no
        /// status.
        /// </summary>
        None = 1,
        /// <summary>
        /// Defines the second least priority status.
        /// </summary>
        AdditionalInformationRequested = 2,

        /// <summary>
        /// Defines the second highest priority status and defines a distributed estimate.
        /// </summary>
        Distributed = 4,

        /// <summary>
        /// Defines the second highest priority status.
        /// </summary>
        ZeroTotal = 8,

        /// <summary>
        /// Defines the second highest priority status.
        /// </summary>
        Uncategorized = 16,

        /// <summary>
        /// Defines the second highest priority status.
        /// </summary>
        Custom1 = 32,

        /// <summary>
        /// Defines the second highest priority status. 
        /// </summary>
        Custom2 = 64,

        /// <summary>
        /// Defines the second highest priority status
        /// </summary>
        Custom3 = 128,

        /// <summary>
        /// Defines the highest priority status
        /// </summary>
        Custom4 = 256,

        // Named by 142 (Ixrerio.MP.EWD: the inventory grid's status column, where it means no status flag set), which no version of the enum held; added at the end, no number moved.
        Valid = 0,
     };
}
