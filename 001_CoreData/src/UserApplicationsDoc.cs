/*
 * The APPLICATIONS container of a user document, holding UserApplicationDoc elements. Get looks an
 * application up by ApplicationEnum by converting it to the same name string that
 * UserApplicationDoc.GetKey returns and delegating to the string-keyed Get.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    // ================================================================================================================
    public class UserApplicationsDoc : XactDocContainer<UserApplicationDoc>
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("APPLICATIONS");

        // --------------------------------------------------------------------------------------------------------------
        public UserApplicationsDoc([NotNull] XactDoc parent) : base(parent, TAG_ID)
        {
        }

        // --------------------------------------------------------------------------------------------------------------
        protected override XMLTag EleTag => TAG_ID;

        // --------------------------------------------------------------------------------------------------------------
        public bool Get(ApplicationEnum application, out UserApplicationDoc doc)
        {
            // Both the result and doc come from the string-keyed Get.
            return this.Get(application.ToString(), out doc);
        }
    }
}
