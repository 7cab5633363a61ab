using System;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// Marks an enum whose values are offered to XAML (for lists and converters); it carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, Inherited = false)]
    public sealed class XamlGenerateEnumAttribute : Attribute
    {
    }
}
