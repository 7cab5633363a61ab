/*
 * Holds an XML import result as one element with a status, a transaction identifier and a document
 * payload, read and written through XactDoc helpers.
 */
using Core.Sys;
namespace Core.Data
{
	public class XmlImportDecryptResultDoc : XactDoc
	{
		#region Constructor
		public XmlImportDecryptResultDoc()
			: base(TAG_ID)
		{
		}
		public XmlImportDecryptResultDoc(XmlImportDecryptResultDoc peer)
			: base(peer)
		{ }
		#endregion Constructor
		#region Public Properties
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XML_IMPORT_RESULT");
		private static readonly XMLTag ATTR_RESULT = XMLTagStrings.GetTag("result");
		public XmlImportValidationStatus Result
		{
			// The status is stored as its integer value and cast back to the enum on read.
			get { return (XmlImportValidationStatus)ReadInt(ATTR_RESULT); }
			set { Write(ATTR_RESULT, (int)value); }
		}
		private static readonly XMLTag ATTR_TRANSACTION_ID = XMLTagStrings.GetTag("transactionID");
		public string TransactionID
		{
			get { return ReadString(ATTR_TRANSACTION_ID); }
			set { Write(ATTR_TRANSACTION_ID, value); }
		}
		/// <summary>
		/// The payload uses an external-file tag; it is written with WriteXmlFile and read back as
		/// a byte array.
		/// </summary>
		private static readonly XMLTag ATTR_XML_DOC = XMLTagStrings.GetExternalFileTag("doc");
		public byte[] XmlDoc
		{
			get { return ReadByteArray(ATTR_XML_DOC); }
			set { WriteXmlFile(ATTR_XML_DOC, value); }
		}
		#endregion Public Properties
	}
}
