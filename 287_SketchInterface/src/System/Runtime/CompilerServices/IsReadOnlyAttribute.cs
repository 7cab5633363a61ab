/*
 * Declares an empty marker attribute whose only meaning is its presence in metadata.
 */
namespace System.Runtime.CompilerServices
{
  /// <summary>
  /// The target list lets it mark types, members, parameters, return values and modules.
  /// </summary>
  [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Delegate | AttributeTargets.Module | AttributeTargets.ReturnValue | AttributeTargets.Event | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
  internal sealed class IsReadOnlyAttribute : Attribute
  {
    public IsReadOnlyAttribute()
    {
    }
  }
}
