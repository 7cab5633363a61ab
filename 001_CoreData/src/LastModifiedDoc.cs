/*
 * XactDoc subclass that adds a lastModified attribute, exposed as an XWDateTime and read and
 * written through the base document's ReadDateTime and Write.
 */
using System.Runtime.Serialization;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class LastModifiedDoc : XactDoc
    {
        #region Internal Static Fields

		internal static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");

        #endregion


        #region Public Instance Properties

        public XWDateTime LastModified { get { return ReadDateTime(ATTR_LAST_MODIFIED); } set { Write(ATTR_LAST_MODIFIED, value); } }

        #endregion


        #region Constructors

        public LastModifiedDoc() { }

		public LastModifiedDoc(XMLTag tag) : base(tag) { }

		/// <summary>
		/// Serialization constructor that forwards to XactDoc's.
		/// </summary>
		protected LastModifiedDoc(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }
}
