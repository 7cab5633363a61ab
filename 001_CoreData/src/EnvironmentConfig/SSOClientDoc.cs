/*
 * Wraps an XML element tagged SSO_CLIENT as a contained document. The constructor hands that tag
 * to the XactDocContained base, and every tag field is resolved once per type through
 * XMLTagStrings.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public class SSOClientDoc : XactDocContained
    {
        private static readonly XMLTag TagId = XMLTagStrings.GetTag("SSO_CLIENT");
        private static readonly XMLTag AttrId = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ClientSecretTag = XMLTagStrings.GetTag("clientSecret");
        private static readonly XMLTag ClientIdTag = XMLTagStrings.GetTag("clientId");
        private static readonly XMLTag RedirectUrlsTag = XMLTagStrings.GetTag("redirectUrls");
        private static readonly XMLTag PortlessRedirectUrlTag = XMLTagStrings.GetTag("portlessRedirectUrl");

        #region Public Methods

        public SSOClientDoc()
            : base(TagId) { }

        #endregion
    }


}
