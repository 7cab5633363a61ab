using System;

namespace Core.Sys.NoRes
{
    /// <summary>
    /// Marks a member, parameter or return value that is never null. Only a marker for readers and
    /// code analysis: nothing checks it at run time. The optional text names what it speaks of.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public sealed class NotNullAttribute : Attribute
    {
        public NotNullAttribute()
        {
        }

        public NotNullAttribute(string name)
        {
        }
    }

    /// <summary>
    /// Marks a member, parameter or return value that may be null, so callers check it first. A
    /// marker only, like <see cref="NotNullAttribute"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public sealed class CanBeNullAttribute : Attribute
    {
        public CanBeNullAttribute()
        {
        }

        public CanBeNullAttribute(string reason)
        {
        }
    }
}
