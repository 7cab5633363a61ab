/*
 * Represents a LANGUAGE_GROUP element with id and default attribute tags, the id tag being public.
 * Destroying sub-elements clears the _languages reference after the base cleanup.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public partial class LanguageGroupDoc : XactDocContained
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE_GROUP");
        public static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        static readonly XMLTag ATTR_DEFAULT = XMLTagStrings.GetTag("default");

        public LanguageGroupDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _languages = null;
        }
    }
}
