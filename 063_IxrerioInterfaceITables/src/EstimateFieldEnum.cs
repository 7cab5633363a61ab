using System;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Fields of an estimate record that can be requested.
    /// </summary>
    [Flags]
    public enum EstimateFieldEnum
    {
        /// <summary>
        /// Flags values are powers of two so callers can combine them, such as 3 for key and
        /// project ID.
        /// </summary>
        PrimaryKey = 1,
        ProjectID = 2,
        FullRecord = 4
    }
}
