/*
 * Builds a User element that carries the login attribute and, only when the password is not null
 * or whitespace, the password attribute.
 */
using System.Xml.Linq;

namespace Fendanex.Services.Xid.Models.XElements
{
    /// <summary>
    /// Models login and password XID attributes
    /// </summary>
    internal class XUserCredentials : XElement
    {
        internal XUserCredentials(string username, string password)
            : base(XConstants.User.ElementName)
        {
            Add(new XAttribute(XConstants.User.Username, username));
            // A blank password leaves the attribute out entirely rather than sending it empty.
            if (!string.IsNullOrWhiteSpace(password))
            {
                Add(new XAttribute(XConstants.User.Password, password));
            }
        }
    }
}
