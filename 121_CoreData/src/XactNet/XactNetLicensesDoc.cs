/*
 * Container element for license entries that adds removal and lookup by integer suite id. It
 * converts the id to its string form and passes that to the base container's string-keyed methods.
 */
namespace Core.Data.XactNet
{
    using Sys;

    public class XactNetLicensesDoc : XactDocContainer<XactNetLicenseDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XactNetLicenses");

        public XactNetLicensesDoc() 
            : base(XactNetLicensesDoc.TAG_ID)
        {
        }

        public XactNetLicensesDoc(XactNetLicensesDoc peer) 
            : base(peer)
        {
        }

        public XactNetLicensesDoc(XactDoc parent) 
            : base(parent, XactNetLicensesDoc.TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return XactNetLicensesDoc.TAG_ID; }
        }

        public void Assign(XactNetLicensesDoc peer)
        {
            base.Assign(peer);
        }

        public void Remove(int suiteID)
        {
            // The suite id becomes its decimal text (42 becomes "42"), so entries must be stored
            // under that same string form.
            Remove(suiteID.ToString());
        }

        public bool Get(int suiteID, out XactNetLicenseDoc doc)
        {
            // Forwards to the string-keyed Get with the same conversion and returns its result and
            // entry unchanged.
            return Get(suiteID.ToString(), out doc);
        }
    }
}
