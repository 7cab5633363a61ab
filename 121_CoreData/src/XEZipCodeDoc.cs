/*
 * Describes one zip-code range as a contained XML element, whose start zip, end zip, price list
 * and jurisdiction are string attributes read and written through the base class.
 */
using Core.Data;
using Core.Sys;

namespace Core.Data
{
    public class XEZipCodeDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XE_ZIP_CODE");
        private static readonly XMLTag ATTR_START_ZIP = XMLTagStrings.GetTag("startZip");
        private static readonly XMLTag ATTR_END_ZIP = XMLTagStrings.GetTag("endZip");
        private static readonly XMLTag ATTR_PRICE_LIST = XMLTagStrings.GetTag("pricelist");
        private static readonly XMLTag ATTR_JURISDICTION = XMLTagStrings.GetTag("jurisdiction");

       

        public XEZipCodeDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Copy constructor that passes the peer to the base; Assign likewise copies a peer's data
        /// through the base.
        /// </summary>
        public XEZipCodeDoc(XEZipCodeDoc peer) : base(peer) { }

        protected override XMLTag EleTag  // element tag
        {
            get
            {
                return TAG_NAME;   // elements must have a tag
            }
        }

        public void Assign(XEZipCodeDoc peer)
        {
            base.Assign(peer); // call base class assignment
        }

        /// <summary>
        /// Zip codes are kept as strings, so values with leading zeros are stored unchanged.
        /// </summary>
        public string StartZip
        {
            get { return ReadString(ATTR_START_ZIP); }
            set { Write(ATTR_START_ZIP, value); }
        }
        public string EndZip
        {
            get { return ReadString(ATTR_END_ZIP); }
            set { Write(ATTR_END_ZIP, value); }
        }
        public string Pricelist
        {
            get { return ReadString(ATTR_PRICE_LIST); }
            set { Write(ATTR_PRICE_LIST, value); }
        }
        public string Jurisdiction
        {
            get { return ReadString(ATTR_JURISDICTION); }
            set { Write(ATTR_JURISDICTION, value); }
        }
    }
}
