/*
 * Container element tagged SSO_CLIENTS that holds SSOClientDoc children; it can stand alone or be
 * attached beneath a parent document.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data.EnvironmentConfig
{
    public class SSOClientsDoc : XactDocContainer<SSOClientDoc>
    {
        private static readonly XMLTag TagId = XMLTagStrings.GetTag("SSO_CLIENTS");

        public SSOClientsDoc() : base(TagId) { }
        public SSOClientsDoc(XactDoc parent) : base(parent, TagId) { }
    }
}
