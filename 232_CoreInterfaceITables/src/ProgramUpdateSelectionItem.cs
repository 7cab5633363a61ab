/*
 * Plain record pairing a program update type with a numeric id.
 */
namespace Core.Interface.ITables
{
  public class ProgramUpdateSelectionItem
  {
    public ProgramUpdateTypeEnum Type { get; set; }
    public int Id { get; set; }
  }
}
