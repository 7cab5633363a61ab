/*
 * Holds the defaults of all vendors under the VENDORS_DEFAULTS tag, with one VendorDefaultsDoc per
 * vendor id, plus a last modified date and a flag for tagging vendor added items. Lookups pick the
 * first entry whose VendorID matches, and GetVendorDefaultsDoc can create and add a missing entry.
 */
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    public class VendorsDefaultsDoc : XactDocContainer < VendorDefaultsDoc >
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VENDORS_DEFAULTS");
        internal static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");
        internal static readonly XMLTag ATTR_ADD_TAG = XMLTagStrings.GetTag("addTagToVendorAddedItems");

        public bool AddTagToVendorAddedItems
        {
            get
            {
                return ReadBool(ATTR_ADD_TAG);
            }
            set
            { 
                Write(ATTR_ADD_TAG, value);
            }
        }

        public XWDateTime LastModified
        {
            get 
            { 
                return ReadDateTime(ATTR_LAST_MODIFIED); 
            }
            set 
            { 
                Write(ATTR_LAST_MODIFIED, value); 
            }
        }

        #region XactDoc implementation

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        #endregion XactDoc implementation

        #region construction and destruction

        public VendorsDefaultsDoc()
            : base(TAG_NAME)
        {
        }

        public VendorsDefaultsDoc([Core.Sys.NoRes.NotNull]VendorsDefaultsDoc peer)
            : base(peer)
        {   
        }

        public VendorsDefaultsDoc([Core.Sys.NoRes.NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion construction and destruction

        #region query
        // returns false if doesn't exist. iff true, fieldDefaultDoc will != null
        public bool GetFieldDefault(string path, int vendorID, out FieldDefaultDoc defaultDoc)
        {
            defaultDoc = null;
            // The first vendor with a matching id is used; if there is none the && short-circuits
            // and defaultDoc stays null.
            var vendorDefaultsDoc = this.FirstOrDefault(theDoc => theDoc.VendorID == vendorID);
            return vendorDefaultsDoc != null && vendorDefaultsDoc.FieldDefaultsDoc.GetFieldDefault(path, out defaultDoc);
        }

        public VendorDefaultsDoc GetVendorDefaultsDoc(int id, bool addIfMissing = true)
        {
            var existingDoc = this.FirstOrDefault(doc => doc.VendorID == id);
            // A missing vendor is created with ShowInList false and handed to Add through Tee when
            // addIfMissing is true; with false the result is null.
            VendorDefaultsDoc result = existingDoc ?? (addIfMissing ? new VendorDefaultsDoc { VendorID = id, ShowInList = false }.Tee(Add) : null);
            return result;
        }

        public bool CheckShowInList(VendorDoc doc)
        {
            // The lambda turns a missing vendor entry into false, so only a found entry with
            // ShowInList set returns true.
            return this.FirstOrDefault(theDoc => theDoc.VendorID == doc.ID).Map(theDoc => theDoc != null && theDoc.ShowInList);
        }

        #endregion query

    }
}
