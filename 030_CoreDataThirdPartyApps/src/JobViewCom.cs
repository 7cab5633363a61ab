/*
 * Runs an external wrapper program to exchange data and parses what it returns.
 * GetFromJobView(command, ...) clears fixed-name files in the temp folder, writes the input text
 * to one of them, starts the wrapper hidden with the command and three file paths, waits up to two
 * minutes, then reads back a result file and an errors file. JVErrorDoc reads the errors file, and
 * its flags set JobViewDirectoryFound and the error text. SendXML turns the result into a
 * JobViewRetValEnum, while the list overload parses it into a JVItemsDoc of JVItemDoc children
 * that can be filtered by type. Failures are stored in _error rather than thrown, so callers check
 * IsError and ErrorMessage after a false or null result.
 */
using System;
using System.IO;
using Core.Data.Res;
using System.Reflection;
using System.Diagnostics;
using Core.Sys;

namespace Core.Data.ThirdPartyApps
{
	public class JobViewCom
	{
		/// <summary>
		/// Set from the errors document only when the wrapper exits in time; it keeps its old value
		/// after a timeout or a setup failure.
		/// </summary>
		bool _jobViewDirFound;

		public bool JobViewDirectoryFound { get { return _jobViewDirFound; } }

		/// <summary>
		/// Holds the latest failure text: an exception dump, a resource message or the wrapper's
		/// errorMsg. Each new failure overwrites it.
		/// </summary>
		string _error;

		public bool IsError { get { return !string.IsNullOrEmpty( _error ); } }
		public string ErrorMessage { get { return _error; } }

		/// <summary>
		/// Sends xmlStr as the input-file text with the command PassXactXML and reads the result
		/// file as an integer code. If the call fails or throws, the result is FUNCTION_CALL_FAILED
		/// and the reason is in _error.
		/// </summary>
		public JobViewRetValEnum SendXML( string xmlStr )
		{
			try
			{
				// call jobview 
				string retVal;
				string errStr;
				if ( GetFromJobView( "PassXactXML", xmlStr, out retVal, out errStr ) )
				{
					// convert
					int retValInt = 0;
					SysConvert.StringToInt( retVal, out retValInt );
					// The cast does no range check, so any integer the wrapper writes becomes an
					// enum value, even one that no member defines.
					return (JobViewRetValEnum)retValInt;
				}
			}
			catch ( Exception exc ) { _error = exc.ToString(); }

			return JobViewRetValEnum.FUNCTION_CALL_FAILED;
		}

		public enum ListTypeEnum { Companies, Jobs, Customers, CostCodes }
		/// <summary>
		/// Each list type maps to a command of the same name; for example, Jobs runs the wrapper
		/// with "Jobs" and the given path as the input text. The result is null on any failure,
		/// with the reason in _error.
		/// </summary>
		public JVItemsDoc GetFromJobView( ListTypeEnum type, string path )
		{
			string xmlStr = null;
			try
			{
				bool success = false;

				// An enum value outside the four cases leaves success false, so the method returns
				// null without setting _error.
				switch ( type )
				{
					case ListTypeEnum.Companies:
						{
							string errStr;
							success = GetFromJobView( "Companies", path, out xmlStr, out errStr );
							break;
						}

					case ListTypeEnum.Customers:
						{
							string errStr;
							success = GetFromJobView( "Customers", path, out xmlStr, out errStr );
							break;
						}

					case ListTypeEnum.Jobs:
						{
							string errStr;
							success = GetFromJobView( "Jobs", path, out xmlStr, out errStr );
							break;
						}

					case ListTypeEnum.CostCodes:
						{
							string errStr;
							success = GetFromJobView( "CostCodes", path, out xmlStr, out errStr );
							break;
						}
				}

				if ( !success )
					return null;
			}
			catch ( FileNotFoundException exc )
			{
				_error = exc.ToString();
				return null;
			}
			catch ( Exception exc ) 
			{
				_error = exc.ToString();
				return null;
			}

			// build items
			var items = new JVItemsDoc();
			// xmlStr can still be null after a successful run if the result file could not be
			// read; that case reports invalid data, just as a parse failure does.
			if ( xmlStr == null || items.BuildFromList( xmlStr ) == false )
			{
				_error = RS.JOB_VIEW_ERROR_INVALID_DATA;
				return null;
			}

			return items;
		}
		/// <summary>
		/// path is written as the text of the input file; it is not opened here. The result is true
		/// only when the wrapper exits within the timeout and the errors document does not set
		/// isError. Because the file names are fixed, each call replaces the files of the one
		/// before it.
		/// </summary>
		public bool GetFromJobView( string command, string path, out string xmlStr, out string xmlStrErrors )
		{
			xmlStr = null;
			xmlStrErrors = null;

			// file constants
			var outFileErrors = Paths.TempPath + @"\xactasystcomm_out_errors.xml";  // errors doc is 1st param
			var outFileXML = Paths.TempPath + @"\xactasystcomm_out_XML.xml";		// outdoc is 2nd param
			var inFile = Paths.TempPath + @"\xactasystcomm_in.xml";		// incoming document is path

			// executable wrapper
			// this file is created by installer
			var wrapperExeName = Path.Combine( Paths.SoftwareCorePath, "xactasystwrapper.exe" );

			// clean up and setup files
			if ( !SetupFiles( path, inFile, outFileXML, outFileErrors ) )
				return false;

			// invoke app
			if ( !File.Exists( wrapperExeName ) )
			{
				_error = "Unable to find " + wrapperExeName;
				return false;
			}

			var procInfo = new ProcessStartInfo( wrapperExeName );
			procInfo.WindowStyle = ProcessWindowStyle.Hidden;
			procInfo.CreateNoWindow = true;
			procInfo.UseShellExecute = false;
			// Gives the command unquoted, then the input, output and errors paths in quotes. The
			// quotes keep temp paths that contain spaces as single arguments, but a command
			// containing a space would split.
			procInfo.Arguments = string.Format( "{0} \"{1}\" \"{2}\" \"{3}\"", command, inFile, outFileXML, outFileErrors );

			// start process and wait for completion
			var proc = Process.Start( procInfo );

			// 2 × 60 × 1000 = 120000 ms. If Process.Start returns null or the wait runs out, the
			// timeout message is recorded, and nothing here stops the process.
			int milliSeconds = 2 * 60 * 1000;
			if ( proc != null && proc.WaitForExit( milliSeconds ) )
			{
				// get files
				xmlStr = LoadOutFile( outFileXML );
				xmlStrErrors = LoadOutFile( outFileErrors );

				var docErrors = new JVErrorDoc();
				docErrors.LoadString( xmlStrErrors );
				// The flag is copied before the error check, so it is updated even when the
				// wrapper reports an error.
				_jobViewDirFound = docErrors.JobViewDirFound;
				if ( docErrors.IsError )
				{
					_error = docErrors.ErrorMessage;
					return false;
				}

				return true;
			}
			else
				_error = RS.JOB_VIEW_TIMED_OUT;

			return false;
		}

