#pragma warning disable

using System;
using System.ComponentModel;

namespace Microsoft.CodeAnalysis {
    /// <summary>
    /// Indicates that a type and all derived types should be embedded into the consuming assembly.
    /// </summary>
    [AttributeUsage((AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Delegate), AllowMultiple = false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class EmbeddedAttribute : Attribute {
    }
}

#pragma warning restore
