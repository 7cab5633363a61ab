/*
 * Wraps an XML service reply whose document root carries the given tag, and reads a success flag
 * and a message from either that root or its first child element. Derived responses pass their
 * root tag and the document to the constructor, then read the RootElement and ContentElement it
 * leaves behind.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace Fendanex.Services.Models
{
    /// <summary>
    /// Represents a generic webservice response
    /// </summary>
    [DataContract]
    public abstract class WebServiceResponse
    {
        protected readonly XElement RootElement;
        protected readonly XElement ContentElement;

        [DataMember]
        public readonly bool Success;

        [DataMember]
        public readonly String Message;

        protected WebServiceResponse(string rootTag, XDocument response)
        {
            // Without a tag or a document, or when the document root has a different name, the
            // object stays empty: Success false and Message null.
            if (rootTag == null || response == null)
            {
                return;
            }

            RootElement = response.Element(rootTag);

            if (RootElement == null)
            {
                return;
            }

            ContentElement = RootElement.Elements().FirstOrDefault();

            // The root's status attribute wins, and the first child's is used only when the root
            // has none. A missing status counts as success, so <Reply><Item
            // status="failed"/></Reply> fails but <Reply><Item/></Reply> succeeds.
            var status = (RootElement.Attribute("status") ?? (ContentElement != null ? ContentElement.Attribute("status") : null));
            if (status == null || status.Value.Equals("success", StringComparison.CurrentCultureIgnoreCase))
            {
                Success = true;
            }

            var message =
                (RootElement.Attribute("message") ??
                 (ContentElement != null ? ContentElement.Attribute("message") : null));
            if (message != null)
            {
                Message = message.Value;
            }
        }
    }
}