		/// <summary>
		/// Deletes the leftover files first, so output from an earlier run cannot be read as this
		/// run's result, and then writes path as the input. Any exception gives false with the text
		/// in _error.
		/// </summary>
		private bool SetupFiles( string path, string inFile, string outFileXML, string outFileErrors )
		{
			try
			{
				// clean up old files
				SysFile.SafeDeleteFile( inFile );
				SysFile.SafeDeleteFile( outFileXML );
				SysFile.SafeDeleteFile( outFileErrors );

				// create input file
				File.WriteAllText( inFile, path );

				return true;
			}
			catch( Exception exc )
			{
				_error = exc.ToString();
			}

			return false;
		}

		/// <summary>
		/// Returns null when the file is missing or unreadable, for example when the wrapper did
		/// not write it.
		/// </summary>
		private string LoadOutFile( string fileName )
		{
			try
			{
				// load file
				return File.ReadAllText( fileName );
			}
			catch( Exception exc )
			{
				_error = exc.ToString();
			}

			return null;
		}
    }

	/// <summary>
	/// Walks the child ITEM elements through GetFirst and GetNext and skips any child whose type
	/// doesn't match TypeFilter. Count and the indexer rescan from the first child on every call.
	/// </summary>
	public class JVItemsDoc : XactDoc, System.Collections.IEnumerable, VelroFenDocGetFirst<JVItemDoc>
	{
		JobViewItemTypeEnum _typeFilter;

		public JVItemsDoc() : base( XMLTagStrings.GetTag( "ITEMS" ) ) { }

		public bool BuildFromList( string itemList )
		{
			// put items in doc
			var encoding = new System.Text.ASCIIEncoding();
			// ASCIIEncoding turns any non-ASCII character into '?' before parsing, so names with
			// accents lose those characters.
			byte[] bytes = encoding.GetBytes( itemList );
			return base.Load( bytes, false );
		}

		public JobViewItemTypeEnum TypeFilter
		{
			get { return _typeFilter; }
			set { _typeFilter = value; }
		}

		/// <summary>
		/// Counts only the items that pass the current TypeFilter.
		/// </summary>
		public int Count
		{
			get
			{
				int count = 0;

				JVItemDoc doc;
				if ( this.GetFirst( out doc ) )
				{
					count++;
					while ( this.GetNext( ref doc ) )
						count++;
				}

				return count;
			}
		}

		bool ItemIsInFilteredSet( JVItemDoc doc )
		{
			if ( _typeFilter == JobViewItemTypeEnum.NOT_SPECIFIED )
				return true;
			else
				return doc.Type == _typeFilter;
		}

		/// <summary>
		/// If the first child is filtered out, the search goes on through GetNext from that child.
		/// </summary>
		public bool GetFirst( out JVItemDoc doc )
		{
			var childDoc = new JVItemDoc();
			if ( base.GetFirstChild( childDoc ) )
			{
				if ( this.ItemIsInFilteredSet( childDoc ) )
				{
					doc = childDoc;
					return true;
				}
				else
					return this.GetNext( childDoc, out doc );
			}

			doc = null;
			return false;
		}

