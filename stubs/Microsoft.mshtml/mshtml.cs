// A stand-in for the MSHTML interop assembly (Microsoft.mshtml), written for this project from the
// calls in 053_IdentityModelWPF: only the members those calls use. The HTML document behind these
// interfaces is the one the WPF WebBrowser control hosts; it is not here.
using System.Collections;

namespace mshtml
{
    public interface IHTMLElement
    {
        object getAttribute(string strAttributeName, int lFlags = 0);
    }

    public interface IHTMLElementCollection : IEnumerable
    {
    }

    public interface IHTMLDocument3
    {
        IHTMLElementCollection getElementsByTagName(string name);
    }
}
