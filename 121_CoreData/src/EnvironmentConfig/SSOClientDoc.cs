/*
 * Gives a read-only view of one SSO_CLIENT element: its identifiers, its redirect targets and a
 * client secret that is stored encrypted. On every read the secret is base64-decoded from its
 * attribute and then passed to EnvironmentConfigDoc.Decrypt, and nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data.EnvironmentConfig
{
    public class SSOClientDoc : XactDocContained
    {
        private static readonly XMLTag TagId = XMLTagStrings.GetTag("SSO_CLIENT");

        public SSOClientDoc() : base(TagId) { }

        private static readonly XMLTag AttrId = XMLTagStrings.GetTag("id");
        public string ID
        {
            get => this.ReadString(AttrId);
        }

        private static readonly XMLTag ClientSecretTag = XMLTagStrings.GetTag("clientSecret");
        public string ClientSecret
        {
            get => EnvironmentConfigDoc.Decrypt(Convert.FromBase64String(this.ReadString(ClientSecretTag)));
        }

        private static readonly XMLTag ClientIdTag = XMLTagStrings.GetTag("clientId");
        public string ClientId
        {
            get => this.ReadString(ClientIdTag);
        }

        private static readonly XMLTag RedirectUrlsTag = XMLTagStrings.GetTag("redirectUrls");
        public List<string> RedirectUrls
        {
            // Splits on commas without trimming, so "a, b" yields "a" and " b". An absent value
            // gives null rather than an empty list.
            get => this.ReadString(RedirectUrlsTag)?.Split(',').ToList();
        }

        private static readonly XMLTag PortlessRedirectUrlTag = XMLTagStrings.GetTag("portlessRedirectUrl");
        public string PortlessRedirectUrl => this.ReadString(PortlessRedirectUrlTag);
    }
}
