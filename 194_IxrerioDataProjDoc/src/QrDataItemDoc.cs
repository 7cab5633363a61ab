/*
 * Represents one ITEM element that holds per-activity documents, with attributes for the line item
 * reference, a labor minimum ID, a removed flag and a category. LineItemReferenceID derives a
 * number from the reference, and GetItemActDoc finds a child by its activity text.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public partial class QrDataItemDoc : XactDocContainer<QrDataItemActDoc>
	{
		public QrDataItemDoc() : base( TAG_NAME ) { }
		public QrDataItemDoc( QrDataItemDoc peer ) : base( peer ) { }
		public QrDataItemDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM" );
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		static readonly XMLTag ATTR_LIN_REF = XMLTagStrings.GetTag( "linRef" );
		public string LineItemReference
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,					
					Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadString( ATTR_LIN_REF ); }
			set { Write( ATTR_LIN_REF, value ); }
		}

		public int LineItemReferenceID
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				string strId = this.LineItemReference;

				// Drops the first ItemDoc.IDPrefix.Length characters, whatever they are, and
				// parses the remainder as an integer; a reference shorter than the prefix yields 0
				// without parsing. Groups use the same scheme with GroupingDoc.IDPrefix.
				if( strId.Length < ItemDoc.IDPrefix.Length )
					return 0;

				int intId;
				SysConvert.StringToInt( strId.Substring( ItemDoc.IDPrefix.Length ),
								out intId );

				return intId;
			}
		}

		static readonly XMLTag ATTR_REF_LAB_MIN_ID = XMLTagStrings.GetTag( "refLabMinID" );
		public int LaborMinimumID
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
							Use = SchemaUsage.required, Documentation = "ADDED:9-26-12 kpr 110808 pt9320 Added the labor minimum ID to the QR item for more accurate comparison." )]
			get { return ReadInt( ATTR_REF_LAB_MIN_ID ); }
			set { Write( ATTR_REF_LAB_MIN_ID, value ); }
		}

		static readonly XMLTag ATTR_REMOVED = XMLTagStrings.GetTag( "removed" );
		public bool Removed
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
					Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadBool( ATTR_REMOVED ); }
			set { Write( ATTR_REMOVED, value ); }
		}

		static readonly XMLTag ATTR_CATEGORY = XMLTagStrings.GetTag( "cat" );
		public string Category
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
							Use = SchemaUsage.required, Documentation = "ADDED:3-13-12 rjn d9279 Added category for removed item for XA report." )]
			get { return ReadString( ATTR_CATEGORY ); }
			set { Write( ATTR_CATEGORY, value ); }
		}

		#region Public Method(s)

		/// <summary>
		/// Compares each child's Activity exactly with act and returns the first child that
		/// matches.
		/// </summary>
		public bool GetItemActDoc( string act, out QrDataItemActDoc itemActDoc )
		{
			QrDataItemActDoc doc;

			if( GetFirst( out doc ) )
			{
				do
				{
					if( doc.Activity == act )
					{
						itemActDoc = doc;
						return true;
					}
				}
				while( GetNext( ref doc ) );
			}

			// itemActDoc is left null on a miss, so callers must check the result before using it.
			itemActDoc = null;
			return false;
		}
		#endregion
	}
}
