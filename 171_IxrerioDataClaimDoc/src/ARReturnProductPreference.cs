/*
 * Wraps one RETURN_PRODUCT_PREFERENCE element. Three string attributes hold contact details and
 * four boolean attributes hold delivery flags. Nothing is cached: each getter reads its attribute
 * through the inherited ReadString or ReadBool, and each setter writes it back with Write.
 * AssignmentReferralDoc creates this object lazily as a child through the parent constructor.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {

	[ClassCertified( NoMonetaryCalculations = true )]
	public class ARReturnProductPreference : XactDoc, Jalterel.Core.Project.ClaimDoc.IARReturnProductPreference
	{
		#region private constants

		/// <summary>
		/// All instances share these static tags. Each property uses one tag for both its read and
		/// its write, so an attribute's name lives only in its string here.
		/// </summary>
		internal static readonly XMLTag
			TAG_NAME = XMLTagStrings.GetTag( "RETURN_PRODUCT_PREFERENCE" ),
			ATTR_EMAIL_ADDRESS = XMLTagStrings.GetTag( "emailAddress" ),
			ATTR_FAX_PHONE = XMLTagStrings.GetTag( "faxPhone" ),
			ATTR_FAX_PHONE_EXT = XMLTagStrings.GetTag( "faxPhoneExt" ),
			ATTR_LORDEVEX = XMLTagStrings.GetTag( "lordevex" ),
			ATTR_EMAIL = XMLTagStrings.GetTag( "email" ),
			ATTR_POSTAL_MAIL = XMLTagStrings.GetTag( "postalMail" ),
			ATTR_FAX = XMLTagStrings.GetTag( "fax" );

		#endregion

		public ARReturnProductPreference()
			: base( TAG_NAME )
		{
		}

		public ARReturnProductPreference( [NotNull] ARReturnProductPreference peer )
			: base( peer )
		{
		}

		#region protected methods & properties

		/// <summary>
		/// Attaches the new element under parent with this type's tag. The other two constructors
		/// build a standalone element or take their content from peer.
		/// </summary>
		public ARReturnProductPreference( [NotNull] XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion


		/// <summary>
		/// Text attributes are read with ReadString and written exactly as given. The schema marks
		/// them required and of type_string.
		/// </summary>
		[NotNull]
		public string EmailAddress
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_string,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadString( ATTR_EMAIL_ADDRESS ); }
			set { Write( ATTR_EMAIL_ADDRESS, value ); }
		}

		[NotNull]
		public string FaxPhone
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_string,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadString( ATTR_FAX_PHONE ); }
			set { Write( ATTR_FAX_PHONE, value ); }
		}

		[NotNull]
		public string FaxPhoneExt
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_string,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadString( ATTR_FAX_PHONE_EXT ); }
			set { Write( ATTR_FAX_PHONE_EXT, value ); }
		}

		[NotNull]
		public bool Lordevex
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_LORDEVEX ); }
			set { Write( ATTR_LORDEVEX, value ); }
		}

		[NotNull]
		public bool Email
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_EMAIL ); }
			set { Write( ATTR_EMAIL, value ); }
		}

		[NotNull]
		public bool PostalMail
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_POSTAL_MAIL ); }
			set { Write( ATTR_POSTAL_MAIL, value ); }
		}

		[NotNull]
		public bool Fax
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_FAX ); }
			set { Write( ATTR_FAX, value ); }
		}
	}
}
