/*
 * Formats a claim representative's contact details from a ClaimRepDoc, either as an HTML table or
 * as labelled plain-text lines, and skips each field that is empty. The HTML path builds two lists
 * of row fragments, with name, position, company and address on the left and phone and e-mail on
 * the right, then joins them by index into table rows. Both paths read only the document held in
 * ClaimRepDoc, and each format builds the address with its own helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Data.Res;
using Core.Data.SollaTro;
using Core.Sys;
using System.Web;

namespace Core.Busi.SollaTro
{
  public class NotificationClaimRepInfo : NotificationObjectBase
  {
    #region Instance Constructor/Destructor

    public NotificationClaimRepInfo(ClaimRepDoc claimRepDoc)
    {
      // A null argument becomes an empty document, so the render methods can read fields without
      // null checks and simply output nothing.
      ClaimRepDoc = claimRepDoc ?? new ClaimRepDoc();
    }

    #endregion

    #region Public Properties

    [NotNull]
    public ClaimRepDoc ClaimRepDoc { get; private set; }

    #endregion

    #region Public Methods

    public override void GetHtml(StringBuilder result)
    {
      // Each left entry opens a row with label, spacer and value cells, and each right entry adds
      // a spacer, label and value and closes the row. Pairing them by index puts phone beside name
      // and e-mail beside position when all fields are set.
      List<String> left = new List<String>();
      List<String> right = new List<String>();

      String addressInfo = BuildHtmlAddressInfo();

      if (!String.IsNullOrEmpty(ClaimRepDoc.Name))
      {
        left.Add(
          "<tr><td align='right' valign='top'>" +
          RS.IDS_ESTIMATOR + 
          ":</td><td valign='top' width='15px'/><td valign='top'>" + HttpUtility.HtmlEncode(ClaimRepDoc.Name) +
          "</td>");
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Position))
      {
        left.Add(
          "<tr><td align='right' valign='top'>" +
          RS.IDS_POSITION + 
          ":</td><td valign='top' width='15px'/><td valign='top'>" + HttpUtility.HtmlEncode(ClaimRepDoc.Position) +
          "</td>");
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Company))
      {
        left.Add(
          "<tr><td align='right' valign='top'>" +
          RS.IDS_COMPANY + 
          ":</td><td valign='top' width='15px'/><td valign='top'>" + HttpUtility.HtmlEncode(ClaimRepDoc.Company) +
          "</td>");
      }

      if (!String.IsNullOrEmpty(addressInfo))
      {
        // addressInfo is not encoded again here, because BuildHtmlAddressInfo has already encoded
        // each part and inserted its own <br /> tags.
        left.Add(
          "<tr><td align='right' valign='top'>" +
          RS.IDS_ADDRESS + 
          ":</td><td valign='top' width='15px'/><td valign='top'>" + addressInfo +
          "</td>");
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Phone))
      {
        right.Add(
          "<td width='75px'/><td align='right' valign='top'>" +
          RS.IDS_PHONE + 
          ":</td><td valign='top' width='15px'/><td valign='top'>" + HttpUtility.HtmlEncode(ClaimRepDoc.Phone) +
          "</td></tr>");
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Email))
      {
        right.Add(
          "<td width='75px'/><td align='right' valign='top'>" +
          RS.IDS_E_DASH_MAIL + 
          ":</td><td valign='top' width='15px'/><td valign='top'>" + HttpUtility.HtmlEncode(ClaimRepDoc.Email) +
          "</td></tr>");
      }

      // When every field is empty nothing at all is written, not even an empty table.
      if (left.Count > 0 || right.Count > 0)
      {
        result.Append("<p><table style='font-size:");
        // GetFontSize(-1) yields 14px, one step below the 16px standard.
        result.Append(this.GetFontSize(-1));
        result.Append(";line-height:100%'>");

        // Rows run to the length of the longer list and a missing side is padded. For example,
        // name, company and address with only phone give three rows: name beside phone, then
        // company and then address, each followed by a bare </tr>.
        Int32 count = Math.Max(left.Count, right.Count);

        for (Int32 i = 0; i < count; i++)
        {
          result.Append(
            left.Count > i ? left[i] : "<tr><td align='right' valign='top'></td><td valign='top' width='15px'/><td valign='top'></td>");
          result.Append(
            right.Count > i ? right[i] : "</tr>");
        }

        result.Append("</table></p>");
      }
    }

    public override void GetPlainText(StringBuilder result)
    {
      // Each present field becomes a "label: value" line followed by a blank line, in the same
      // order as the HTML cells.
      if (!String.IsNullOrEmpty(ClaimRepDoc.Name))
      {
        result.AppendFormat("{0}: {1}", RS.IDS_ESTIMATOR, ClaimRepDoc.Name);
        result.AppendLine();
        result.AppendLine();
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Position))
      {
        result.AppendFormat("{0}: {1}", RS.IDS_POSITION, ClaimRepDoc.Position);
        result.AppendLine();
        result.AppendLine();
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Company))
      {
        result.AppendFormat("{0}: {1}", RS.IDS_COMPANY, ClaimRepDoc.Company);
        result.AppendLine();
        result.AppendLine();
      }

      String addressInfo = BuildPlainTextAddressInfo();

      if (!String.IsNullOrEmpty(addressInfo))
      {
        // The address label stands on its own line, and the tab-indented address lines follow
        // beneath it.
        result.AppendFormat("{0}:\r\n{1}", RS.IDS_ADDRESS, addressInfo);
        result.AppendLine();
        result.AppendLine();
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Phone))
      {
        result.AppendFormat("{0}: {1}", RS.IDS_PHONE, ClaimRepDoc.Phone);
        result.AppendLine();
        result.AppendLine();
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Email))
      {
        result.AppendFormat("{0}: {1}", RS.IDS_E_DASH_MAIL, ClaimRepDoc.Email);
        result.AppendLine();
        result.AppendLine();
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Builds the street lines separated by &lt;br /&gt;, then "City, State, Country PostalCode",
    /// HTML-encoding every part. With only Street1, City and PostalCode set, this gives
    /// street&lt;br /&gt;city, a space and the code. City is appended unconditionally. When City
    /// and every other part are empty the result is empty, and the address row is skipped.
    /// </summary>
    private String BuildHtmlAddressInfo()
    {
      StringBuilder result = new StringBuilder();

      if (!String.IsNullOrEmpty(ClaimRepDoc.Street1))
      {
        result.Append(HttpUtility.HtmlEncode(ClaimRepDoc.Street1));
        result.Append("<br />");
      }
      
      if (!String.IsNullOrEmpty(ClaimRepDoc.Street2))
      {
        result.Append(HttpUtility.HtmlEncode(ClaimRepDoc.Street2));
        result.Append("<br />");
      }

      result.Append(HttpUtility.HtmlEncode(ClaimRepDoc.City));

      if (!String.IsNullOrEmpty(ClaimRepDoc.State))
      {
        result.Append(", ");
        result.Append(HttpUtility.HtmlEncode(ClaimRepDoc.State));
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Country))
      {
        result.Append(", ");
        result.Append(HttpUtility.HtmlEncode(ClaimRepDoc.Country));
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.PostalCode))
      {
        result.Append(" ");
        result.Append(HttpUtility.HtmlEncode(ClaimRepDoc.PostalCode));
      }

      return result.ToString();
    }

    /// <summary>
    /// Uses the same layout as the HTML address, but each line starts with a tab and ends with a
    /// line break. The final TrimEnd matters: with every part empty only a lone tab remains, which
    /// trims to an empty string, so GetPlainText omits the address section.
    /// </summary>
    private String BuildPlainTextAddressInfo()
    {
      StringBuilder result = new StringBuilder();

      if (!String.IsNullOrEmpty(ClaimRepDoc.Street1))
      {
        result.AppendFormat("\t{0}", ClaimRepDoc.Street1);
        result.AppendLine();
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Street2))
      {
        result.AppendFormat("\t{0}", ClaimRepDoc.Street2);
        result.AppendLine();
      }

      result.AppendFormat("\t{0}", ClaimRepDoc.City);

      if (!String.IsNullOrEmpty(ClaimRepDoc.State))
      {
        result.Append(", ");
        result.Append(ClaimRepDoc.State);
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.Country))
      {
        result.Append(", ");
        result.Append(ClaimRepDoc.Country);
      }

      if (!String.IsNullOrEmpty(ClaimRepDoc.PostalCode))
      {
        result.Append(" ");
        result.Append(ClaimRepDoc.PostalCode);
      }

      return result.ToString().TrimEnd();
    }

    #endregion
  }
}
