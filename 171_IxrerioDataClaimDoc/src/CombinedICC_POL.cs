/*
 * Defines a document node tagged ICC_POL that exposes typed claim values (comments, a file date,
 * four money amounts and a mitigation string). Each property reads and writes through the XactDoc
 * helpers, keyed by one of the static XMLTag fields at the bottom. The explicit interface member
 * adapts FileDate for callers that work with System.DateTime.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	public class CombinedICC_POL : XactDoc, Jalterel.Core.Project.ClaimDoc.ICombinedICC_POL
	{
		/// <summary>
		/// Reads return the wrapped DateTime, and writes wrap the value with SaveFormat.Date, so
		/// interface callers use plain DateTime while storage still goes through ATTR_FILE_DATE.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.ICombinedICC_POL.FileDate { get { return FileDate.DateTime; } set { FileDate = new XWDateTime(value, SaveFormat.Date); } }

		/// <summary>
		/// The parameterless and parent constructors pass TAG_ID so the node carries the ICC_POL
		/// tag, while the peer constructor passes only the peer to the base.
		/// </summary>
		public CombinedICC_POL() : base( TAG_ID ) { }
		public CombinedICC_POL( [NotNull] CombinedICC_POL peer )   : base( peer ) { }
		public CombinedICC_POL( [NotNull] XactDoc parent )               : base( parent, TAG_ID ) { }

		[NotNull]
		public string Comments
		{
			// Unlike the other properties, this one is declared as a repeatable element rather
			// than an attribute, and it uses the editor-text helpers instead of ReadString and
			// Write.
			[SchemaMethod( SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Recurrance=Recurrance.ZeroToMany, RequiresReview=true )]
			get { return ReadEditorText( ATTR_COMMENTS ); }
			set { WriteEditorText( ATTR_COMMENTS, value ); }
		}

		[NotNull]
		public XWDateTime FileDate
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_date, Use=SchemaUsage.optional, RequiresReview=true )]
			get { return ReadDate( ATTR_FILE_DATE ); }
			set { Write( ATTR_FILE_DATE, value ); }
		}

		public double InsuranceAmount
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true )]
			get { return ReadDouble( ATTR_INSURANCE_AMOUNT ); }
			set { Write( ATTR_INSURANCE_AMOUNT, value ); }
		}

		public double ComplianceAmount
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true )]
			get { return ReadDouble( ATTR_COMPLIANCE_AMOUNT ); }
			set { Write( ATTR_COMPLIANCE_AMOUNT, value ); }
		}

		public double AmountPaidCovA
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true )]
			get { return ReadDouble( ATTR_AMOUNT_PAID_COV_A ); }
			set { Write( ATTR_AMOUNT_PAID_COV_A, value ); }
		}

		public double AmountPaidICC
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true )]
			get { return ReadDouble( ATTR_AMOUNT_PAID_ICC ); }
			set { Write( ATTR_AMOUNT_PAID_ICC, value ); }
		}

		[NotNull]
		public string Mitigation
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
			get { return ReadString( ATTR_MITIGATION ); }
			set { Write( ATTR_MITIGATION, value ); }
		}

		/// <summary>
		/// The constructors use this tag, and internal access lets other code in the assembly refer
		/// to it.
		/// </summary>
		internal static readonly XMLTag TAG_ID               = XMLTagStrings.GetTag( "ICC_POL" );

		/// <summary>
		/// Changing any of these strings changes the key that every read and write of the matching
		/// property uses.
		/// </summary>
		private static readonly XMLTag ATTR_COMMENTS            = XMLTagStrings.GetTag( "comments" );
		private static readonly XMLTag ATTR_FILE_DATE           = XMLTagStrings.GetTag( "fileDate" );
        private static readonly XMLTag ATTR_INSURANCE_AMOUNT    = XMLTagStrings.GetTag( "insuranceAmount" );
        private static readonly XMLTag ATTR_COMPLIANCE_AMOUNT   = XMLTagStrings.GetTag( "complianceAmount" );
        private static readonly XMLTag ATTR_AMOUNT_PAID_COV_A   = XMLTagStrings.GetTag( "amountPaidCovA" );
        private static readonly XMLTag ATTR_AMOUNT_PAID_ICC     = XMLTagStrings.GetTag( "amountPaidICC" );
        private static readonly XMLTag ATTR_MITIGATION          = XMLTagStrings.GetTag( "mitigation" );
    }
}
