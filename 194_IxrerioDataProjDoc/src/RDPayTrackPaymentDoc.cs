/*
 * One tracked check as a PT_PAYMENT element: its date, check number, type, user, voided and recut
 * flags, note, and its ACV and RC Deferred portions. Most values are attributes read and written
 * through inherited helpers, but the note is stored as a child element through the editor-text
 * calls. Unlike the other documents here, it has only a parameterless constructor and derives from
 * XactDocContained.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public class RDPayTrackPaymentDoc : XactDocContained
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PT_PAYMENT");
		static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag( "date");
		static readonly XMLTag ATTR_CHECK_NUM = XMLTagStrings.GetTag( "checkNum");
		static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag( "type");
		static readonly XMLTag ATTR_USER_ID = XMLTagStrings.GetTag( "userID");
		static readonly XMLTag ATTR_VOIDED = XMLTagStrings.GetTag( "voided");
		static readonly XMLTag ATTR_RECUT = XMLTagStrings.GetTag( "recut");
		static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag( "NOTE");
		static readonly XMLTag ATTR_ACV_AMOUNT = XMLTagStrings.GetTag( "acvAmount");
		static readonly XMLTag ATTR_RCD_AMOUNT = XMLTagStrings.GetTag( "rcDeferredAmount");
		public RDPayTrackPaymentDoc() : base( TAG_NAME) { }

		public XWDateTime Date
		{
			[SchemaMethod(	SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_XWDateTime, Use=SchemaUsage.required, Documentation="Date of check.", RequiresReview=true)]
			get { return	ReadDateTime( ATTR_DATE); }
			set { Write( ATTR_DATE, value); }
		}
		public string CheckNumber
		{
			[SchemaMethod(	SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, MaxLength=32, Use=SchemaUsage.required, Documentation="Check Number.", RequiresReview=true)]
			get { return	ReadString( ATTR_CHECK_NUM); }
			set { Write( ATTR_CHECK_NUM, value); }
		}
		/// <summary>
		/// The enum is stored as its integer value. The schema text lists 0, 1 and 2, but any
		/// stored integer casts back to PTPaymentType without error.
		/// </summary>
		public PTPaymentType PaymentType
		{
			[SchemaMethod(	SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.required, Documentation="Type of check.  \"0\" for Advanced, \"1\" for ACV/RC Deferred, \"2\" for ALE.", RequiresReview=true)]
			get { return (PTPaymentType) ReadInt( ATTR_TYPE); }
			set { Write( ATTR_TYPE, (int) value); }
		}
		public string UserID
		{
			[SchemaMethod(	SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, MaxLength=8, Use=SchemaUsage.required, Documentation="User logged in when check was cut.", RequiresReview=true)]
			get { return	ReadString( ATTR_USER_ID); }
			set { Write( ATTR_USER_ID, value); }
		}
		/// <summary>
		/// Voided and Recut are independent flags; nothing here makes one imply the other.
		/// </summary>
		public bool Voided
		{
			[SchemaMethod(	SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.required, Documentation="Was check voided?", RequiresReview=true)]
			get { return	ReadBool( ATTR_VOIDED); }
			set { Write( ATTR_VOIDED, value); }
		}
		public bool Recut
		{
			[SchemaMethod(	SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.required, Documentation="Was check re-cut?", RequiresReview=true)]
			get { return	ReadBool( ATTR_RECUT); }
			set { Write( ATTR_RECUT, value); }
		}
		/// <summary>
		/// Stored as a child element rather than an attribute, through ReadEditorText and
		/// WriteEditorText, with up to 1024 characters allowed by the schema.
		/// </summary>
		public string	Note
		{
			[	SchemaMethod( SchemaType=SchemaType.Element, 
				TypeOfData=TypeOfData.type_string, 
				MaxLength=1024, 
				Recurrance=Recurrance.ZeroToOne, 
				Documentation=
				@"Note for the check.", 
				RequiresReview=true)]
			get { return ReadEditorText( ATTR_NOTE);	}
			set { WriteEditorText( ATTR_NOTE, value);	}
		}
		/// <summary>
		/// RCDeferredAmount and ACVAmount are kept separately and are not summed or checked against
		/// each other here.
		/// </summary>
		public double RCDeferredAmount
		{
			[SchemaMethod(	SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, Documentation="RC Deferred portion of the check.", RequiresReview=true)]
			get { return ReadDouble( ATTR_RCD_AMOUNT); }
			set { Write( ATTR_RCD_AMOUNT, value);}
		}
		public double ACVAmount
		{
			[SchemaMethod(	SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, Documentation="ACV portion of the check.", RequiresReview=true)]
			get { return ReadDouble( ATTR_ACV_AMOUNT); }
			set { Write( ATTR_ACV_AMOUNT, value);}
		}
	}
}
