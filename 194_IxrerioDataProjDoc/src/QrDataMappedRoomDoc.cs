/*
 * Represents one MAPPED_ROOM element, which pairs integer current and original room IDs with a
 * mapping type and holds mapped item documents. It walks its children with its own GetFirst and
 * GetNext, which build fresh item documents for the base child walk to fill, and it builds its
 * lookups on that walk. Add relies on FindMappedItem, so an item pair added through it replaces an
 * equal stored pair.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[SchemaElement( AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.QrDataMappedItemDoc" )]
	public partial class QrDataMappedRoomDoc : XactDoc
	{
		public QrDataMappedRoomDoc() : base( TAG_NAME ) { }
		public QrDataMappedRoomDoc( QrDataMappedRoomDoc peer ) : base( peer ) { }
		public QrDataMappedRoomDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MAPPED_ROOM" );
		static readonly XMLTag ATTR_CURRENT_ID = XMLTagStrings.GetTag( "curId" );
		static readonly XMLTag ATTR_ORIGINAL_ID = XMLTagStrings.GetTag( "orgId" );
		static readonly XMLTag ATTR_MAPPED_TYPE = XMLTagStrings.GetTag( "mappedType" );

		#region Schema

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Stored as an integer attribute. QrDataMappedInfoDoc matches rooms on this value alone in
		/// GetRoomByID, and together with OriginalID when adding.
		/// </summary>
		public int CurrentID
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadInt( ATTR_CURRENT_ID ); }
			set { Write( ATTR_CURRENT_ID, value ); }
		}

		public int OriginalID
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadInt( ATTR_ORIGINAL_ID ); }
			set { Write( ATTR_ORIGINAL_ID, value ); }
		}

		public QRMappedType Type
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
					Use = SchemaUsage.required, RequiresReview = true )]
			get { return (QRMappedType)ReadInt( ATTR_MAPPED_TYPE ); }
			set { Write( ATTR_MAPPED_TYPE, (int)value ); }
		}
		#endregion
		#region Public Method(s)
		public void Assign( QrDataMappedRoomDoc peer )
		{
			base.Assign( peer );
		}

		public void Remove( QrDataMappedRoomDoc doc )
		{
			base.RemoveChild( doc );
		}

		public bool MappedItemExists( QrDataMappedItemDoc mappedItemDoc )
		{
			QrDataMappedItemDoc found;
			return FindMappedItem( mappedItemDoc, out found );
		}

		/// <summary>
		/// Both string IDs must be exactly equal to those of mappedItemDoc, and the first such
		/// child in document order is returned.
		/// </summary>
		private bool FindMappedItem( QrDataMappedItemDoc mappedItemDoc, out QrDataMappedItemDoc found )
		{
			string currentId = mappedItemDoc.CurrentID;
			string originalId = mappedItemDoc.OriginalID;

			QrDataMappedItemDoc doc;

			if( GetFirst( out doc ) )
			{
				do
				{
					if( doc.CurrentID == currentId && doc.OriginalID == originalId )
					{
						found = doc;
						return true;
					}
				}
				while( GetNext( ref doc ) );
			}

			found = null;
			return false;
		}


		/// <summary>
		/// An existing equal pair is replaced. The stored match is removed and the new document is
		/// appended, so it ends up last.
		/// </summary>
		public void Add( QrDataMappedItemDoc mappedItemDoc )
		{
			// RemoveChild gets the stored match that was found, not the incoming document.
			QrDataMappedItemDoc found;
			if( FindMappedItem( mappedItemDoc, out found ) )
				base.RemoveChild( found );

			base.AppendChild( mappedItemDoc );
		}
		/// <summary>
		/// Returns a freshly created item document filled by GetFirstChild, or false with a null
		/// doc when the room has no items.
		/// </summary>
		public bool GetFirst( out QrDataMappedItemDoc doc )
		{
			QrDataMappedItemDoc subDoc = new QrDataMappedItemDoc();

			if( base.GetFirstChild( subDoc ) == false )
			{
				doc = null;
				return false;
			}
			doc = subDoc;
			return true;
		}

		public bool GetNext( QrDataMappedItemDoc doc, out QrDataMappedItemDoc nextDoc )
		{
			QrDataMappedItemDoc subDoc = new QrDataMappedItemDoc();

			if( base.GetNextChild( doc, subDoc ) == false )
			{
				nextDoc = null;
				return false;
			}
			nextDoc = subDoc;
			return true;
		}

		/// <summary>
		/// The current item is read before the same variable receives the next item or null, so
		/// loops can advance with while( GetNext( ref doc ) ).
		/// </summary>
		public bool GetNext( ref QrDataMappedItemDoc doc )
		{
			return GetNext( doc, out doc );
		}

		/// <summary>
		/// Counts the children via GetChildCount and is excluded from the generated schema.
		/// </summary>
		public int Count
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get { return base.GetChildCount(); }
		}
		#endregion
	}


}
