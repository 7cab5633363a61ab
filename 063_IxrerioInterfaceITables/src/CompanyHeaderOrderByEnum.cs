namespace Ixrerio.Interface.ITables
{
  /// <summary>Indicated user Company names can be sorted by when retrieived from the database.</summary>
  public enum CompanyHeaderOrderByEnum
  {
    /// <summary>The user has chosen to sort Company Headers by the Profile Code.</summary>
    Profile,
    /// <summary>The user has chosen to sort Company Headers by the Name.</summary>
    Name,
    /// <summary>The user has chosen to sort Company Headers by the Company Code.</summary>
    Code
  }
}
