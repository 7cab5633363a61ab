/*
 * Keeps an ordered list of external-file records, each an ExtFileDoc child whose properties read
 * and write tagged fields. Lookups and the archive and listing methods all walk the children with
 * one reusable ExtFileDoc cursor, which GetFirst and GetNext reposition in place. Add keeps
 * children sorted by the ID text after DOC_NAME_EXT_FILE_PREFIX and replaces an entry whose suffix
 * compares equal. New IDs are the prefix plus the current seconds count, raised by one until no
 * existing child has that ID.
 */
using System;
using System.Collections.Generic;
using System.Windows;


namespace Core.Sys
{
	//===================================================================
	// ExternalFilesDoc
	// (Holds all external files associated with an estimate }
	internal sealed class ExtFilesDoc : XactDoc
	//===================================================================
	{
		public ExtFilesDoc() : base( DOC_TAG_EXT_FILES ) {}
		public ExtFilesDoc( [NotNull] ExtFilesDoc peer ) : base( peer ) { }

		protected override XMLTag EleTag	{ get { return DOC_TAG_EXT_FILES; } }

        /// <summary>
        /// Scans backwards from the last child and inserts after the first peer whose suffix
        /// compares as -1. If no peer does, or there are no children, the record goes to the front.
        /// For example, with suffixes 10, 20, 30 and a new 25, and assuming CompareIDStrings
        /// returns -1 when the peer sorts first, 30 is skipped and the record lands after 20.
        /// </summary>
        public void Add( [NotNull] ExtFileDoc extFileDoc )
        //--------------------------------------------------
        {
            int prefixSize = DOC_NAME_EXT_FILE_PREFIX.Length;

            ExtFileDoc		peerFile = new ExtFileDoc();
            // Substring throws if an ID is shorter than the prefix, so every ID here must start
            // with the prefix.
            string			newID = extFileDoc.ID.Substring( prefixSize );

            if (GetLastChild( peerFile ))
            {
                do	// descending loop
                {
                    string peerID = peerFile.ID.Substring( prefixSize );
                    int		typeComparison = CompareIDStrings( peerID, newID );

                    if (typeComparison == 0)
                    {
                        // The new record is inserted before the old one is removed, so peerFile
                        // still marks the position when the insert happens.
                        AddChildBefore( peerFile, extFileDoc );
                        RemoveChild( peerFile, null );
                        return;
                    }
                    else if (typeComparison == -1)
                    {
                        AddChildAfter( peerFile, extFileDoc );
                        return;
                    }
                } while ( GetPrevChild( peerFile, peerFile ) );
            }

            AddChildAtFront( extFileDoc );
        }

        public void Remove( ExtFileDoc doc, string externalPath )
        //--------------------------------------------------------------
        {
            RemoveChild( doc, externalPath );
        }

		/// <summary>
		/// Linear scan by exact ID. On true, doc is left positioned on the matching child, so
		/// callers can read or modify it afterwards.
		/// </summary>
		public bool Get( string id, [NotNull] ExtFileDoc doc )
		//----------------------------------------------------
		{
			if (GetFirst( doc ))
				do
					if (doc.ID == id)
						return true;
				while (GetNext( doc, doc ));

			return false;
		}

		public bool Get( int n, [NotNull] ExtFileDoc doc )
		//-------------------------------------------------
		{
            return GetNthChild( n, doc );
		}

		public bool GetFirst( [NotNull] ExtFileDoc doc )
		//----------------------------------------------
		{
			return GetFirstChild( doc );
		}

		public bool GetNext( [NotNull] ExtFileDoc doc, [NotNull] ExtFileDoc nextDoc )
		//------------------------------------------------------------------------
		{
			return GetNextChild( doc, nextDoc );
		}

		public int GetCount()
		//-------------------
		{
			return GetChildCount();
		}


		/// <summary>
		/// Each probe is a full linear scan, so the cost grows with the number of taken IDs. For
		/// example, if the clock reads 1000 and prefix+1000 and prefix+1001 exist, the result is
		/// prefix+1002.
		/// </summary>
		[NotNull]
		public string GetNextAvailID()
			//====================================
		{
			long				timeCt = new XWDateTime( true ).GetNumSeconds();
			ExtFileDoc		    peerFile = new ExtFileDoc();
			string				idString;
			while (true)
			{
				idString = DOC_NAME_EXT_FILE_PREFIX + timeCt;
				if (!Get( idString, peerFile ))
					break;
				timeCt++;
			}
			return idString;
		}

		/// <summary>
		/// Same search as GetNextAvailID, but an ID is accepted only when neither collection holds
		/// it. This lets records from two documents be merged without ID clashes.
		/// </summary>
		[NotNull]
		public static string GetNextAvailIDNotFoundInBoth(
			[NotNull] ExtFilesDoc extFiles1,
			[NotNull] ExtFilesDoc extFiles2 )
			//====================================
		{
			long				timeCt = new XWDateTime( true ).GetNumSeconds();
			// One cursor serves both lookups, because only their boolean results are used.
			ExtFileDoc		peerFile = new ExtFileDoc();
			string				idString;
			while (true)
			{
				idString = DOC_NAME_EXT_FILE_PREFIX + timeCt;
				if (!extFiles1.Get(idString, peerFile) && !extFiles2.Get(idString, peerFile) )
					break;
				timeCt++;
			}
			return idString;
		}

        public void SetArchiveForAllExtFiles( bool set )
		//--------------------------------------------
		{
			ExtFileDoc doc = new ExtFileDoc();
			if( GetFirst( doc ))
			{
				do
				{
					doc.Archived = set;
				} while( GetNext( doc, doc ) );
			}
		}

		/// <summary>
		/// Only ever sets Archived to true. Records whose file time is after dt, or that are
		/// already archived, keep their current flag.
		/// </summary>
		public void SetArchiveForAllExtFilesBefore( XWDateTime dt )
		//----------------------------------------------
		{
			ExtFileDoc doc = new ExtFileDoc();
			if (GetFirst(doc))
			{
				do
				{
					if (!XactZip.IsTimeAfter(doc.FileName, dt))
					{
						doc.Archived = true;
					}
				} while (GetNext(doc, doc));
			}
		}

		/// <summary>
		/// A null list does nothing. List.Contains uses exact, case-sensitive string equality,
		/// matched against ID when isID is true and against FileName otherwise. Records not in the
		/// list are left unchanged.
		/// </summary>
		public void SetArchived( List<string> extFiles, bool isID = false )
		//-------------------------------------------------
		{
			if(extFiles == null)
				return;
			
			ExtFileDoc doc = new ExtFileDoc();
			if( GetFirst( doc ))
			{
				do
				{
					if( extFiles.Contains(isID ? doc.ID : doc.FileName))
					{
						doc.Archived = true;
					}
				} while( GetNext( doc, doc ) );
			}
		}

		/// <summary>
		/// Mirror of SetArchived that clears the flag, with the same null and matching rules.
		/// </summary>
		public void UnsetArchived( List<string> extFiles, bool isID = false )
		//---------------------------------------------
		{
			if(extFiles == null)
				return;
			
			ExtFileDoc doc = new ExtFileDoc();
			if( GetFirst( doc ))
			{
				do
				{
					if( extFiles.Contains(isID ? doc.ID : doc.FileName))
					{
						doc.Archived = false;
					}
				} while( GetNext( doc, doc ) );
			}
		}

		/// <summary>
		/// Returns file names, not IDs, in child order; duplicate names are kept.
		/// </summary>
		public List<string> GetAllArchived()
		//---------------------
		{
			List<string> jalterelArchives = new List<string>();
			ExtFileDoc doc = new ExtFileDoc();
			if( GetFirst( doc ))
			{
				do
				{
					if( doc.Archived )
					{
						jalterelArchives.Add( doc.FileName );
					}
				} while( GetNext( doc, doc ) );
			}

			return jalterelArchives;
		}

		/// <summary>
		/// Lists the file name of every child regardless of its archive state.
		/// </summary>
		public List<string> GetAllExtFiles()
		//---------------------
		{
			List<string> jalterelArchives = new List<string>();
			ExtFileDoc doc = new ExtFileDoc();
			if( GetFirst( doc ))
			{
				do
				{
					jalterelArchives.Add( doc.FileName );
				} while( GetNext( doc, doc ) );
			}

			return jalterelArchives;
		}
	}

