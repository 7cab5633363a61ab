/*
 * Emits a line break, which is a <br /> tag in HTML and a newline in plain text.
 */
using System.Text;

namespace Core.Busi.SollaTro
{
  public class NotificationLineBreak : NotificationObjectBase
  {
    #region Public Methods

    public override void GetHtml(StringBuilder result)
    {
      result.Append("<br />");
    }

    public override void GetPlainText(StringBuilder result)
    {
      result.AppendLine();
    }

    #endregion
  }
}
