/*
 * Report definition selection entry extended with its report document.
 */
using Core.Data;

namespace Core.Interface.ITables
{
  public class ReportDefinitionRec : ReportDefinitionSelectionItem
  {
    #region Public Properties

    public ReportDoc Doc { get; set; }

    #endregion
  }
}
