/*
 * Renders a company letterhead made of an optional logo image, a bold underlined name and
 * multi-line info text. The constructor turns the logo bytes into a NotificationImage child and
 * takes its id from a counter that the caller shares across the notification. GetHtml then lays
 * the parts out in a full-width table and tracks whether the table and the current row are open,
 * so each tag is closed once. The plain-text form prints only the name and the info, with line
 * endings normalised.
 */
using System;
using System.Text;
using Core.Data.Res;
using Core.Data.SollaTro;
using Core.Sys;
using System.Web;

namespace Core.Busi.SollaTro
{
  public class NotificationCompanyHeader : NotificationObjectBase
  {
    #region Fields

    private readonly NotificationImage _logo;

    #endregion

    #region Instance Constructor/Destructor

    /// <summary>
    /// currentImageId is passed by ref and post-incremented, so the logo takes the current value
    /// and the caller's counter moves on, which keeps ids distinct for later images.
    /// </summary>
    public NotificationCompanyHeader(CompanyHeaderDoc companyHeaderDoc, ref Int32 currentImageId, Boolean embeddedImages)
    {
      CompanyHeaderDoc = companyHeaderDoc ?? new CompanyHeaderDoc();

      if (CompanyHeaderDoc.LogoBytes != null && CompanyHeaderDoc.LogoBytes.Length > 0)
      {
        _logo = new NotificationImage(
          CompanyHeaderDoc.LogoBytes,
          CompanyHeaderDoc.LogoExtension,
          currentImageId++,
          RS.IDS_COMPANY_LOGO_PLACEHOLDER(CompanyHeaderDoc.Name),
          CompanyHeaderDoc.LogoTitle,
          embeddedImages)
        {
          Width = CompanyHeaderDoc.LogoWidth + "px",
          Height = CompanyHeaderDoc.LogoHeight + "px"
        };

        // Adding the logo to InternalChildren makes it visible to Images and GetImages. GetHtml
        // and GetPlainText are overridden without calling the base, so the child is not rendered a
        // second time.
        InternalChildren.Add(_logo);
      }
    }

    #endregion

    #region Public Properties

    public CompanyHeaderDoc CompanyHeaderDoc { get; private set; }

    #endregion

    #region Public Methods

    public override void GetHtml(StringBuilder result)
    {
      if (!IsCompanyHeaderEmpty(CompanyHeaderDoc))
      {
        Boolean tableStartedAlready = false;
        Boolean rowStarted = false;

        Boolean hasInfo = !String.IsNullOrEmpty(CompanyHeaderDoc.Info);

        if (_logo != null)
        {
          StartTableHtml(result);
          tableStartedAlready = true;

          StartRowHtml(result);
          rowStarted = true;

          // When info is present the logo cell spans two rows, so the name row and the info row
          // both sit to its right.
          result.AppendFormat(
            "<td {0}valign='top' width='1px' height='1px' style='padding-right:15px'>",
            hasInfo ? "rowspan='2' " : String.Empty);

          _logo.GetHtml(result);

          result.Append("</td>");
        }

        if (!String.IsNullOrEmpty(CompanyHeaderDoc.Name))
        {
          if (!tableStartedAlready)
          {
            StartTableHtml(result);
            tableStartedAlready = true;

            StartRowHtml(result);
          }

          result.AppendFormat(
            "<td valign='bottom' style='font-size:{0};font-weight:bold;padding-bottom:4px;border-bottom-style:solid;border-bottom-width:1px;border-bottom-color:black;border-bottom-width:2px;height:1px'>{1}</td></tr>",
            GetFontSize(1),
            HttpUtility.HtmlEncode(CompanyHeaderDoc.Name));

          // The name cell closes its own row with </tr>, which is why rowStarted is cleared here.
          rowStarted = false;
        }

        if (hasInfo)
        {
          if (!tableStartedAlready)
          {
            StartTableHtml(result);
            tableStartedAlready = true;
          }

          if (rowStarted)
          {
            EndRowHtml(result);
          }

          result.AppendFormat("<tr><td valign='top' style='font-size:{0};line-height:105%;padding-top:6px'>{1}</td></tr>", GetFontSize(-1), ConvertCompanyHeaderInfoToHtml());

          rowStarted = false;
        }

        // The row is still open here only when a logo was written with neither name nor info,
        // which gives a single-cell table.
        if (rowStarted)
        {
          EndRowHtml(result);
        }

        if (tableStartedAlready)
        {
          result.Append("</table>");
        }
      }
    }

    private static void StartTableHtml([NotNull] StringBuilder result)
    {
      result.Append("<table width='100%'>");
    }

    private static void StartRowHtml([NotNull] StringBuilder result)
    {
      result.Append("<tr>");
    }

    private static void EndRowHtml([NotNull] StringBuilder result)
    {
      result.Append("</tr>");
    }

    /// <summary>
    /// Encodes the user text first, then maps line endings to &lt;br /&gt;. The order matters:
    /// replacing bare \n first would turn \r\n into \r&lt;br /&gt; and leave a stray carriage
    /// return, whereas handling \r\n first turns "\r\n\r\n" into two clean breaks.
    /// </summary>
    private String ConvertCompanyHeaderInfoToHtml()
    {
      // convert the input, being user content, to HTML
      String result = HttpUtility.HtmlEncode(CompanyHeaderDoc.Info);

      // convert from newline and carriage return combo to HTML break
      result = result.Replace("\r\n", "<br />");

      // convert from newline and carriage return combo to HTML break
      result = result.Replace("\n\r", "<br />");

      // convert from newline to HTML break (for outlook, which apparently only supports newline)
      return result.Replace("\n", "<br />");
    }

    public override void GetPlainText(StringBuilder result)
    {
      result.AppendLine();

      if (!String.IsNullOrEmpty(CompanyHeaderDoc.Name))
      {
        result.Append(CompanyHeaderDoc.Name);
      }

      if (!String.IsNullOrEmpty(CompanyHeaderDoc.Info))
      {
        result.AppendLine();
        result.Append(ConvertCompanyHeaderInfoToPlainText());
      }
    }

    /// <summary>
    /// Inserts \r before each \n that lacks one. For "a\nb", the \n is found at 1 and \r is
    /// inserted, giving "a\r\nb". currPos is then bumped to 3, so the search resumes after the
    /// shifted \n and ends.
    /// </summary>
    private String ConvertCompanyHeaderInfoToPlainText()
    {
      // convert any newlines to do newline and carriage return combos
      String result = CompanyHeaderDoc.Info;
      Int32 currPos = 0;
      Int32 nlPos = result.IndexOf('\n', currPos);

      currPos = nlPos + 1;

      while (nlPos > -1)
      {
        if (nlPos == 0 || result[nlPos - 1] != '\r')
        {
          result = result.Insert(nlPos, "\r");

          currPos++;
        }

        nlPos = result.IndexOf('\n', currPos);

        currPos = nlPos + 1;
      }

      return result;
    }

    /// <summary>
    /// A null document, or one with no logo bytes, no name and no info, counts as empty, and
    /// GetHtml then writes nothing.
    /// </summary>
    public static Boolean IsCompanyHeaderEmpty(CompanyHeaderDoc companyHeaderDoc)
    {
      return companyHeaderDoc == null ||
             ((companyHeaderDoc.LogoBytes == null || companyHeaderDoc.LogoBytes.Length == 0) &&
              String.IsNullOrEmpty(companyHeaderDoc.Name) &&
              String.IsNullOrEmpty(companyHeaderDoc.Info));
    }

    #endregion
  }
}
