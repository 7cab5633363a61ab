/*
 * Selection entry for a report template that defaults to a user template with an empty
 * description. It also checks that a template name is non-empty and made only of ASCII letters,
 * digits, underscores and hyphens.
 */
using System.Text.RegularExpressions;
using Core.Data;
using Core.Data.Res;

namespace Core.Interface.ITables
{
  public class ReportTemplateSelectionItem
  {
    #region Public Properties

    public ReportTemplateSelectionItem()
    {
      Type = TemplateTypeEnum.User;
      Desc = string.Empty;
    }

    public string Name { get; set; }
    public TemplateTypeEnum Type { get; set; }
    public string Desc { get; set; }
    public bool Permanent { get; set; }

    #endregion

    #region Public Functions

    public static bool ValidateName(string name, ref string reason)
    {
      // On failure the reason is written through the ref parameter; on success it is left
      // unchanged.
      if (string.IsNullOrEmpty(name))
      {
        reason = RS.CITAB_EMPTY_REPORT;
        return false;
      }

      Regex nameRegex = new Regex("^[a-zA-Z0-9_-]+$");
      Match regexMatch = nameRegex.Match(name);
      if (!regexMatch.Success)
      {
        reason = RS.CITAB_INVALID_NAME;
        return false;
      }

      return true;
    }

    #endregion
  }
}
