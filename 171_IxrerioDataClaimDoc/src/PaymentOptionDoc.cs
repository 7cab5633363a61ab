/*
 * Models the PAY_OPTION element as a flat set of optional attributes describing one payment: the
 * selected option text, a comment, up to three payee names, payee location parts, a billing
 * provider identifier and check details. Every property maps one to one onto a tag below and reads
 * or writes straight through the XactDoc base, so this class caches no values and has no ordering
 * between calls. It declares no EleTag override and uses the one it inherits from XactDoc.
 * CheckAmount is only stored and read, with no arithmetic here, in line with
 * NoMonetaryCalculations=true.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Handles the payment options document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class PaymentOptionDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IPaymentOptionDoc
	{
		/// <summary>
		/// Element tag handed to the base by the parameterless and parent constructors; the copy
		/// constructor takes its tag from the peer through the base.
		/// </summary>
		internal static readonly XMLTag	TAG_NAME				= XMLTagStrings.GetTag("PAY_OPTION");
		internal static readonly XMLTag	ATTR_SELECTED_TEXT		= XMLTagStrings.GetTag("selectedText");
		internal static readonly XMLTag	ATTR_COMMENT			= XMLTagStrings.GetTag("comment");
		/// <summary>
		/// Three separate payee name slots, each its own attribute, so a single payee fills only
		/// the first and leaves the others unset.
		/// </summary>
		internal static readonly XMLTag	ATTR_PAYEE_NAME_1		= XMLTagStrings.GetTag("payeeName1");
		internal static readonly XMLTag	ATTR_PAYEE_NAME_2		= XMLTagStrings.GetTag("payeeName2");
		internal static readonly XMLTag	ATTR_PAYEE_NAME_3		= XMLTagStrings.GetTag("payeeName3");
		/// <summary>
		/// Location parts of the payee, each kept as its own optional string attribute rather than
		/// one combined value.
		/// </summary>
		internal static readonly XMLTag	ATTR_PAYEE_ADDR_1		= XMLTagStrings.GetTag("payeeAddr1");
		internal static readonly XMLTag	ATTR_PAYEE_ADDR_2		= XMLTagStrings.GetTag("payeeAddr2");
		internal static readonly XMLTag	ATTR_PAYEE_CITY			= XMLTagStrings.GetTag("payeeCity");
		internal static readonly XMLTag	ATTR_PAYEE_STATE		= XMLTagStrings.GetTag("payeeState");
		internal static readonly XMLTag	ATTR_PAYEE_ZIP			= XMLTagStrings.GetTag("payeeZip");
		internal static readonly XMLTag	ATTR_PAYEE_COUNTRY		= XMLTagStrings.GetTag("payeeCountry");
		/// <summary>
		/// Identifier and check fields; only checkAmount is numeric, the rest including checkNumber
		/// are kept as strings.
		/// </summary>
		internal static readonly XMLTag	ATTR_BILLING_PROV_ID	= XMLTagStrings.GetTag("billingProvidedID");
		internal static readonly XMLTag	ATTR_CHECK_NUM			= XMLTagStrings.GetTag("checkNumber");
		/// <summary>
		/// The one attribute read and written as a double rather than a string.
		/// </summary>
		internal static readonly XMLTag	ATTR_CHECK_AMOUNT		= XMLTagStrings.GetTag("checkAmount");
		internal static readonly XMLTag	ATTR_CHECK_DIGIT		= XMLTagStrings.GetTag("checkDigit");

		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public PaymentOptionDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Explicit copy construction using the Copy() method.
		/// </summary>
		/// <param name="peer"><c>PaymentOptionDoc</c> The document to copy.</param>
		public PaymentOptionDoc([NotNull]PaymentOptionDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// This is the constructor that must be available in the base XactDoc.
		/// </summary>
		/// <param name="parent">The parent that this document is built from.</param>
		public PaymentOptionDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Reads the selectedText attribute; no validation against a list of options happens here.
		/// </summary>
		public string SelectedText
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_SELECTED_TEXT);
		    }
		    set
		    {
		        Write(ATTR_SELECTED_TEXT, value);
		    }
		}

		/// <summary>
		/// Free-form comment attribute, stored as given.
		/// </summary>
		public string Comment
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_COMMENT);
		    }
		    set
		    {
		        Write(ATTR_COMMENT, value);
		    }
		}

		/// <summary>
		/// First payee name slot, under payeeName1.
		/// </summary>
		public string PayeeName1
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_PAYEE_NAME_1);
		    }
		    set
		    {
		        Write(ATTR_PAYEE_NAME_1, value);
		    }
		}

		/// <summary>
		/// Second payee name slot, under payeeName2; independent of the first, so it can be set
		/// even when PayeeName1 is empty.
		/// </summary>
		public string PayeeName2
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_PAYEE_NAME_2);
		    }
		    set
		    {
		        Write(ATTR_PAYEE_NAME_2, value);
		    }
		}

		/// <summary>
		/// Third payee name slot, under payeeName3.
		/// </summary>
		public string PayeeName3
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_PAYEE_NAME_3);
		    }
		    set
		    {
		        Write(ATTR_PAYEE_NAME_3, value);
		    }
		}

		/// <summary>
		/// First line of the payee location, under payeeAddr1.
		/// </summary>
		public string PayeeAddr1
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_PAYEE_ADDR_1);
		    }
		    set
		    {
		        Write(ATTR_PAYEE_ADDR_1, value);
		    }
		}

		/// <summary>
		/// Second line, under payeeAddr2; stored separately, never merged with PayeeAddr1.
		/// </summary>
		public string PayeeAddr2
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_PAYEE_ADDR_2);
		    }
		    set
		    {
		        Write(ATTR_PAYEE_ADDR_2, value);
		    }
		}

		/// <summary>
		/// Payee city string, under payeeCity.
		/// </summary>
		public string PayeeCity
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_PAYEE_CITY);
		    }
		    set
		    {
		        Write(ATTR_PAYEE_CITY, value);
		    }
		}

		/// <summary>
		/// Payee state kept as free text; no code or length check is applied.
		/// </summary>
		public string PayeeState
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_PAYEE_STATE);
		    }
		    set
		    {
		        Write(ATTR_PAYEE_STATE, value);
		    }
		}

		/// <summary>
		/// Payee country, under payeeCountry, also free text.
		/// </summary>
		public string PayeeCountry
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_PAYEE_COUNTRY);
		    }
		    set
		    {
		        Write(ATTR_PAYEE_COUNTRY, value);
		    }
		}

		/// <summary>
		/// Kept as a string, so leading zeros and separators survive a round trip unlike a numeric
		/// type would allow.
		/// </summary>
		public string PayeeZip
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_PAYEE_ZIP);
		    }
		    set
		    {
		        Write(ATTR_PAYEE_ZIP, value);
		    }
		}

		/// <summary>
		/// Stored under billingProvidedID; the property name and tag spelling match each other
		/// here.
		/// </summary>
		public string BillingProvidedID
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_BILLING_PROV_ID);
		    }
		    set
		    {
		        Write(ATTR_BILLING_PROV_ID, value);
		    }
		}

		/// <summary>
		/// Check number stored as a string, so nothing numeric is assumed about its format.
		/// </summary>
		public string CheckNumber
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_CHECK_NUM);
		    }
		    set
		    {
		        Write(ATTR_CHECK_NUM, value);
		    }
		}

		/// <summary>
		/// Only double-typed value in this class; it goes through ReadDouble and the double
		/// overload of Write, and nothing here rounds or totals it.
		/// </summary>
		public double CheckAmount
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_double, RequiresReview=true)]
		    get
		    {
		        return ReadDouble(ATTR_CHECK_AMOUNT);
		    }
		    set
		    {
		        Write(ATTR_CHECK_AMOUNT, value);
		    }
		}

		/// <summary>
		/// Kept as a string under checkDigit; the class neither computes nor verifies it.
		/// </summary>
		public string CheckDigit
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional,TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_CHECK_DIGIT);
		    }
		    set
		    {
		        Write(ATTR_CHECK_DIGIT, value);
		    }
		}

	}
}
