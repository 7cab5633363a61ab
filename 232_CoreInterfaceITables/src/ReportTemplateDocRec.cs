/*
 * Template selection entry carrying its report document, plus a column-name string.
 */
using Core.Data;

namespace Core.Interface.ITables
{
  public class ReportTemplateDocRec : ReportTemplateSelectionItem
  {
    #region Public Properties

    public ReportDoc Doc { get; set; }

    #endregion

    public static string COLUMN_NAME = "name";
  }
}
