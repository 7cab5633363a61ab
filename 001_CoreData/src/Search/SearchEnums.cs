/*
 * Declares search options: what a PL search covers, and which MIL statuses it includes.
 */
namespace Core.Data.Search
{
  public enum PLSearchType
  {
    StructuralAndContents,
    StructuralOnly,
    ContentsOnly
  }  
    
  public enum MILStatusEnum
  {
    Active,
    Retired,
    Both
  }
}