		public bool GetNext( JVItemDoc doc, out JVItemDoc nextDoc )
		{
			var nextItemDoc = new JVItemDoc();

			while ( base.GetNextChild( doc, nextItemDoc ) )
			{
				if ( this.ItemIsInFilteredSet( nextItemDoc ) )
				{
					nextDoc = nextItemDoc;
					return true;
				}

				doc = nextItemDoc;	// for next round
			}

			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Lets a caller advance one variable; it becomes null when no further matching item
		/// exists.
		/// </summary>
		public bool GetNext( ref JVItemDoc doc )
		{
			return this.GetNext( doc, out doc );
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			// for convenience
			return new XactDocGetFirstNextEnumerator<JVItemDoc>( this );
		}

		/// <summary>
		/// Zero-based position among the filtered items. For example, with the filter set to JOB
		/// and children of types D, J, J, this[0] is the first J, this[1] is the second, and
		/// this[2] is null. A negative n never matches, so it also gives null.
		/// </summary>
		public JVItemDoc this[ int n ]
		{
			get
			{
				int itemIndex = 0;

				JVItemDoc doc;
				if ( this.GetFirst( out doc ) )
				{
					if ( itemIndex == n )
					{
						return doc;
					}

					itemIndex++;

					while ( this.GetNext( ref doc ) )
					{
						if ( itemIndex == n )
						{
							return doc;
						}

						itemIndex++;
					}
				}

				return null;
			}
		}
	}

	public class JVItemDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM" );
		static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag( "ID" );
		static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag( "Name" );
		static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag( "Type" );
		static readonly XMLTag ATTR_JOB_ID_LEN = XMLTagStrings.GetTag( "JobIDLen" );
		static readonly XMLTag ATTR_DATA_PATH = XMLTagStrings.GetTag( "DataPath" );

		const char CompanyTypeChar = 'D';
		const char JobTypeChar = 'J';
		const char CustomerTypeChar = 'C';
		const char CostCodeTypeChar = 'B';
		const char ErrorTypeChar = 'X';

		public JVItemDoc() : base( TAG_NAME ) { }

		/// <summary>
		/// Any character other than the five known ones maps to NOT_SPECIFIED.
		/// </summary>
		protected static JobViewItemTypeEnum GetTypeFromChar( char type )
		{
			switch ( type )
			{
				case CompanyTypeChar:	return JobViewItemTypeEnum.COMPANY;
				case JobTypeChar:		return JobViewItemTypeEnum.JOB;
				case CustomerTypeChar:	return JobViewItemTypeEnum.CUSTOMER;
				case CostCodeTypeChar:	return JobViewItemTypeEnum.COSTCODE;
				case ErrorTypeChar:		return JobViewItemTypeEnum.ERROR;
				default:				return JobViewItemTypeEnum.NOT_SPECIFIED;
			}
		}

		/// <summary>
		/// Only the first character of the Type attribute counts. If ReadString returns an empty
		/// string, the [0] index throws IndexOutOfRangeException.
		/// </summary>
		public JobViewItemTypeEnum Type { get { return GetTypeFromChar( base.ReadString( ATTR_TYPE )[0] ); } }
		public string Name { get { return base.ReadString( ATTR_NAME ); } }
		public string ID { get { return base.ReadString( ATTR_ID ); } }
		public string JobIDLength { get { return base.ReadString( ATTR_JOB_ID_LEN ); } }
		public string DataPath { get { return base.ReadString( ATTR_DATA_PATH ); } }

		/// <summary>
		/// Returning Name makes an item show its name wherever it is turned into text.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}
	}

	/// <summary>
	/// Reads the errors file the wrapper writes: a JOBVIEW_ERROR_DOC element with the isError,
	/// errorMsg and jobViewDirFound attributes.
	/// </summary>
	public class JVErrorDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "JOBVIEW_ERROR_DOC" );
		static readonly XMLTag ATTR_IS_ERROR = XMLTagStrings.GetTag( "isError" );
		static readonly XMLTag ATTR_ERROR_MSG = XMLTagStrings.GetTag( "errorMsg" );
		static readonly XMLTag ATTR_JOB_VIEW_DIR_FOUND = XMLTagStrings.GetTag( "jobViewDirFound" );

		public JVErrorDoc() : base( TAG_NAME ) { }

		public bool IsError { get { return base.ReadBool( ATTR_IS_ERROR ); } }
		public string ErrorMessage { get { return base.ReadEditorText( ATTR_ERROR_MSG ); } }
		public bool JobViewDirFound { get { return base.ReadBool( ATTR_JOB_VIEW_DIR_FOUND ); } }

		/// <summary>
		/// A null xmlStr makes GetBytes throw ArgumentNullException; GetFromJobView does not check
		/// the return value.
		/// </summary>
		public bool LoadString( string xmlStr )
		{
			// put document in doc
			var encoding = new System.Text.ASCIIEncoding();
			byte[] bytes = encoding.GetBytes( xmlStr );
			return base.Load( bytes, false );
		}
	}
}
