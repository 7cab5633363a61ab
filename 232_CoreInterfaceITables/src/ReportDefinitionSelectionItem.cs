/*
 * Holds a report definition's name and description as settable properties.
 */
namespace Core.Interface.ITables
{
  public class ReportDefinitionSelectionItem
  {
    #region Public Properties

    public string Name { get; set; }
    public string Desc { get; set; }

    #endregion
  }
}
