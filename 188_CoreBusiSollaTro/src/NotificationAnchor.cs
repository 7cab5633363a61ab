/*
 * Renders its child notification objects as one hyperlink: the HTML form wraps them in an anchor
 * tag with the encoded Href in a single-quoted attribute, and the plain-text form prints them
 * followed by the target.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Core.Sys;

namespace Core.Busi.SollaTro
{
  public class NotificationAnchor : NotificationObjectBase
  {
    #region Instance Constructor/Destructor

    public NotificationAnchor([NotNull] params INotificationObject[] children)
    {
      InternalChildren.AddRange(children);
    }

    #endregion

    #region Public Properties

    public String Href { get; set; }

    #endregion

    #region Public Methods

    public override void GetHtml(StringBuilder result)
    {
      result.AppendFormat("<a href='{0}'>", HttpUtility.HtmlEncode(Href));

      base.GetHtml(result);

      result.Append("</a>");
    }

    public override void GetPlainText(StringBuilder result)
    {
      base.GetPlainText(result);

      // Href is appended raw after a colon, so a child text of "Open" with Href x yields "Open:
      // x".
      result.AppendFormat(": {0}", Href);
    }

    #endregion
  }
}
