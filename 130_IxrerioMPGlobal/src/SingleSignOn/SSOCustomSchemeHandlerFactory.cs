/*
 * Answers custom-scheme browser requests: a single sign-on scheme starts a new process with the
 * request URL and returns no resource, while other schemes get an empty HTML handler.
 */
namespace Ixrerio.MP.Global.SingleSignOn
{
    using System;
    using System.Diagnostics;

    using CefSharp;

    using Core.Data;

    /// <summary>
    /// Custom scheme handler for SSO
    /// </summary>
    public class SSOCustomSchemeHandlerFactory : ISchemeHandlerFactory
    {
        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            if (schemeName.Contains(SingleSignOnUtilities.SchemaName))
            {
                // Double quotes in the URL become %22 so the text stays inside the one quoted
                // command-line argument.
                Process.Start($@"{Paths.ExecutingAssemblyPath}\x.exe", $"/single_sign_on \"Browser: {request.Url.Substring(SingleSignOnUtilities.SSORedirect.Length + 2).Replace("\"", "%22")}\"");
                return null;
            }
            
            return new ResourceHandler("text/html", null);
        }
    }
}
