/*
 * Wraps one ENVIRONMENT element of the environment configuration XML and exposes its attributes as
 * read-only strings. Each property reads its attribute through ReadString on every access rather
 * than storing it. The code attribute doubles as the element's key.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public class EnvironmentDoc : XactDocContained
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ENVIRONMENT");
        static readonly XMLTag ATTR_API_URL = XMLTagStrings.GetTag("apiUrl");
        static readonly XMLTag ATTR_API_URL_XCO = XMLTagStrings.GetTag("apiUrlXco");
        static readonly XMLTag ATTR_HELP_SETTINGS = XMLTagStrings.GetTag("helpSettings");
        static readonly XMLTag ATTR_LANGUAGE_GROUP = XMLTagStrings.GetTag("languageGroup");
        static readonly XMLTag ATTR_URL_GROUPS = XMLTagStrings.GetTag("urlGroups");
        static readonly XMLTag ATTR_SINGLE_SIGN_ON_SETTINGS = XMLTagStrings.GetTag("singleSignOn");

        /// <summary>
        /// Public so other code can match environments by the same code attribute that GetKey
        /// returns.
        /// </summary>
        public static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        public EnvironmentDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public string Code
        {
            get { return ReadString(ATTR_CODE); }
        }

        public string ApiUrl
        {
            get { return ReadString(ATTR_API_URL); }
        }

        public string ApiUrlXco
        {
            get { return ReadString(ATTR_API_URL_XCO); }
        }

        public string UrlGroups
        {
            get { return ReadString(ATTR_URL_GROUPS); }
        }

        /// <summary>
        /// Environments are keyed by their code, so two ENVIRONMENT elements with the same code
        /// give the same key.
        /// </summary>
        public override string GetKey()
        {
            return Code;
        }
    }
}
