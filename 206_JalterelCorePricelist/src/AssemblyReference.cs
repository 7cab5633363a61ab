/*
 * Holds a component code, a yield value and a supporting-event number. Equality compares the
 * values of all three fields, so two instances that match on every field are equal, hash alike and
 * compare == to each other.
 */
using System;
using System.Runtime.Serialization;

namespace Jalterel.Core.Pricelist
{
  public class AssemblyReference : IEquatable<AssemblyReference>
  {
    public AssemblyReference() { }

    public AssemblyReference(int componentCode, double directYield, int supportingEvent = 0)
    {
      Component = componentCode;
      DirectYield = directYield;
      SupportingEvent = supportingEvent;
    }

    public AssemblyReference(AssemblyReference peer)
    {
      Component = peer.Component;
      DirectYield = peer.DirectYield;
      SupportingEvent = peer.SupportingEvent;
    }

    [DataMember]
    public int Component { get; set; }

    [DataMember]
    public double DirectYield { get; set; }

    [DataMember]
    public int SupportingEvent { get; set; }

    /// <summary>
    /// DirectYield is compared with exact double equality, so two values that differ only by
    /// rounding error are unequal.
    /// </summary>
    public bool Equals(AssemblyReference other)
    {
      if (other == null)
        return false;
      return Component == other.Component && DirectYield == other.DirectYield && SupportingEvent == other.SupportingEvent;
    }

    public override bool Equals(object obj) => Equals(obj as AssemblyReference);

    /// <summary>
    /// The casts to object stop these null checks from calling this operator again. Two nulls are
    /// equal, and a null left side against a non-null right side is unequal.
    /// </summary>
    public static bool operator ==(AssemblyReference first, AssemblyReference second) => (object)first == null && (object)second == null || (object)first != null && first.Equals(second);

    public static bool operator !=(AssemblyReference first, AssemblyReference second) => !(first == second);

    public override int GetHashCode() => Component.GetHashCode() ^ DirectYield.GetHashCode() ^ SupportingEvent.GetHashCode();
  }
}
