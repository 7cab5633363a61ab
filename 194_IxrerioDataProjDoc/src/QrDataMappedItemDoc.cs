/*
 * Represents one MAPPED_ITEM element that pairs a current ID with an original ID and records a
 * mapping type, all as required attributes.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public partial class QrDataMappedItemDoc : XactDoc
	{
		public QrDataMappedItemDoc() : base( TAG_NAME ) { }
		public QrDataMappedItemDoc( QrDataMappedItemDoc peer ) : base( peer ) { }
		public QrDataMappedItemDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MAPPED_ITEM" );
		static readonly XMLTag ATTR_CURRENT_ID = XMLTagStrings.GetTag( "curId" );
		static readonly XMLTag ATTR_ORIGINAL_ID = XMLTagStrings.GetTag( "orgId" );
		static readonly XMLTag ATTR_MAPPED_TYPE = XMLTagStrings.GetTag( "mappedType" );
		#region Schema

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Unlike the room mapping, both IDs here are kept as strings, so matching in
		/// QrDataMappedRoomDoc compares them as exact text rather than as numbers.
		/// </summary>
		public string CurrentID
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadString( ATTR_CURRENT_ID ); }
			set { Write( ATTR_CURRENT_ID, value ); }
		}

		public string OriginalID
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadString( ATTR_ORIGINAL_ID ); }
			set { Write( ATTR_ORIGINAL_ID, value ); }
		}

		/// <summary>
		/// Stored as the enum's integer value and cast back on read without any range check.
		/// </summary>
		public QRMappedType Type
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
					Use = SchemaUsage.required, RequiresReview = true )]
			get { return (QRMappedType)ReadInt( ATTR_MAPPED_TYPE ); }
			set { Write( ATTR_MAPPED_TYPE, (int)value ); }
		}

		#endregion
	}
}
