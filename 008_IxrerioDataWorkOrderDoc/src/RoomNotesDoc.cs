/*
 * Keeps RoomNoteDoc children sorted by ascending GroupID, with one note per group when notes go
 * through Add. Add replaces a note of the same group or inserts before the first larger group. Get
 * walks the same order and stops at the first larger GroupID, so it depends on that ordering.
 * GetFirst and GetNext hand out a new RoomNoteDoc for each step, and the enumerator and indexer
 * build on child lookups.
 */
using System.Collections;
using Core.Sys;

namespace Ixrerio.Data.WorkOrderDoc 
{
	#region RoomNotesDoc

	[ClassCertified(NoMonetaryCalculations=true)]
	public class RoomNotesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<RoomNoteDoc> 
	{
		#region Constructors

		public RoomNotesDoc()
			:base(TAG_NAME)
		{}
		
		public RoomNotesDoc( RoomNotesDoc peer )
			: base( peer )
		{}
		
        public RoomNotesDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{}

		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

		#region Public Methods
		/// <summary>
		/// Example with groups 1, 3, 5: adding group 3 replaces the second note and adding 4 goes
		/// before 5. Adding 6 runs past the loop and is appended, as is any note added to an empty
		/// list.
		/// </summary>
		public void Add( RoomNoteDoc noteDoc )
		{
			RoomNoteDoc	candidate = new RoomNoteDoc();
			int groupID = noteDoc.GroupID;
			if( GetFirstChild( candidate ) )
			{
				// The same candidate is advanced in place by the GetNextChild call at the end of
				// the loop.
				do
				{
					int testGroupID = candidate.GroupID;
					int delta = testGroupID - groupID;

					// same grp,
					if( delta == 0 )
					{
						// Inserting before removing puts the new note at the old note's position.
						AddChildBefore( candidate, noteDoc );
						RemoveChild( candidate );
						return;
					}
					else if( delta > 0 )
					{
						AddChildBefore( candidate, noteDoc );
						return;
					}
				}
				while( GetNextChild( candidate, candidate ) );
			}
			AppendChild( noteDoc );

		}

		/// <summary>
		/// Does nothing when no note has that group.
		/// </summary>
		public void Remove( int grpID )
		{
			RoomNoteDoc doc;
			if( Get( grpID, out doc ) )
				Remove( doc );
		}

		public void Remove( RoomNoteDoc doc )
		{
			RemoveChild( doc );
		}

		/// <summary>
		/// On false, doc is null if the end was reached, or a reset document if a larger group was
		/// met, so callers must check the result before using doc.
		/// </summary>
		public bool Get( int grpID, out RoomNoteDoc doc )
		{
			if( GetFirst( out doc ) )
			{
				do
				{
					int testGroupID = doc.GroupID;
					int delta = testGroupID - grpID;

					// same grp,
					if( delta == 0 )
						return true;
					else if( delta > 0 )
					{
						doc.ResetDoc();
						return false;
					}
					
				}
				while( GetNext( ref doc ) );
			}
			return false;
		}

		public bool GetFirst( out RoomNoteDoc doc )
		{
			RoomNoteDoc firstDoc = new RoomNoteDoc();
			if( GetFirstChild( firstDoc ) )
			{
				doc = firstDoc;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext( RoomNoteDoc doc, out RoomNoteDoc nextDoc )
		{
			RoomNoteDoc candidate = new RoomNoteDoc();
			if( GetNextChild( doc, candidate ) )
			{
				nextDoc = candidate;
				return true;
			}
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Replaces the caller's reference with the next note, or with null at the end.
		/// </summary>
		public bool GetNext( ref RoomNoteDoc doc )
		{
			return GetNext( doc, out doc );
		}

		public IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<RoomNoteDoc>( this );
		}


		/// <summary>
		/// Returns null rather than throwing when there is no nth child.
		/// </summary>
		public RoomNoteDoc this[int n]
		{
			get
			{
				RoomNoteDoc candidate = new RoomNoteDoc();
				if( GetNthChild( n, candidate ) )
					return candidate;
				return null;
			}
		}
		#endregion

		#region Definitions

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ROOM_NOTES" );

		#endregion


	}

	#endregion

	#region RoomNoteDoc

	[ClassCertified(NoMonetaryCalculations=true)]
	public class RoomNoteDoc : XactDoc 
	{
		#region Constructors

		public RoomNoteDoc()
			:base(TAG_NAME)
		{}
		
		public RoomNoteDoc( RoomNoteDoc peer )
			: base( peer )
		{}
		
		public RoomNoteDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		#region Properties

		public int GroupID
		{
			get { return ReadInt( ATTR_GROUP_ID ); }
			set { Write( ATTR_GROUP_ID, value ); }
		}

		public string Note{
			get { return ReadEditorText(ATTR_NOTE); }
			set { WriteEditorText(ATTR_NOTE,value); }
		}

		#endregion

		#region Definitions

		internal static readonly XMLTag TAG_NAME			= XMLTagStrings.GetTag( "ROOM_NOTE" );
		internal static readonly XMLTag ATTR_GROUP_ID		= XMLTagStrings.GetTag( "groupID" );
		internal static readonly XMLTag ATTR_NOTE			= XMLTagStrings.GetTag( "note" );

		#endregion
	}

	#endregion


}
