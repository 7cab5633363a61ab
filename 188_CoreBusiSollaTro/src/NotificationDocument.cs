/*
 * Wraps its child objects in a complete XHTML page with a UTF-8 content type and a margined body
 * in the formal serif font. Plain text is inherited unchanged and just concatenates the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Sys;

namespace Core.Busi.SollaTro
{
  public class NotificationDocument : NotificationObjectBase
  {
    public NotificationDocument(params INotificationObject[] notificationObjects)
    {
      // A null array becomes empty, so the document still renders its page shell.
      InternalChildren.AddRange(notificationObjects ?? new INotificationObject[] {});
    }

    public override void GetHtml([NotNull] StringBuilder result)
    {
      result.Append(
        "<!DOCTYPE html PUBLIC \" -//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
      result.Append(
        "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head>");
      
      result.Append(
        "<body style='margin:50px 30px 50px 30px;font-family:" + FONT_FAMILY_FORMAL + ";line-height:110%'>");

      base.GetHtml(result);

      result.Append("</body></html>");
    }
  }
}