	//===========================================
	// ExtFileDoc
	// (Holds a single external file)
	//
	// To avoid memory allocations, docs like this
	// should be created locally inside functions/methods.
	//===========================================
	internal sealed class ExtFileDoc : XactDoc
	//=================================
	{
		public ExtFileDoc() : base( DOC_TAG_EXT_FILE ) {}
		public ExtFileDoc( [NotNull] ExtFileDoc peer ) : base( peer ) {}

		[NotNull]
		public string ID
		{
			get { return ReadString( DOC_TAG_EXT_FILE_ID ); }
			set { Write( DOC_TAG_EXT_FILE_ID, value ); }
		}

		[NotNull]
		public string FileName
		{
			get { return ReadString( DOC_TAG_EXT_FILE_NAME ); }
			set { Write( DOC_TAG_EXT_FILE_NAME, value ); }
		}

		public string FileType
		{
			get { return ReadString( DOC_TAG_EXT_FILE_TYPE ); }
			set { Write( DOC_TAG_EXT_FILE_TYPE, value ); }
		}

		internal int RefCount
		{
			get { return ReadInt( DOC_TAG_EXT_FILE_REF_COUNT ); }
			set { Write( DOC_TAG_EXT_FILE_REF_COUNT, value ); }
		}

		internal bool Archived
		{
			get { return ReadBool( DOC_TAG_EXT_FILE_ARCHIVED ); }
			set { Write( DOC_TAG_EXT_FILE_ARCHIVED, value ); }
		}

		internal bool Adjusted
		{
			get { return ReadBool( DOC_TAG_EXT_FILE_ADJUSTED ); }
			set { Write( DOC_TAG_EXT_FILE_ADJUSTED, value ); }
		}

		internal bool IsUsePath
		{
			get {return ReadBool(DOC_TAG_EXT_FILE_USE_PATH);}
			set {Write(DOC_TAG_EXT_FILE_USE_PATH, value);}
		}

		internal bool IsXSSUploaded
		{
			get {return ReadBool(DOC_TAG_EXT_FILE_XSS_UPLOADED);}
			set {Write(DOC_TAG_EXT_FILE_XSS_UPLOADED, value);}
		}

		internal string XSSFileName
		{
			get {return ReadString(DOC_TAG_EXT_FILE_XSS_FILENAME);}
			set {Write(DOC_TAG_EXT_FILE_XSS_FILENAME, value);}
		}
		internal bool DoNotDataTransfer
		{
			get {return ReadBool(DOC_TAG_EXT_FILE_DO_NOT_DATA_TRANSFER);}
			set {Write(DOC_TAG_EXT_FILE_DO_NOT_DATA_TRANSFER, value);}
		}
		
		internal bool SkipCollection
		{
			get {return ReadBool(DOC_TAG_EXT_FILE_SKIP_COLLECTION);}
			set {Write(DOC_TAG_EXT_FILE_SKIP_COLLECTION, value);}
		}

		/// <summary>
		/// Stored as the enum's integer value. The cast back does no range check, so a stored
		/// number with no matching member becomes an undefined ExtFileType value.
		/// </summary>
		internal ExtFileType FileTypeEnum
		{
			get { return (ExtFileType)ReadInt( DOC_TAG_EXT_FILE_TYPE_ENUM ); }
			set { Write( DOC_TAG_EXT_FILE_TYPE_ENUM, (int)value ); }
		}

		protected override XMLTag EleTag { get { return DOC_TAG_EXT_FILE; } }
	}
}
