/*
 * Data carrier for company header fields: code, name, info text, raw image bytes and OrigCode. It
 * holds no logic; the full constructor only assigns its arguments to the matching properties.
 */
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Shared.Data {
    public class CompanyHeaderData {
        /*------------------------------------------------------
	    * Constructor(s) 
	    *-----------------------------------------------------*/
        public CompanyHeaderData() { }
        /// <summary>
        /// Unlike the parameterless form, which leaves every property null, this sets all five from
        /// its arguments.
        /// </summary>
        public CompanyHeaderData( string code, string name, string info, byte[] image, string origCode ) {
            Code = code;
            Name = name;
            Info = info;
            Image = image;
            OrigCode = origCode;
        }

        /*------------------------------------------------------
         * Properties
         *-----------------------------------------------------*/

        public string Code { get; set; }
        public string Name { get; set; }
        public string Info { get; set; }
        public byte[] Image { get; set; }
        public string OrigCode { get; set; }
    }
}
