/*
 * Wraps its children in a paragraph: a p tag with optional inline font styles in HTML, and the
 * children followed by a blank line in plain text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Sys;

namespace Core.Busi.SollaTro
{
  public class NotificationParagraph : NotificationObjectBase
  {
    #region Instance Constructor/Destructor

    public NotificationParagraph([NotNull] params INotificationObject[] children)
    {
      InternalChildren.AddRange(children);
    }

    #endregion

    #region Public Properties

    public String FontSize { get; set; }

    public String FontFamily { get; set; }

    #endregion

    #region Public Methods

    public override void GetHtml(StringBuilder result)
    {
      String fs = null;
      String fse = null;
      if (!String.IsNullOrEmpty(FontSize))
      {
        fs = "font-size:";
        fse = ";";
      }

      String ff = null;
      String ffe = null;
      if (!String.IsNullOrEmpty(FontFamily))
      {
        ff = "font-family:";
        ffe = ";";
      }

      result.Append("<p");

      // Unset parts format as empty, so FontSize "14px" alone gives "font-size:14px;". With
      // neither set, the style string is empty and a plain <p> is written.
      String style = String.Format("{0}{1}{2}{3}{4}{5}", fs, FontSize, fse, ff, FontFamily, ffe);

      if (!String.IsNullOrEmpty(style))
      {
        result.Append(" style='");
        result.Append(style);
        result.Append("'");
      }

      result.Append(">");

      base.GetHtml(result);

      result.Append("</p>");
    }

    public override void GetPlainText(StringBuilder result)
    {
      base.GetPlainText(result);

      // The two line breaks end the paragraph's last line and then leave a blank line.
      result.AppendLine();
      result.AppendLine();
    }

    #endregion
  }
}
