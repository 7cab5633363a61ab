/*
 * Base node of an item hierarchy kept as XML elements: a node's text value is its Description, and
 * its child elements are further nodes. GetFirst, GetNext and GetPrev read a child as a plain
 * IHBaseDoc, then rebuild it through CreateCorrectType as the subclass matching its tag. Attach
 * asks the virtual CanAttach about the subclass's AttachableTypes mask before
 * AttachIgnoreStructure inserts the child in Description order. FindPath and FindChild resolve
 * backslash-separated description paths down the tree.
 */
namespace Ixrerio.Data.SystemDoc
{
	using Core.Sys;

	//=========================================
	/// <summary>
	/// Encapsulates one node of item hierarchy data
	/// </summary>
	[ClassCertified ( NoMonetaryCalculations = true )]
	public class IHBaseDoc : XactDoc
	{
		//==============================
		public IHBaseDoc()
		{
		}

		//==============================
		public IHBaseDoc( XMLTag tag ) : base ( tag )	{	}

		//==============================
		public IHBaseDoc( IHBaseDoc peer ) : base( peer ) {	}
		//=========================================
		public IHBaseDoc( XactDoc parent, XMLTag tag ) : base( parent, tag )
		{
		}

		//==============================
		/// <summary>
		/// Find a child containing a particular path
		/// </summary>
		/// <param name="path">the path asking for whose child we return</param>
		/// <param name="childDoc">the child we found</param>
		/// <returns>true if found</returns>
		public bool FindPath(string path, out IHBaseDoc childDoc)
		{
			// Walks one level per call, and the segment before the first backslash is never
			// compared with this node. Example: Root\A\B finds child A and calls
			// A.FindPath("A\B"). That call finds child B and calls B.FindPath("B"). With no
			// backslash left, B returns itself only if "B" equals its Description exactly,
			// untrimmed.
			int slash = path.IndexOf( '\\' );
			if( slash < 0 )
			{
				if( path == this.Description )
				{
					childDoc = this;
					return true;
				}
				else
				{
					childDoc = null;
					return false;
				}
			}
			string rest = path.Substring( slash + 1 );
			slash = rest.IndexOf( '\\' );
			string nextName;
			if( slash < 0 )
			{
				nextName = rest;
			}
			else
			{
				nextName = rest.Substring( 0, slash );
			}
			IHBaseDoc child = this.FindChild( nextName );
			if( child != null )
			{
				return child.FindPath( rest, out childDoc );
			}
			childDoc = null;
			return false;
		}

		//==============================
		/// <summary>
		/// Find the child with a matching description
		/// </summary>
		/// <param name="desc">the description</param>
		/// <returns>The child we found</returns>
		public IHBaseDoc FindChild(string desc)
		{
			// Returns the first child in stored order whose trimmed Description equals the trimmed
			// argument, already typed by CreateCorrectType, or null when nothing matches.
			string trimmedDesc = desc.Trim();
			IHBaseDoc child;
			if( this.GetFirst( out child ) )
			{
				do
				{
					if ( child.Description.Trim() == trimmedDesc )
					{
						return child;
					}
				}
				while( this.GetNext( ref child ) );
			}
			return null;
		}

