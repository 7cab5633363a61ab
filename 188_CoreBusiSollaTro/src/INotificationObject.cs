/*
 * Defines a renderable notification node that yields HTML or plain text, either as a string or
 * appended to a caller's builder, and exposes child nodes and images.
 */
using System.Collections.Generic;
using System.Text;
using Core.Sys;

namespace Core.Busi.SollaTro
{
    public interface INotificationObject
    {
        string GetHtml();

        void GetHtml([NotNull] StringBuilder result);

        string GetPlainText();

        void GetPlainText([NotNull] StringBuilder result);

        void GetImages(IList<NotificationImage> images);

        IList<INotificationObject> Children { get; }

        IList<NotificationImage> Images { get; }
    }
}
