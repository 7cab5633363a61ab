using System;

namespace Core.Sys.NoRes
{
    /// <summary>
    /// Marks a member that uses no resource strings (what it compares or returns is not shown to the user).
    /// A marker only, like <see cref="NotNullAttribute"/>; Ixrerio.MP.Print's print-selection helpers carry it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public sealed class NoResAttribute : Attribute
    {
    }
}
