/*
 * Reuses the language help-setting attributes under a COMPANY_TYPE element, passing its own tag to
 * the base constructor and overriding EleTag to match.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public class HelpSettingCompanyTypeDoc : HelpSettingLanguageDoc
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("COMPANY_TYPE");

        public HelpSettingCompanyTypeDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }
    }
}
