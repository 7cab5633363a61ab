using System;

namespace Core.Busi.SmartObjects
{
    /// <summary>
    /// Flags for reserved options
    /// </summary>
    [Flags]
    public enum ReservedOption
    {
        No = 0x0000,          // No
        Yes = 0x1000,        // Yes
        /// <summary>
        /// Mask spans two bits, so test with (value &amp; Mask) == Yes.
        /// </summary>
        Mask = 0x3000        // Mask bit
    }
}
