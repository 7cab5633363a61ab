/*
 * Builds the root CUSTOMER_EXPORT_XML element for a customer export. It stamps the element's xmlns
 * attribute with a schema address that embeds a profile code, and exposes major and minor version
 * attributes as plain strings.
 */
using Core.Sys;

namespace Ixrerio.Data
{
    public class CustomerExportXmlDoc : XactDoc
    {
        /// <summary>
        /// profileCode fills the {0} slot in VALUE_XMLNS, so each profile points to its own schema
        /// file name. No member of this class rewrites the namespace after this.
        /// </summary>
        public CustomerExportXmlDoc(string profileCode)
            : base(TAG_NAME)
        {
            Write(ATTR_XMLNS, string.Format(VALUE_XMLNS, profileCode));
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CUSTOMER_EXPORT_XML");
        private static readonly XMLTag ATTR_XMLNS = XMLTagStrings.GetTag("xmlns");
        private static readonly XMLTag ATTR_MAJOR_VERSION = XMLTagStrings.GetTag("majorVersion");
        private static readonly XMLTag ATTR_MINOR_VERSION = XMLTagStrings.GetTag("minorVersion");

        //constants and keys
        #region Constants and Keys

        private const string VALUE_XMLNS = @"http://fendanex.example/customer_export_{0}.xsd";

        #endregion

        public string MajorVersion
        {
            get { return ReadString(ATTR_MAJOR_VERSION); }
            set { Write(ATTR_MAJOR_VERSION, value); }
        }

        public string MinorVersion
        {
            get { return ReadString(ATTR_MINOR_VERSION); }
            set { Write(ATTR_MINOR_VERSION, value); }
        }
    }
}
