/*
 * Represents one GROUP element whose children are item documents, with a required string group
 * reference and an action type stored as an integer attribute. GroupReferenceID turns the
 * reference into a number, and GetItemByID scans the children in order for an item with a given
 * line item number.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public partial class QrDataGroupDoc : XactDocContainer<QrDataItemDoc>
	{
		public QrDataGroupDoc() : base( TAG_NAME ) { }
		public QrDataGroupDoc( QrDataGroupDoc peer ) : base( peer ) { }
		public QrDataGroupDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "GROUP" );
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		static readonly XMLTag ATTR_GRP_REF = XMLTagStrings.GetTag( "grpRef" );
		public string GroupReference
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadString( ATTR_GRP_REF ); }
			set { Write( ATTR_GRP_REF, value ); }
		}

		public int GroupReferenceID
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				string strId = GroupReference;

				// Skips as many leading characters as GroupingDoc.IDPrefix has, without checking
				// what they are, and parses the rest as an integer; a reference shorter than the
				// prefix gives 0.
				if( strId.Length < GroupingDoc.IDPrefix.Length )
					return 0;

				int intId;
				SysConvert.StringToInt( strId.Substring( GroupingDoc.IDPrefix.Length ),
								out intId );

				return intId;
			}
		}

		static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag( "type" );
		/// <summary>
		/// The enum is kept as its integer value, and any stored integer is cast back without
		/// checking.
		/// </summary>
		public QRDataActionType DataActionType
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return (QRDataActionType)ReadInt( ATTR_TYPE ); }
			set { Write( ATTR_TYPE, (int)value ); }
		}

		#region Public Method(s)
		public void Assign( QrDataGroupDoc peer )
		{
			base.Assign( peer );
		}
		/// <summary>
		/// Returns the first child whose LineItemReferenceID equals id. Items whose reference is
		/// shorter than the item prefix report 0, so an id of 0 can match them.
		/// </summary>
		public bool GetItemByID( int id, out QrDataItemDoc itemDoc )
		{
			QrDataItemDoc doc;

			if( GetFirst( out doc ) )
			{
				do
				{
					if( doc.LineItemReferenceID == id )
					{
						itemDoc = doc;
						return true;
					}
				}
				while( GetNext( ref doc ) );
			}

			itemDoc = null;
			return false;
		}
		#endregion
	}
}
