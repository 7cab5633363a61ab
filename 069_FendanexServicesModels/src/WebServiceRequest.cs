using System;
using System.Xml.Linq;

namespace Fendanex.Services.Models
{
    /// <summary>
    /// Represents a generic webservice request
    /// </summary>
    public abstract class WebServiceRequest
    {
        private readonly string _rootTag;

        protected WebServiceRequest(string rootTag)
        {
            _rootTag = rootTag;
        }

        protected abstract XElement GetRequestContents();

        /// <summary>
        /// Converts the request into an XML request document
        /// </summary>
        /// <returns>The request as an XML document string</returns>
        public string ToString(int application)
        {
            var requestContent = GetRequestContents();
            // The application id goes on the inner content element, not on the root.
            requestContent.Add(new XAttribute("SubscribingApplication", application));
            var requestContents = new XElement(
                _rootTag,
                new XAttribute("authhash", string.Format("{0:dd}{0:MM}{1}{0:yy}", DateTime.Now, _rootTag)),
                requestContent);
            var xDoc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                requestContents);
            // XDocument.ToString leaves out the declaration, so only the root element is returned.
            return xDoc.ToString();
        }

        /// <summary>
        /// Builds a new response off of the provided XML document
        /// </summary>
        public abstract WebServiceResponse GetResponse(XDocument response);
    }
}
