/*
 * Two XML-backed document wrappers make up a custom filter: a PHASE element that holds filter
 * items, and a CUSTOM_PLFILTER root that holds phases and carries name, system flag, type, version
 * and last-modified attributes. Both classes reach their children the same way. Each lookup
 * creates an empty wrapper and asks the base document to bind it to a child node, and reports a
 * miss through its bool result. Insert finds an anchor child by ID and places the new child before
 * that anchor or before the anchor's next sibling, falling back to the front or the end of the
 * list. CombineFilterDocs uses the phase and item lookups to merge the first phase of one filter
 * into the first phase of another.
 */
using System;
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Phase element whose children are PLFilterItemDoc elements; ShowNone, Desc and ID are stored
	/// as attributes on the element itself.
	/// </summary>
	public class PLFilterPhaseDoc : XactDoc,
		System.Collections.IEnumerable,
		VelroFenDocGetFirst<PLFilterItemDoc>
	{
		public const string ROOT_ID		= "ROOT";

		static readonly XMLTag TAG_ID		= XMLTagStrings.GetTag("PHASE");
		static readonly XMLTag ATTR_ID		= XMLTagStrings.GetTag("id");
		static readonly XMLTag ATTR_DESC		= XMLTagStrings.GetTag("desc");
		static readonly XMLTag ATTR_SHOW_NONE		= XMLTagStrings.GetTag("showNone");

		public PLFilterPhaseDoc()						: base(TAG_ID) { }
		public PLFilterPhaseDoc( PLFilterPhaseDoc peer )				: base( peer ) { }
		public PLFilterPhaseDoc( XactDoc parent )				: base( parent, TAG_ID ) { }

		override protected XMLTag EleTag { get { return TAG_ID; } }

		public void Assign( PLFilterPhaseDoc peer ) { base.Assign( peer ); }

		public void Add( PLFilterItemDoc phaseDoc )					{ AppendChild( phaseDoc ); }
		/// <summary>
		/// Children A, B: Insert(X, "A", false) gives A, X, B; Insert(X, "B", false) gives A, B, X;
		/// Insert(X, "Z", true) with no Z gives X, A, B; Insert(X, "Z", false) gives A, B, X.
		/// </summary>
		public void Insert( PLFilterItemDoc phaseDoc, string id, bool insertBefore )
		{
			PLFilterItemDoc doc;

			if( Get( id, out doc ) )
			{
				if( insertBefore )
				{
					AddChildBefore( doc, phaseDoc );
				}
				else
				{
					// Inserting after the anchor is done as inserting before the anchor's next
					// sibling, so only AddChildBefore and AppendChild are needed.
					PLFilterItemDoc nextItem = new PLFilterItemDoc();

					if( GetNextChild( doc, nextItem ) )
					{
						AddChildBefore( nextItem, phaseDoc );
					}
					else
					{
						AppendChild( phaseDoc );
					}
				}
			}
			else if( insertBefore )
			{
				// An unknown ID with insertBefore puts the item at the front, or appends it when
				// the phase has no children yet.
				PLFilterItemDoc firstDoc = new PLFilterItemDoc();

				if( GetFirstChild( firstDoc ) )
				{
					AddChildBefore( firstDoc, phaseDoc );
				}
				else
				{
					AppendChild( phaseDoc );
				}
			}
			else
			{
				AppendChild( phaseDoc );
			}
		}
		/// <summary>
		/// Does nothing when no child has the given ID.
		/// </summary>
		public void Remove( string	id )				{ PLFilterItemDoc doc; if( Get( id, out doc ) ) Remove( doc ); }
		public void Remove( PLFilterItemDoc doc )				{ RemoveChild( doc ); }
		public void RemoveAll()							{ RemoveAllChildren(); }

		/// <summary>
		/// The out wrapper is always assigned, even when the result is false, unlike
		/// GetFirst/GetNext/GetPrev which set null on a miss.
		/// </summary>
		public bool Get( string	id, out PLFilterItemDoc	doc )		{ doc = new PLFilterItemDoc(); return GetDocFromID( id, doc ); }
		public bool GetFirst( out PLFilterItemDoc doc )				{ PLFilterItemDoc temp = new PLFilterItemDoc(); if( GetFirstChild( temp ) ) { doc = temp; return true; } else { doc = null; return false; } }
		public bool GetNext( PLFilterItemDoc	doc, out PLFilterItemDoc nextDoc )	{ PLFilterItemDoc temp = new PLFilterItemDoc(); if( GetNextChild( doc, temp ) ) { nextDoc = temp; return true; } else { nextDoc = null; return false; } }
		/// <summary>
		/// Lets a do/while loop advance one variable in place; the variable becomes null and the
		/// result false once the last child is passed.
		/// </summary>
		public bool GetNext( ref PLFilterItemDoc doc )					{ return GetNext( doc, out doc ); }
		public bool GetPrev( PLFilterItemDoc	doc, out PLFilterItemDoc prevDoc )	{ PLFilterItemDoc temp = new PLFilterItemDoc(); if( GetPrevChild( doc, temp ) ) { prevDoc = temp; return true; } else { prevDoc = null; return false; } }
		public bool GetPrev( ref PLFilterItemDoc doc )					{ return GetPrev( doc, out doc ); }
		public int GetPosition( PLFilterItemDoc doc )					{ return GetChildPos( doc ); }

		public int Count { get { return GetChildCount(); } }

		#region VelroFenDocGetFirst<PLFilterItemDoc> Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<PLFilterItemDoc>( this );
		}

		#endregion

		/// <summary>
		/// Returns null instead of throwing when GetNthChild finds no child at position n.
		/// </summary>
		public PLFilterItemDoc this[ int n ]
		{ 
			get
			{
				PLFilterItemDoc doc = new PLFilterItemDoc();
				if( GetNthChild( n, doc ) ) return doc; else return null;
			}
		}

		public bool ShowNone
		{ 
        get { return ReadBool( ATTR_SHOW_NONE ); }
			set { Write( ATTR_SHOW_NONE, value ); }
		}

		public string Desc
		{ 
        get { return ReadString( ATTR_DESC ); }
			set { Write( ATTR_DESC, value ); }
		}

		public string ID
		{ 
        get { return ReadString( ATTR_ID ); }
			set { Write( ATTR_ID, value ); }
		}
	}

	/// <summary>
	/// Root filter element; its children are PLFilterPhaseDoc elements, and it also supports
	/// ISerializable by delegating to the base document.
	/// </summary>
	public class PLFilterDoc : XactDoc, 
		System.Runtime.Serialization.ISerializable,
		System.Collections.IEnumerable,
		VelroFenDocGetFirst<PLFilterPhaseDoc>
	{
		public const int CurrentVersion = 2;

		static readonly XMLTag TAG_ID		= XMLTagStrings.GetTag("CUSTOM_PLFILTER");
		static readonly XMLTag ATTR_VERSION	= XMLTagStrings.GetTag("version");
		static readonly XMLTag ATTR_NAME		= XMLTagStrings.GetTag("name");
		static readonly XMLTag ATTR_SYSTEM		= XMLTagStrings.GetTag("isSys");
		static readonly XMLTag ATTR_TYPE		= XMLTagStrings.GetTag("type");
		static readonly XMLTag ATTR_LAST_MODIFIED	= XMLTagStrings.GetTag("lastModified");

		public PLFilterDoc()						: base(TAG_ID) { }
		/// <summary>
		/// Deserialization constructor, kept private because only the serialization runtime calls
		/// it; GetObjectData likewise hands everything to the base.
		/// </summary>
		private PLFilterDoc( SerializationInfo info, StreamingContext c ) : base( info, c ) { }
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context ) { base.GetObjectData( info, context ); }
		public PLFilterDoc( PLFilterDoc peer )					: base( peer ) { }
		public PLFilterDoc( XactDoc parent )					: base( parent, TAG_ID ) { }

		override protected XMLTag EleTag { get { return TAG_ID; } }

		public void Assign( PLFilterDoc peer )				{ base.Assign( peer ); }

		public int	Version	{ get { return ReadInt(	ATTR_VERSION ); }		set { Write( ATTR_VERSION,	value ); } }

		public void Add( PLFilterPhaseDoc phaseDoc )		{ AppendChild( phaseDoc ); }
		/// <summary>
		/// Same placement rules as PLFilterPhaseDoc.Insert, applied to phases instead of items.
		/// </summary>
		public void Insert( PLFilterPhaseDoc phaseDoc, string id, bool insertBefore )
		{
			PLFilterPhaseDoc doc;

			if( Get( id, out doc ) )
			{
				if( insertBefore )
				{
					AddChildBefore( doc, phaseDoc );
				}
				else
				{
					PLFilterPhaseDoc nextItem = new PLFilterPhaseDoc();

					if( GetNextChild( doc, nextItem ) )
					{
						AddChildBefore( nextItem, phaseDoc );
					}
					else
					{
						AppendChild( phaseDoc );
					}
				}
			}
			else if( insertBefore )
			{
				PLFilterPhaseDoc firstDoc = new PLFilterPhaseDoc();

				if( GetFirstChild( firstDoc ) )
				{
					AddChildBefore( firstDoc, phaseDoc );
				}
				else
				{
					AppendChild( phaseDoc );
				}
			}
			else
			{
				AppendChild( phaseDoc );
			}
		}
		public void Remove( string	id )				{ PLFilterPhaseDoc doc; if( Get( id, out doc ) ) Remove( doc ); }
		public void Remove( PLFilterPhaseDoc doc )			{ RemoveChild( doc ); }
		public void RemoveAll()							{ RemoveAllChildren(); }

		public bool Get( string	id, out PLFilterPhaseDoc	doc )	{ doc = new PLFilterPhaseDoc(); return GetDocFromID( id, doc ); }
		public bool GetFirst( out PLFilterPhaseDoc doc )		{ PLFilterPhaseDoc temp = new PLFilterPhaseDoc(); if( GetFirstChild( temp ) ) { doc = temp; return true; } else { doc = null; return false; } }
		public bool GetNext( PLFilterPhaseDoc	doc, out PLFilterPhaseDoc nextDoc )	{ PLFilterPhaseDoc temp = new PLFilterPhaseDoc(); if( GetNextChild( doc, temp ) ) { nextDoc = temp; return true; } else { nextDoc = null; return false; } }
		public bool GetNext( ref PLFilterPhaseDoc doc )		{ return GetNext( doc, out doc ); }
		public bool GetPrev( PLFilterPhaseDoc	doc, out PLFilterPhaseDoc prevDoc )	{ PLFilterPhaseDoc temp = new PLFilterPhaseDoc(); if( GetPrevChild( doc, temp ) ) { prevDoc = temp; return true; } else { prevDoc = null; return false; } }
		public bool GetPrev( ref PLFilterPhaseDoc doc )		{ return GetPrev( doc, out doc ); }
		public int GetPosition( PLFilterPhaseDoc doc )		{ return GetChildPos( doc ); }

		public int Count { get { return GetChildCount(); } }

		#region VelroFenDocGetFirst<PLFilterPhaseDoc> Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<PLFilterPhaseDoc>( this );
		}

		#endregion

		public PLFilterPhaseDoc this[ int n ]
		{ 
			get
			{
				PLFilterPhaseDoc doc = new PLFilterPhaseDoc();
				if( GetNthChild( n, doc ) ) return doc; else return null;
			}
		}

		public string Name					{ get { return ReadString( ATTR_NAME ); }			set { Write( ATTR_NAME,	value ); } }
		/// <summary>
		/// Stored as the text "true" or "false"; any other stored text reads back as false, because
		/// the comparison is exact and case-sensitive.
		/// </summary>
		public bool IsSystem				{ get { return (IsSys == "true"); }				set { IsSys = value ? "true" : "false"; } }
		string IsSys						{ get { return ReadString( ATTR_SYSTEM ); }			set { Write( ATTR_SYSTEM, value ); } }
		/// <summary>
		/// Stored as the enum's integer value and cast back on read.
		/// </summary>
		public PLFilterTypeEnum Type			{ get { return (PLFilterTypeEnum)ReadInt( ATTR_TYPE ); }		set { Write( ATTR_TYPE, (int)value ); } }
		public XWDateTime LastModified		{ get { return ReadDateTime ( ATTR_LAST_MODIFIED );	}	set { Write( ATTR_LAST_MODIFIED, value ); } }
	
		/// <summary>
		/// Only the first phase of each filter takes part. Items from plDoc2's first phase whose ID
		/// is not already in plDoc1's first phase are appended to it, and items with matching IDs
		/// keep plDoc1's settings. For example, first-phase items {a, b} in plDoc1 and {b, c} in
		/// plDoc2 leave plDoc1 with {a, b, c}, where b is plDoc1's own. Nothing changes when either
		/// Version is zero or negative, or when either filter or plDoc2's first phase is empty.
		/// plDoc1 is changed in place and never reassigned.
		/// </summary>
		public static void CombineFilterDocs( [NotNull] ref PLFilterDoc plDoc1, [NotNull] PLFilterDoc plDoc2 )
		{
			if( (plDoc1.Version <= 0) || (plDoc2.Version <= 0) )
			{
				return;
			}

			PLFilterPhaseDoc standardPhaseDoc;
			PLFilterPhaseDoc customPhaseDoc;
			PLFilterItemDoc customPhaseItemDoc;
			PLFilterItemDoc standardPhaseIemDoc;

			if( plDoc1.GetFirst( out standardPhaseDoc ) )
			{
				if( plDoc2.GetFirst( out customPhaseDoc ) )
				{
					if( customPhaseDoc.GetFirst( out customPhaseItemDoc ) )
					{
						// The do/while body is safe to enter because GetFirst has already bound an
						// item; GetNext(ref) ends the loop after the last item.
						do
						{
							// Check for duplicate settings
							if( !standardPhaseDoc.Get( customPhaseItemDoc.ID, out standardPhaseIemDoc ) )
							{
								// The new item is built from the custom item through its peer
								// constructor before it is appended to the standard phase.
								standardPhaseIemDoc = new PLFilterItemDoc( customPhaseItemDoc );

								standardPhaseDoc.Add( standardPhaseIemDoc );
							}
						} while( customPhaseDoc.GetNext( ref customPhaseItemDoc ) );
					}
				}
			}
		}
	}
}
