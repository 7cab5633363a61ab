/*
 * Holds a ready-made HTML fragment, which it emits as is, and reduces it to plain text through a
 * chain of regex substitutions.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Web;
using Core.Sys;

namespace Core.Busi.SollaTro
{
  public class NotificationHtml : NotificationObjectBase
  {
    #region Instance Constructor/Destructor

    public NotificationHtml(String html)
    {
      Html = html ?? String.Empty;
    }

    #endregion

    #region Public Properties

    [NotNull]
    public String Html { get; private set; }

    #endregion

    #region Public Methods

    public override void GetHtml(StringBuilder result)
    {
      result.Append(Html);
    }

    public override void GetPlainText(StringBuilder result)
    {
      // Order matters here. &nbsp; becomes a space, <br> variants become one newline, <p> is
      // dropped and </p> becomes two newlines. Only then are all remaining tags stripped, because
      // that step would otherwise remove the breaks without a trace. Entities are decoded last, so
      // "<p>A<br/>B</p>" becomes A, a newline, B and two newlines.
      String formatted = ReplaceSpaces(Html);
      formatted = String.IsNullOrEmpty(formatted) ? String.Empty : ReplaceBRs(formatted);
      formatted = String.IsNullOrEmpty(formatted) ? String.Empty : ReplacePs(formatted);
      formatted = String.IsNullOrEmpty(formatted) ? String.Empty : ReplaceMiscTags(formatted);

      result.Append(HttpUtility.HtmlDecode(formatted));
    }

    #endregion

    #region Private Methods

    private static String ReplaceSpaces([NotNull] String input)
    {
      Regex spaceRegex = new Regex("&nbsp;");

      return spaceRegex.Replace(input, " ");
    }

    private static String ReplaceBRs([NotNull] String input)
    {
      Regex brRegex = new Regex("\\<\\s*br\\s*(/\\s*)?\\>", RegexOptions.IgnoreCase);

      return brRegex.Replace(input, Environment.NewLine);
    }

    private static String ReplacePs([NotNull] String input)
    {
      // Only a bare <p> matches here; a <p> with attributes is removed by ReplaceMiscTags instead.
      Regex pStartRegex = new Regex("\\<\\s*p\\s*\\>", RegexOptions.IgnoreCase);
      Regex pEndRegex = new Regex("\\<\\s*/\\s*p\\s*\\>", RegexOptions.IgnoreCase);

      String doubleNewLine = String.Format("{0}{0}", Environment.NewLine);

      return pEndRegex.Replace(pStartRegex.Replace(input, String.Empty), doubleNewLine);
    }

    private static String ReplaceMiscTags([NotNull] String input)
    {
      Regex miscTagRegex = new Regex("\\<[^>]*\\>");

      return miscTagRegex.Replace(input, String.Empty);
    }

    #endregion
  }
}
