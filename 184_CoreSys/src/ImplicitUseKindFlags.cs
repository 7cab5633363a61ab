using System;

namespace Core.Sys
{
    /// <summary>
    /// Kinds of implicit use of a member.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Combination of all kinds of use.
        /// </summary>
        Default = Access | Assign | Instantiated,

        /// <summary>
        /// Represents Public or private API access
        /// </summary>
        Access = 1,

        /// <summary>
        /// Assigned value not used locally
        /// </summary>
        Assign = 2,

        /// <summary>
        /// Object created by Activator
        /// </summary>
        Instantiated = 4,
    }
}
