namespace Ixrerio.Interface.ITables
{
  /// <summary>Indicated user Company names can be sorted by when retrieived from the database.</summary>
  public enum CompanyOrderByEnum
  {
    /// <summary>The user has chosen to sort Companies by the Name.</summary>
    Name,
    /// <summary>The user has chosen to sort Companies by the Company Code.</summary>
    Code,
    // Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
    EmailAscending,
  }
}
