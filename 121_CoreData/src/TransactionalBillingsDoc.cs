using System;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Xml Doc class for storing and retrieving the Transactional Billings data from and to the server.
	/// </summary>
	public class TransactionalBillingsDoc : XactDocContainer<TransactionalBillingDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("BILLING_TRANSACTIONS");

		public TransactionalBillingsDoc()
			: base(TAG_ID)
		{
		}

		public TransactionalBillingsDoc([NotNull] TransactionalBillingsDoc peer)
			: base(peer)
		{
		}

		public TransactionalBillingsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public void Assign([NotNull] TransactionalBillingsDoc peer)
		{
			base.Assign(peer);
		}
	}

	/// <summary>
	/// A base class that defines the "BILLING_TRANSACTION" XC data type. This class is used to represent 
	/// every financial transaction XACTXM performs.
	/// </summary>
	public class TransactionalBillingDoc : XactDocContained
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("BILLING_TRANSACTION");
		private static readonly XMLTag ATTR_TRANSACTION_TYPE = XMLTagStrings.GetTag("transactionType");
		private static readonly XMLTag ATTR_CREATED_BY_XID = XMLTagStrings.GetTag("createdBy");
		private static readonly XMLTag ATTR_TRANSACTION_DATE = XMLTagStrings.GetTag("transactionDate");
		private static readonly XMLTag ATTR_KEYCODE = XMLTagStrings.GetTag("keycode");
		private static readonly XMLTag ATTR_XACTNET_ADDRESS = XMLTagStrings.GetTag("xactnetAddress");

		public TransactionalBillingDoc()
			: base(TAG_ID)
		{
		}

		public TransactionalBillingDoc(TransactionalBillingDoc peer)
			: base(peer)
		{
		}
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		/// <summary>
		/// The XID of the person that created this transaction. This traces back to the XW_INSTALL table.
		/// </summary>
		public long CreatedByXid
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,TypeOfData = TypeOfData.type_string,Use = SchemaUsage.required)]
			get { return ReadLong(ATTR_CREATED_BY_XID); }
			set { Write(ATTR_CREATED_BY_XID, value); }
		}

		/// <summary>
		/// The keycode value for this transaction.
		/// </summary>
		public string Keycode
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,TypeOfData = TypeOfData.type_string,MaxLength = 20,Use = SchemaUsage.required)]
			get { return ReadString(ATTR_KEYCODE); }
			set { Write(ATTR_KEYCODE, value); }
		}

		/// <summary>
		/// Returns the XWDateTime value read off of the document.
		/// Setting this value results in a conversion from Local Time to UTC time.
		/// </summary>
		public XWDateTime TransactionDate
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required)]
			get { return ReadDate(ATTR_TRANSACTION_DATE); }
			private set
			{
				// Assigning null leaves any existing attribute unchanged.
				if (value == null) return;
				// Converts to UTC before writing, so reading the value back gives the UTC instant,
				// not the local time that was set.
				XWDateTime dateTime = new XWDateTime(value.Date.ToUniversalTime(), value.SaveFormat);
				WriteDate(ATTR_TRANSACTION_DATE, dateTime);
			}
		}

		/// <summary>
		/// The TransactionType Enum value assigned to this document.
		/// </summary>
		public TransactionType TransactionType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,TypeOfData = TypeOfData.type_enumeration,Use = SchemaUsage.required)]
			get { return (TransactionType)ReadInt(ATTR_TRANSACTION_TYPE); }
			set { Write(ATTR_TRANSACTION_TYPE, (int)value); }
		}

		public string XactNetAddress
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,TypeOfData = TypeOfData.type_string,MaxLength = 31,Use = SchemaUsage.required)]
			get { return ReadString(ATTR_XACTNET_ADDRESS); }
			set { Write(ATTR_XACTNET_ADDRESS, value); }
		}

		/// <summary>
		/// When the NetSyncDataDoc object is serialized on client-side and deserialized server-side it is
		/// always returned as a generic XactDoc object instead of the actually nested type. To remedy this, 
		/// and make the server code easier to read, this static method exists.
		/// </summary>
		/// <param name="doc">NetSyncData type doc</param>
		/// <returns>A TransactionType based on the inner billing transaction data.</returns>
		public static TransactionType GetTransactionType(XactDoc doc)
		{
			// Returns the enum's zero value when the tag does not match or the attribute is
			// missing or not an integer.
			TransactionType transactionType = new TransactionType();
			// Compares the tag name because the doc may arrive as a plain XactDoc rather than a
			// TransactionalBillingDoc.
			if (doc.DocTagName == XMLTagStrings.GetTagName(TAG_ID))
			{
				string value = doc.Element.GetAttributeValue(ATTR_TRANSACTION_TYPE);
				int enumValue;
				if (Int32.TryParse(value, out enumValue))
				{
					transactionType = (TransactionType)enumValue;
				}
			}
			return transactionType;
		}

		/// <summary>
		/// Fills out the common fields in this base class. These fields are the transaction type, transaction date, XID and
		/// Keycode.
		/// </summary>
		protected void FillBaseTransactionDetails(TransactionType type, string keycode, long createdByXid)
		{
			TransactionType = type;
			Keycode = keycode;
			// Stamps the creation time, which the setter then stores as UTC.
			TransactionDate = new XWDateTime(true, saveFormat : SaveFormat.DateTime);
			CreatedByXid = createdByXid;
		}
	}
}
