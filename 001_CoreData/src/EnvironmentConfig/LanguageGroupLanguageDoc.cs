/*
 * Represents a LANGUAGE entry inside a language group, with a public code attribute tag; it shares
 * the LANGUAGE tag name with HelpSettingLanguageDoc but is a separate type.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public class LanguageGroupLanguageDoc : XactDocContained
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE");
        public static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        public LanguageGroupLanguageDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }
    }
}
