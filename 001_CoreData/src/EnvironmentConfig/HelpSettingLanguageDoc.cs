/*
 * Represents a LANGUAGE element under help settings, with tags for support and sales phone,
 * e-service center and online training center attributes plus a public code tag. Destroying
 * sub-elements clears the _companyTypes reference after the base cleanup.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.EnvironmentConfig
{
    public partial class HelpSettingLanguageDoc : XactDocContained
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE");
        static readonly XMLTag ATTR_SUPPORT_PHONE = XMLTagStrings.GetTag("supportPhone");
        static readonly XMLTag ATTR_SALES_PHONE = XMLTagStrings.GetTag("salesPhone");
        static readonly XMLTag ATTR_E_SERVICE = XMLTagStrings.GetTag("eServiceCenter");
        static readonly XMLTag ATTR_OTC = XMLTagStrings.GetTag("onlineTrainingCenter");
        public static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        public HelpSettingLanguageDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Lets a subclass reuse these attributes under another element tag, as
        /// HelpSettingCompanyTypeDoc does with COMPANY_TYPE.
        /// </summary>
        public HelpSettingLanguageDoc(XMLTag tagID)
            : base(tagID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _companyTypes = null;
        }
    }
}
