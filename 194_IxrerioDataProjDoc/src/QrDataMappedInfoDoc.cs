/*
 * Represents the MAPPED_INFO element, which holds mapped room documents and a full comparison
 * flag. Unlike the container classes here, it derives from XactDoc and supplies its own GetFirst
 * and GetNext. Each of these creates a fresh room document and lets the base child walk fill it.
 * The lookups all ride on that walk: by current ID, by original ID, by both together, or by a None
 * mapping type. Add uses the two-ID match, so rooms added through it stay unique per pair.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[SchemaElement( AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.QrDataMappedRoomDoc" )]
	public partial class QrDataMappedInfoDoc : XactDoc
	{
		public QrDataMappedInfoDoc() : base( TAG_NAME ) { }
		public QrDataMappedInfoDoc( QrDataMappedInfoDoc peer ) : base( peer ) { }
		public QrDataMappedInfoDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MAPPED_INFO" );
		static readonly XMLTag ATTR_FULL_COMPARISON = XMLTagStrings.GetTag( "fullComparison" );

		#region Schema

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// This value is a single mapped room document.  Since the move from the full comparison to using 
		/// only the room object defining the changes it is only used in pointing to the mapped room document 
		/// </summary>
		public bool FullComparison
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadBool( ATTR_FULL_COMPARISON ); }
			set { Write( ATTR_FULL_COMPARISON, value ); }
		}

		#endregion
		#region Public Method(s)
		public void Assign( QrDataMappedInfoDoc peer ) { base.Assign( peer ); }
		public bool MappedRoomExists( QrDataMappedRoomDoc mappedRoomDoc )
		{
			QrDataMappedRoomDoc found;
			return FindMappedRoom( mappedRoomDoc, out found );
		}

		/// <summary>
		/// Both CurrentID and OriginalID must equal those of mappedRoomDoc. A room with the same
		/// current ID but a different original ID is treated as distinct.
		/// </summary>
		private bool FindMappedRoom( QrDataMappedRoomDoc mappedRoomDoc, out QrDataMappedRoomDoc found )
		{
			int currentId = mappedRoomDoc.CurrentID;
			int originalId = mappedRoomDoc.OriginalID;
			QrDataMappedRoomDoc doc;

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
		/// Matches on CurrentID only and returns the first hit, even if several rooms share that
		/// current ID.
		/// </summary>
		public bool GetRoomByID( int id, out QrDataMappedRoomDoc mappedRoomDoc )
		{
			QrDataMappedRoomDoc doc;

			if( GetFirst( out doc ) )
			{
				do
				{
					if( doc.CurrentID == id )
					{
						mappedRoomDoc = doc;
						return true;
					}
				}
				while( GetNext( ref doc ) );
			}

			mappedRoomDoc = null;
			return false;
		}

		/// <summary>
		/// Uses the same scan, keyed on OriginalID instead of CurrentID.
		/// </summary>
		public bool GetRoomByValue( int orgId, out QrDataMappedRoomDoc mappedRoomDoc )
		{
			QrDataMappedRoomDoc doc;

			if( GetFirst( out doc ) )
			{
				do
				{
					if( doc.OriginalID == orgId )
					{
						mappedRoomDoc = doc;
						return true;
					}
				}
				while( GetNext( ref doc ) );
			}

			mappedRoomDoc = null;
			return false;
		}

		public bool GetNoneMappedType( out QrDataMappedRoomDoc mappedRoomDoc )
		{
			QrDataMappedRoomDoc doc;

			if( GetFirst( out doc ) )
			{
				do
				{
					if( doc.Type == QRMappedType.None )
					{
						mappedRoomDoc = doc;
						return true;
					}
				}
				while( GetNext( ref doc ) );
			}

			mappedRoomDoc = null;
			return false;
		}
		/// <summary>
		/// The stored match is removed before the incoming room is appended, so a replaced pair
		/// moves to the end of the child list.
		/// </summary>
		public void Add( QrDataMappedRoomDoc mappedRoomDoc )
		{
			QrDataMappedRoomDoc found;
			if( FindMappedRoom( mappedRoomDoc, out found ) )
				base.RemoveChild( found );
		
			base.AppendChild( mappedRoomDoc );
		}

		public void RemoveAll() { RemoveAllChildren(); }
		public void Remove( QrDataMappedInfoDoc doc ) { base.RemoveChild( doc ); }
		/// <summary>
		/// GetFirstChild is given a new, empty room document, and that object becomes the result;
		/// doc is null when there are no children.
		/// </summary>
		public bool GetFirst( out QrDataMappedRoomDoc doc )
		{
			QrDataMappedRoomDoc roomDoc = new QrDataMappedRoomDoc();

			if( GetFirstChild( roomDoc ) == false )
			{
				doc = null;
				return false;
			}
			doc = roomDoc;
			return true;
		}
		public bool GetNext( QrDataMappedRoomDoc doc, out QrDataMappedRoomDoc nextDoc )
		{
			QrDataMappedRoomDoc roomDoc = new QrDataMappedRoomDoc();

			if( GetNextChild( doc, roomDoc ) == false )
			{
				nextDoc = null;
				return false;
			}
			nextDoc = roomDoc;
			return true;
		}
		/// <summary>
		/// Reads doc as the current position and then overwrites the same variable with the next
		/// room, or with null at the end. The null is what ends the do-while loops above.
		/// </summary>
		public bool GetNext( ref QrDataMappedRoomDoc doc )
		{
			return GetNext( doc, out doc );
		}
		#endregion
	}

}