		//==============================
		public bool AttachIgnoreStructure(IHBaseDoc newDoc)
		{
			string newDesc = newDoc.Description;
			IHBaseDoc oldDoc = new IHBaseDoc();
			// One untyped cursor is reused, and GetNextChild(oldDoc, oldDoc) moves it forward in
			// place.
			if( this.GetFirstChild( oldDoc ) )
			{
				do
				{
					// The new node goes before the first child that sorts after it under
					// culture-sensitive CompareTo, and equal descriptions go after existing ones.
					// Example: with children Apple and Cherry, Banana lands between them.
					if( oldDoc.Description.CompareTo( newDesc ) > 0 )
					{
						this.AddChildBefore( oldDoc, newDoc );
						return true;
					}
				}
				while( this.GetNextChild( oldDoc, oldDoc ) );
			}
			// No child sorts after the new one, or there are none; every path returns true.
			this.AppendChild( newDoc );
			return true;
		}
		//==============================
		public bool Attach(IHBaseDoc newDoc)
		{
			// On refusal nothing is changed, and subclasses can tighten the rule by overriding
			// CanAttach.
			if(!this.CanAttach( newDoc ) )
			{
				return false;
			}
			return this.AttachIgnoreStructure(newDoc);
		}
		//==============================
		public virtual bool CanAttach(IHBaseDoc newDoc)
		{
			IHDocTypes type = newDoc.Type;
			// Every bit of the new node's type must be in this node's mask. Example: with Data |
			// PLItem, a Data node passes because (Data | PLItem) & Data == Data, and a Header node
			// fails.
			return( ( this.AttachableTypes & type ) == type );
		}
		//==============================
		public virtual bool CanAttach(IHDocTypes type)
		{
			IHDocTypes defTypes = this.AttachableTypes & type;
			return( defTypes == type );
		}
		//==============================
		public void Remove( IHBaseDoc oldDoc )
		{
			this.RemoveChild( oldDoc );
		}
		//==============================
		public void RemoveAll()
		{
			this.RemoveAllChildren();
		}
		//==============================
		public bool GetFirst( out IHBaseDoc firstDoc )
		{
			return( GetFirst2( out firstDoc ) );
		}
		//==============================
		public bool GetNext( IHBaseDoc curDoc, out IHBaseDoc nextDoc )
		{
			return( GetNext2( curDoc, out nextDoc ) );
		}
		//==============================
		public virtual bool GetPrev( IHBaseDoc curDoc, out IHBaseDoc prevDoc )
		{
			return( GetPrev2( curDoc, out prevDoc ) );
		}
		//==============================
		public virtual bool GetFirst2( out IHBaseDoc firstDoc )
		{
			// The temporary untyped read is rebuilt as its tag's subclass, and an unrecognised tag
			// makes CreateCorrectType throw.
			IHBaseDoc tempDoc = new IHBaseDoc();
			bool goodRead = GetFirstChild( tempDoc );
			if( goodRead )
			{
				firstDoc = CreateCorrectType( tempDoc );
			}
			else
			{
				firstDoc = null;
			}
			return( goodRead );
		}
		//==============================
		public virtual bool GetNext( ref IHBaseDoc nextDoc )
		{
			// Advances in place: the passed node marks the position and is replaced by the next
			// one, or by null at the end.
			return( GetNext( nextDoc, out nextDoc ) );
		}
		//==============================
		public virtual bool GetNext2( IHBaseDoc curDoc, out IHBaseDoc nextDoc )
		{
			IHBaseDoc tempDoc = new IHBaseDoc();
			bool goodRead = GetNextChild( curDoc, tempDoc );
			if( goodRead )
			{
				nextDoc = CreateCorrectType( tempDoc );
			}
			else
			{
				nextDoc = null;
			}
			return( goodRead );
		}
		//==============================
		public virtual bool GetPrev( ref IHBaseDoc prevDoc )
		{
			return( GetPrev( prevDoc, out prevDoc ) );
		}
		//==============================
		public virtual bool GetPrev2( IHBaseDoc curDoc, out IHBaseDoc prevDoc )
		{
			IHBaseDoc tempDoc = new IHBaseDoc();
			bool goodRead = GetPrevChild( curDoc, tempDoc );
			if( goodRead )
			{
				prevDoc = CreateCorrectType( tempDoc );
			}
			else
			{
				prevDoc = null;
			}
			return( goodRead );
		}
		//==============================
		/// <summary>
		/// Gets a copy of the object created according to the tag name
		/// that it was constructed with.  That is, an IHDataDoc object
		/// created with "IHDATA" will return a new IHDataDoc object.
		/// It will be containing all of the data found in the peer.
		/// </summary>
		public IHBaseDoc	CreateCorrectType ( )
		{
			return CreateCorrectType ( this );
		}


		//==============================

		#region PROPERTIES

		//==============================
		public virtual IHDocTypes Type
		{
			get
			{
				return IHDocTypes.None;
			}
		}
		//==============================
		public string Description
		{
			get
			{
				return EleValue;
			}
			set
			{
				// Stored trimmed, so a null value throws.
				EleValue = value.Trim();
			}
		}
		//==============================
		public int		 Count
		{
			get
			{
				return GetChildCount();
			}
		}
		//==============================
		public virtual IHDocTypes AttachableTypes
		{
			get
			{
				return IHDocTypes.None;
			}
		}

		#endregion // PROPERTIES

		#region STATIC

		//==============================
		public virtual long CountTree( )
		{
			long count = 1 + this.GetChildCountRecursive();

			return count;
		}

		//==============================
		static public IHBaseDoc CreateCorrectType( IHBaseDoc xactDoc )
		{
			IHBaseDoc newDoc;
			XMLTag tag = xactDoc.DocTag;

			// Picks the subclass by element tag. IHDataBlockTranslationItemDoc shares the IHDATA
			// tag, so such elements come back as IHDataDoc.
			if( tag == IHHeaderDoc.TAG_NAME )
			{
				newDoc = new IHHeaderDoc();
			}
			else if( tag == IHImageDoc.TAG_NAME )
			{
				newDoc = new IHImageDoc();
			}
			else if ( tag == IHDataDoc.TAG_NAME )
			{
				newDoc = new IHDataDoc();
			}
			else if ( tag == IHItemDoc.TAG_NAME )
			{
				newDoc = new IHItemDoc();
			}
			else if( tag == IHHotSpotDoc.TAG_NAME )
			{
				newDoc = new IHHotSpotDoc();
			}
			else if( tag == IHItemGroupDoc.TAG_NAME )
			{
				newDoc = new IHItemGroupDoc();
			}
			else if( tag == IHMainReferenceDoc.TAG_NAME )
			{
				newDoc = new IHMainReferenceDoc();
			}
			else if( tag == IHMainRelatedDoc.TAG_NAME )
			{
				newDoc = new IHMainRelatedDoc();
			}
			else if( tag == IHMainSimilarDoc.TAG_NAME )
			{
				newDoc = new IHMainSimilarDoc();
			}
			else if( tag == IHMainEldaVioDoc.TAG_NAME )
			{
				newDoc = new IHMainEldaVioDoc();
			}
			else
			{
				// Not caught here, so it reaches callers of GetFirst, GetNext, GetPrev and
				// FindChild.
				throw new System.InvalidCastException("Item type is not valid item hierarchy document type: " + xactDoc.DocTagName );
			}
			newDoc.CloneReferenceFrom ( xactDoc );
			return newDoc;
		}

		#endregion

	}
}
