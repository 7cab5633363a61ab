/*
 * Represents a HELP_SETTING XML element with an id attribute tag. Destroying its sub-elements runs
 * the base cleanup first and then drops the _languages reference, so the object no longer holds
 * that child collection.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public partial class HelpSettingDoc : XactDocContained
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("HELP_SETTING");
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

        public HelpSettingDoc()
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
