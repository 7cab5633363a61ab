/*
 * Holds literal text, storing null as empty, and HTML-encodes it for HTML output.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace Core.Busi.SollaTro
{
  public class NotificationText : NotificationObjectBase
  {
    #region Instance Constructor/Destructor

    public NotificationText(String text)
    {
      Text = text ?? String.Empty;
    }

    #endregion

    #region Public Properties

    public String Text { get; private set; }

    #endregion

    #region Public Methods

    public override void GetHtml(StringBuilder result)
    {
      result.Append(HttpUtility.HtmlEncode(Text));
    }

    public override void GetPlainText(StringBuilder result)
    {
      // Plain text decodes entities instead, so a stored "&amp;" prints as "&".
      result.Append(HttpUtility.HtmlDecode(Text));
    }

    #endregion
  }
}
