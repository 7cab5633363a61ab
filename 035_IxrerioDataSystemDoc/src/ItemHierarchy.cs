/*
 * Opens, creates, copies and saves item-hierarchy databases. Each database is a zip file named
 * IH_<code>.zip in the database directory or one of its subfolders. Opened documents go into a
 * static table keyed by profile code, or by code plus the last path segment. As a result, every
 * ItemHierarchy with the same key works on one IHMainDoc and sees the others' edits. An unknown
 * profile code falls back to the generic code "00". Static factory methods choose among private
 * constructors that load, save, copy or deserialize a document and then register it.
 */
using System;
using Core.Data;
using Core.Sys;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
namespace Ixrerio.Data.SystemDoc
{
	/// <summary>
	/// Holder for a shared IHMainDoc, stored as the value in ItemHierarchy's open-document table.
	/// </summary>
	internal class OpenIHDocData
	{
		private readonly IHMainDoc _mainDoc;
		public OpenIHDocData( IHMainDoc mainDoc )
		{
			_mainDoc = mainDoc;
		}
		public IHMainDoc MainDoc
		{
			get { return _mainDoc; }
		}
	}
	
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public class ItemHierarchy
	{
		/// <summary>
		/// The delimiter which  separates units within the key path.
		/// </summary>
		public const char PATH_SEPARATOR = '\\';
		private const string FILE_NAME_PREFIX = "IH_";
		private const string GENERIC_PROFILE_CODE = "00";

		private string _myFileName = null;
		private string _myProfileCode = null;
		/// <summary>
		/// Filled on the first GetDatabaseDirectory call and reused after that.
		/// </summary>
		private static string _databaseDirectory = null;
		/// <summary>
		/// Holds the last result of GetAvailableDatabaseCodes and is replaced on each call.
		/// </summary>
		private static string[] _databaseCodes = null;
		/// <summary>
		/// Process-wide cache of opened documents; this class only adds or overwrites entries.
		/// </summary>
		private static Dictionary<string, OpenIHDocData> _hashOpenDocs = new Dictionary<string, OpenIHDocData>();

		private IHMainDoc _mainDoc = null;

		//
		// Construction
		//
		public ItemHierarchy( string profileCode )
		{
			// A code with no file on disk becomes "00" before anything else, so both the cache key
			// and the loaded file are the generic ones.
			if ( ! ProfileExists( profileCode ) )
				profileCode = GENERIC_PROFILE_CODE;

			_myProfileCode = profileCode;
			// A profile opened before reuses its cached document and skips Load; otherwise the
			// file is loaded once and cached.
			if ( _hashOpenDocs.ContainsKey( profileCode ) )
			{
				OpenIHDocData docData = _hashOpenDocs[profileCode];
				_mainDoc = docData.MainDoc;
			}
			else
			{
				_mainDoc = new IHMainDoc();
				Load();

				OpenIHDocData docData = new OpenIHDocData( _mainDoc );
				_hashOpenDocs[ profileCode ] = docData;
			}
		}
		public ItemHierarchy( string profileCode, string pathModifier, int signatureHelper )
		{
			// The existence check looks in the pathModifier subfolder, and the "00" fallback is
			// still paired with that same modifier below.
			if ( !ProfileExists( profileCode, pathModifier ) )
				profileCode = GENERIC_PROFILE_CODE;

			_myProfileCode = profileCode;
			// The cache key is the profile code plus the text after the last backslash in
			// pathModifier: "00" with "Regions\East" gives "00East", and a modifier with no
			// backslash is appended whole. Modifiers ending in the same segment therefore share
			// one cached document.
			var str = profileCode + ( pathModifier.Contains( "\\" ) ? pathModifier.Substring( pathModifier.LastIndexOf( PATH_SEPARATOR ) + 1 ) : pathModifier );
			if ( _hashOpenDocs.ContainsKey( str ) )
			{
				OpenIHDocData docData = _hashOpenDocs[str];
				_mainDoc = docData.MainDoc;
			}
			else
			{
				_mainDoc = new IHMainDoc();
				Load(pathModifier);
				OpenIHDocData docData = new OpenIHDocData( _mainDoc );
				_hashOpenDocs[str] = docData;
			}
		}
		/// <summary>
		/// Used by CreateNewDatabase: saves the supplied document to the profile's file at once,
		/// then registers it, replacing any cached entry.
		/// </summary>
		private ItemHierarchy( string profileCode, IHMainDoc ihDoc )
		{
			_myProfileCode = profileCode;
			_mainDoc = ihDoc;
			Save();
			OpenIHDocData docData = new OpenIHDocData( _mainDoc );
			_hashOpenDocs[_myProfileCode] = docData;
		}
		/// <summary>
		/// Opened by file name, so _myProfileCode stays null. ProfileCode then derives the code
		/// from the name, and Save writes back to this file. This instance is not added to the
		/// cache.
		/// </summary>
		private ItemHierarchy( string fileName, bool fromFile )
		{
			_mainDoc = new IHMainDoc();
			IHMainDoc.Load( fileName );
			_myFileName = fileName;
		}
		/// <summary>
		/// Used by CreateNewDatabaseFrom: loads the old profile's file, then saves under the new
		/// code and caches it under that code.
		/// </summary>
		private ItemHierarchy( string oldProfileCode, string newProfileCode )
		{
			_mainDoc = new IHMainDoc();
			IHMainDoc.Load( GetDatabaseFileName( oldProfileCode ) );
			_myProfileCode = newProfileCode;
			Save();
			OpenIHDocData docData = new OpenIHDocData( _mainDoc );
			_hashOpenDocs[newProfileCode] = docData;
		}
		/// <summary>
		/// Builds the document from a serialized buffer and caches it under the profile code; no
		/// file is written.
		/// </summary>
		private ItemHierarchy( string profileCode, byte[] buffer )
		{
			_myProfileCode = profileCode;
			_mainDoc = new IHMainDoc();
			_mainDoc.Deserialize( buffer );
			OpenIHDocData docData = new OpenIHDocData( _mainDoc );
			_hashOpenDocs[_myProfileCode] = docData;
		}
		//
		// Properties
		//
		public string ProfileCode
		{
			get
			{
				if ( _myProfileCode != null )
					return _myProfileCode;
				// Derives the code from the file name. For example, "/db/IH_AB.zip" becomes
				// "IH_AB.zip", then "AB.zip" after the last underscore, then "AB" before the last
				// dot. The name must contain a dot.
				int pos = _myFileName.LastIndexOf(Path.DirectorySeparatorChar);
				string temp = _myFileName.Substring( pos + 1 );
				pos = temp.LastIndexOf( '_' );
				if ( pos >= 0 )
					temp = temp.Substring( pos + 1 );
				pos = temp.LastIndexOf( '.' );
				temp = temp.Substring( 0, pos );

				return temp;
			}
		}

		public IHMainSimilarDoc SimilarDoc
		{
			get { return _mainDoc.SimilarDoc; }
			set { _mainDoc.SimilarDoc = value; }
		}
		public IHMainRelatedDoc RelatedDoc
		{
			get { return _mainDoc.RelatedDoc; }
			set { _mainDoc.RelatedDoc = value; }
		}
		public IHMainReferenceDoc ReferenceDoc
		{
			get { return _mainDoc.ReferenceDoc; }
			set { _mainDoc.ReferenceDoc = value; }
		}
		public IHMainReferenceDoc2 ReferenceDoc2
		{
			get { return _mainDoc.ReferenceDoc2; }
			set { _mainDoc.ReferenceDoc2 = value; }
		}
		public IHMainEldaVioDoc EldaVioDoc
		{
			get { return _mainDoc.EldaVioDoc; }
			set { _mainDoc.EldaVioDoc = value; }
		}

		public static string EldaVioPath
		{
			get { return "ELDAVIO"; }
		}
		public static string ReferencePath
		{
			get { return "REFERENCE"; }
		}
		public static string RelatedPath
		{
			get { return "RELATED"; }
		}
		public static string SimilarPath
		{
			get { return "SIMILAR"; }
		}

		/// <summary>
		/// With no document held, this returns false and a null childDoc; otherwise the document
		/// performs the lookup.
		/// </summary>
		public bool FindPath( string path, out IHBaseDoc childDoc  )
		{
			childDoc = null;
			if ( _mainDoc != null )
			{
				return _mainDoc.FindPath( path, out childDoc );
			}
			return false;
		}
		public long CountTree()
		{
			return _mainDoc.CountTree();
		}
		//
		// Methods
		//
		public bool Load()
		{
			return IHMainDoc.Load( GetDatabaseFileName( _myProfileCode ) );
		}
        public bool Load(string pathModifier)
        {
            return IHMainDoc.Load(GetDatabaseFileName(_myProfileCode, pathModifier));
        }
		/// <summary>
		/// Instances opened by code save to IH_&lt;code&gt;.zip directly in the database directory,
		/// even when opened with a pathModifier. Instances opened from a file save to that file.
		/// </summary>
		public bool Save()
		{
			if ( _myProfileCode != null )
				return _mainDoc.Save( GetDatabaseFileName( _myProfileCode ) );
			else
				return SaveTo( _myFileName );
		}
		public bool SaveTo( string fileName )
		{
			return _mainDoc.Save( fileName );
		}
		public byte[] Serialize()
		{
			return _mainDoc.Serialize();
		}

		//
		// Static Methods
		//
		public static ItemHierarchy Deserialize( string profileCode, byte[] buffer )
		{
			return new ItemHierarchy( profileCode, buffer );
		}
		public static ItemHierarchy OpenCurrentProfileDatabase( string profileCode )
		{
			return new ItemHierarchy( profileCode );
		}
        public static ItemHierarchy OpenCurrentProfileDatabase(string profileCode, string pathModifier)
        {
			return new ItemHierarchy( profileCode, pathModifier, 0 );
        }
		public static ItemHierarchy OpenDatabase( string profileCode )
		{
			return new ItemHierarchy( profileCode );
		}
		public static ItemHierarchy OpenDatabaseFromFile( string fileName )
		{
			return new ItemHierarchy( fileName, true );
		}
		/// <summary>
		/// Lists IH_*.zip files and strips the prefix and extension. Names are upper-cased first,
		/// so "IH_ab.zip" yields "AB". A missing directory gives an empty array.
		/// </summary>
		public static string[] GetAvailableDatabaseCodes()
		{ //Zip Files
			string dbDir = GetDatabaseDirectory();
			if ( ! Directory.Exists( dbDir ) )
			{
				_databaseCodes = new string[0];
				return _databaseCodes;
			}
			string[] files = Directory.GetFiles( dbDir, FILE_NAME_PREFIX + "*.zip");
			int count = files.Length;
			_databaseCodes = new string[count];
			for ( int n = 0; n < count; n++ )
			{
				string code = files[n].ToUpper();
				int pos = code.LastIndexOf( FILE_NAME_PREFIX );
				code = code.Substring( pos + FILE_NAME_PREFIX.Length );
                int pos2 = code.ToLower().IndexOf( ".zip" );
				_databaseCodes[n] = code.Substring( 0, pos2 );
			}
            return _databaseCodes;
		}
		/// <summary>
		/// Returns each given code that has no file yet, plus "00" when the generic file is
		/// missing.
		/// </summary>
		public static string[] GetUnusedProfileCodes( string[] allProfiles )
		{
			System.Collections.Generic.List<string> unusedCodes = new System.Collections.Generic.List<string>();
			foreach ( string newCode in allProfiles )
			{
				if ( ! ProfileExists( newCode ) )
					unusedCodes.Add( newCode );
			}

			if ( ! ProfileExists(GENERIC_PROFILE_CODE) )
				unusedCodes.Add( GENERIC_PROFILE_CODE );

			return unusedCodes.ToArray();
		}
		/// <summary>
		/// Succeeds only when the code has no file. The new empty database is saved immediately, so
		/// a second call for the same code returns false with null.
		/// </summary>
		public static bool CreateNewDatabase( string profileCode, out ItemHierarchy database )
		{
			if ( ! ProfileExists( profileCode ) )
			{
				database = new ItemHierarchy( profileCode, new IHMainDoc() );
				return true;
			}
			else
			{
				database = null;
				return false;
			}
		}
		/// <summary>
		/// Checks only that the new code has no file; the constructor reads the old code's file.
		/// </summary>
		public static bool CreateNewDatabaseFrom( string oldProfileCode, string newProfileCode, out ItemHierarchy newDatabase )
		{
			if ( ! ProfileExists( newProfileCode ) )
			{
				newDatabase = new ItemHierarchy( oldProfileCode, newProfileCode );
				return true;
			}
			else
			{
				newDatabase = null;
				return false;
			}
		}
	
		public static string GetDatabaseDirectory()
		{
			// Cached on first use, so later changes to Paths.ItemHierarchyPath are not seen here.
			if ( _databaseDirectory == null )
				_databaseDirectory = Paths.ItemHierarchyPath;
			return _databaseDirectory;
		}
		private static bool ProfileExists( string profileCode )
		{
			return File.Exists( GetDatabaseFileName( profileCode ) );
		}
		private static bool ProfileExists( string profileCode, string pathModifier )
		{
			return File.Exists( GetDatabaseFileName( profileCode, pathModifier ) );
		}
		private static string GetDatabaseFileName( string profileCode )
		{
			return Path.Combine( GetDatabaseDirectory(), FILE_NAME_PREFIX + profileCode + ".zip" );
		}
        /// <summary>
        /// Puts the file in the pathModifier subfolder of the database directory; by Path.Combine's
        /// rules, a rooted pathModifier replaces the directory.
        /// </summary>
        private static string GetDatabaseFileName( string profileCode,string pathModifier )
        {
            string pathString = Path.Combine(GetDatabaseDirectory(), pathModifier);
            return Path.Combine(pathString, FILE_NAME_PREFIX + profileCode + ".zip");
        }
		
	}

}
