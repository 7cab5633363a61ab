/*
 * Serializes a tree of Base objects into an XML document. WriteObject opens an element named
 * SKETCH plus the upper-cased PersistName, lets the object write its attributes through the
 * WriteField and WriteBool overloads, recurses into children and closes the element; _stack holds
 * open elements and _currEle its top, where every attribute lands. PointD and GeomD values are
 * stored once in a shared point table and written as indexes; the table is emitted as one
 * coordinate element when WriteObject returns to level 0. In SimpleFormat attributes are dropped
 * unless simpleExport is passed, and objects excluded from FIF writes get no element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using CorenumsEnum = Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Data.Res.Extras;
using Sketch.Utils;





namespace Sketch.Busi
{
	public class XOutStream : OutStream
	{
		/// <summary>
		/// Save target for Write; null when built around an existing document, so nothing is saved
		/// then.
		/// </summary>
		string _fileName;
		ISketchXMLDocument _pDoc = null;
		/// <summary>
		/// Open elements, innermost on top; each push by WriteNodeBegin, WritbrimeRelDocumentsBegin
		/// or WriteSpecialTag needs one matching pop.
		/// </summary>
		Stack<ISketchXMLElement> _stack = null;
		/// <summary>
		/// Top of _stack or null; every writer puts its attribute or child here, so it must be set
		/// while objects write their fields.
		/// </summary>
		ISketchXMLElement _currEle = null;
		/// <summary>
		/// Shared point table; a point's position in it is the index written into attributes.
		/// </summary>
		PointDs _pCoord3Points = null;
		/// <summary>
		/// Buckets of table indexes keyed by the truncated X value, letting AddPoint find exact
		/// duplicates without scanning the whole table.
		/// </summary>
		Dictionary<int, List<int>> _coordIdxes = null;
		/// <summary>
		/// Nesting depth of WriteObject; the point table is flushed when it returns to 0.
		/// </summary>
		int _level = 0;			// first level is 0
		/// <summary>
		/// When true, attributes are written only if the caller passes simpleExport, and objects
		/// whose IncludeInFIFWrite is false get no element.
		/// </summary>
		public bool SimpleFormat
		{
			get;
			set;
		}

		/// <summary>
		/// Starts an empty document; the first object written becomes its root, and Write saves it
		/// to filename.
		/// </summary>
		public XOutStream( string filename )
		{
			_stack = new Stack<ISketchXMLElement>();
			_fileName = filename;
			_pDoc = new SketchXMLDocument();
		}

		//------------------------------------------------------------------------------
		//	Constructor: XOutStream
		//------------------------------------------------------------------------------
		public XOutStream( ISketchXMLDocument pDoc )
		{
			_pDoc = pDoc;
			_stack = new Stack<ISketchXMLElement>();
			// Resumes under the existing root so new elements nest below it.
			if( _pDoc.DocumentElement != null )
			{
				_stack.Push( _pDoc.DocumentElement );
				_currEle = _pDoc.DocumentElement;
			}
		}

		/// <summary>
		/// Writes each child in turn and stops at the first failure.
		/// </summary>
		protected bool WriteChildren( Base parent )
		{
			bool bRes;
			foreach( Base xbase in parent.AllChildren() )
			{
				bRes = WriteObject( xbase );
				if( bRes == false )
				{
					return false;
				}
			}
			return true;

		}


		//------------------------------------------------------------------------------
		//	Write node begin tag
		//------------------------------------------------------------------------------
		void WriteNodeBegin( Base skObj )
		{
			ISketchXMLElement pElem;
			// Element names are SKETCH followed by the upper-cased PersistName.
			string tag = "SKETCH" + skObj.PersistName.ToUpper();
			pElem = _pDoc.CreateElement( tag );
			// With no open element the new element becomes the document root only if the document
			// has none yet.
			if( _currEle != null )
				_currEle.AppendChild( pElem );
			else
			{
				if( _pDoc.DocumentElement == null )
					_pDoc.AppendChild( pElem );
			}
			_stack.Push( pElem );
			_currEle = pElem;
		}

		/// <summary>
		/// Pops the innermost open element and makes its parent, or nothing, current.
		/// </summary>
		void WriteNodeEnd( Base skObj, bool endTag )
		{
			_stack.Pop();
			_currEle = null;
			if( _stack.Count > 0 )
				_currEle = _stack.Peek();
		}

		//------------------------------------------------------------------------------
		//	Write Coordinate 3 data, This is the last step.
		//------------------------------------------------------------------------------
		bool WriteCoord3()
		{
			int n;
			int index;
			StringBuilder sb;
			ISketchXMLElement pElem;
			// Emits every collected point as X Y Z triples, each followed by a space, in table
			// order so the written indexes stay valid; an empty table emits nothing.
			n = _pCoord3Points.Count;
			if( n == 0 )
				return true;
			sb = new StringBuilder();

			for( index = 0; index < n; index++ )
			{
				PointD pt = _pCoord3Points[index];
				sb.Append( SktConvert.DoubleToString( pt.X ) );
				sb.Append( " " );
				sb.Append( SktConvert.DoubleToString( pt.Y ) );
				sb.Append( " " );
				sb.Append( SktConvert.DoubleToString( pt.Z ) );
				sb.Append( " " );
			}
			// Appended to the current element, which at level 0 is the outermost object's element
			// when that object was written, before it is closed.
			pElem = _pDoc.CreateElement( SketchTag.ATTR_SKT_FN_COORD3_ELEMENT );
			pElem.Value = sb.ToString();
			_currEle.AppendChild( pElem );
			return true;
		}
		
		//------------------------------------------------------------------------------
		//	Add a 3d point and return its index; an identical point already added
		//	is reused
		//------------------------------------------------------------------------------
		int AddPoint( PointD pt )
		{
			// Creates the table on first use when no Document object has set it up.
			if( _pCoord3Points == null )
			{
				_pCoord3Points = new PointDs();
				_coordIdxes = new Dictionary<int, List<int>>();
			}
			int nIndex = _pCoord3Points.Count;
			List<int> l;
			// Points whose X truncates to the same integer share a bucket: (1.5, 2, 0) and (1.7,
			// 2, 0) both use key 1 but get separate indexes, while adding (1.5, 2, 0) again
			// returns the first index.
			int key = (int)pt.X;
			if( _coordIdxes.TryGetValue( key, out l ) )
			{
				foreach( int i in l )
				{
					PointD otherPt = _pCoord3Points[i];
					// Exact equality, so points differing only by rounding noise get separate
					// entries.
					if( pt.X == otherPt.X && pt.Y == otherPt.Y && pt.Z == otherPt.Z )
					{
						return i;
					}
				}
			}
			else
			{
				l = new List<int>();
				_coordIdxes.Add( key, l );
			}
			_pCoord3Points.Add( pt );
			l.Add( nIndex );
			return nIndex;
		}

		/// <summary>
		/// Writes the first n values space-separated as one attribute; n must not exceed
		/// values.Length.
		/// </summary>
		bool WriteMFFloat( string tag, int n, double[] values, bool simpleExport = false )
		{
			int i;
			StringBuilder sb;
			sb = new StringBuilder();
			for( i = 0; i < n; i++ )
			{
				sb.Append( SktConvert.DoubleToString( values[i] ) );
				if( i < n - 1 )
					sb.Append( " " );
			}
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, sb.ToString() );
			return true;
		}

		/// <summary>
		/// Writes skObj and its subtree, then saves to the file given at construction; false if
		/// there is no document or writing failed.
		/// </summary>
		public bool Write( Base skObj )
		{
			if( _pDoc == null )
				return false;
			if( !WriteObject( skObj ) )
				return false;
			if( _fileName != null )
				_pDoc.Save( _fileName );
			return true;
		}

		/// <summary>
		/// Stores text as a child element's content instead of an attribute; an existing child with
		/// that name is reused.
		/// </summary>
		public bool WriteEditorText( string name, string str, bool simpleExport = false )
		{
			string tag = name;
			// Looks only among the current element's direct children.
			ISketchXMLElement pElem = _currEle.GetFirstChildByName( tag );
			if( pElem == null )
			{
				pElem = _pDoc.CreateElement( tag );
			}

			// Converts newlines to "&#13;" in strings.
			str = str.Replace( "\n", "&#13;" );

			// Convert typographic quotes to &apos; and &quot;
			str = str.Replace( "’", "&apos;" );
			str = str.Replace( "’", "&apos;" );
			str = str.Replace( "‘", "&apos;" );
			str = str.Replace( "”", "&quot;" );
			str = str.Replace( "“", "&quot;" );
			pElem.SetCDataValue( str );

			_currEle.AppendChild( pElem );

			return true;
		}

		public bool WriteBool( string tag, bool value, bool simpleExport = false )
		{
			// Every attribute writer follows this gate: in SimpleFormat the value is written only
			// when simpleExport is true. Booleans become 1 or 0.
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, value ? "1" : "0" );
			return true;
		}

		/// <summary>
		/// Integer overloads widen to long for WriteAttributeEmptyIsSig.
		/// </summary>
		public bool WriteField( string tag, int value, bool simpleExport = false )
		{
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttributeEmptyIsSig( tag, (long)value );
			return true;
		}

		public bool WriteField( string tag, long value, bool simpleExport = false )
		{
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttributeEmptyIsSig( tag, value );
			return true;
		}

		public bool WriteField( string tag, CorenumsEnum.SktID value, bool simpleExport = false )
		{
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttributeEmptyIsSig( tag, (long)value );
			return true;
		}

		public bool WriteField( string tag, CorenumsEnum.SktFaceID value, bool simpleExport = false )
		{
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttributeEmptyIsSig( tag, (long)(int)value );
			return true;
		}

		public bool WriteField( string tag, double value, bool simpleExport = false )
		{
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttributeEmptyIsSig( tag, value );
			return true;
		}

		public bool WriteField( string tag, uint value, bool simpleExport = false )
		{
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttributeEmptyIsSig( tag, (long)value );
			return true;
		}

		/// <summary>
		/// Collections become one attribute of space-separated values with no trailing space;
		/// XmlConvert gives culture-independent digits.
		/// </summary>
		public bool WriteField( string tag, ICollection<int> values, bool simpleExport = false )
		{
			StringBuilder sb;
			sb = new StringBuilder();
			int count = values.Count;
			int i = 0;
			foreach( int val in values )
			{
				sb.Append( XmlConvert.ToString( val ) );
				if( i < count - 1 )
					sb.Append( " " );
				i++;
			}
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, sb.ToString() );
			return true;
		}

		public bool WriteField( string tag, ICollection<uint> values, bool simpleExport = false )
		{
			StringBuilder sb;
			sb = new StringBuilder();
			int count = values.Count;
			int i = 0;
			foreach( uint val in values )
			{
				sb.Append( XmlConvert.ToString( val ) );
				if( i < count - 1 )
					sb.Append( " " );
				i++;
			}
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, sb.ToString() );
			return true;
		}

		public bool WriteField( string tag, ICollection<long> values, bool simpleExport = false )
		{
			StringBuilder sb;
			sb = new StringBuilder();
			int count = values.Count;
			int i = 0;
			foreach( long val in values )
			{
				sb.Append( XmlConvert.ToString( val ) );
				if( i < count - 1 )
					sb.Append( " " );
				i++;
			}
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, sb.ToString() );
			return true;
		}

		public bool WriteField( string tag, ICollection<CorenumsEnum.SktID> path, bool simpleExport = false )
		{
			StringBuilder sb;
			sb = new StringBuilder();
			int count = path.Count;
			int i = 0;
			foreach( var val in path )
			{
				sb.Append( CorenumsEnum.IDMethods.ConvertToString( val ) );
				if( i < count - 1 )
					sb.Append( " " );
				i++;
			}
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, sb.ToString() );
			return true;
		}

		/// <summary>
		/// Walks the path from GetFirst with GetNext until an invalid ID, separating entries with
		/// single spaces.
		/// </summary>
		public bool WriteField( string tag, SktIDPath ids, bool simpleExport = false )
		{
			StringBuilder sb;
			sb = new StringBuilder();
			CorenumsEnum.SktID id = ids.GetFirst();
			while( CorenumsEnum.IDMethods.IsValid( id ) )
			{
				if( sb.Length != 0 )
					sb.Append( " " );
				sb.Append( CorenumsEnum.IDMethods.ConvertToString( id ) );
				id = ids.GetNext( id );
			}
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, sb.ToString() );
			return true;
		}

		/// <summary>
		/// Only for exporting
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="ids"></param>
		/// <param name="simpleExport"></param>
		/// <returns></returns>
		public bool WriteField( string tag, ICollection<CorenumsEnum.SktFaceID> ids, bool simpleExport = false )
		{
			StringBuilder sb;
			sb = new StringBuilder();
			int count = ids.Count;
			int i = 0;
			foreach( var val in ids )
			{
				sb.Append( CorenumsEnum.IDMethods.ConvertToString( val ) );
				if( i < count - 1 )
					sb.Append( " " );
				i++;
			}
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, sb.ToString() );
			return true;
		}


		public bool WriteField( string tag, ICollection<double> values, bool simpleExport = false )
		{
			StringBuilder sb = new StringBuilder();
			int count = values.Count;
			int i = 0;
			foreach( double val in values )
			{
				sb.Append( SktConvert.DoubleToString( val ) );
				if( i < count - 1 )
					sb.Append( " " );
				i++;
			}
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, sb.ToString() );
			return true;
		}

		/// <summary>
		/// Each vertex is replaced by its index in the shared point table, so a square can write "0
		/// 1 2 3" and a repeated vertex repeats its index.
		/// </summary>
		public bool WriteField( string tag, GeomD polygon, bool simpleExport = false )
		{
			List<int> l = new List<int>();
			int npts = polygon.Count;

			for( int i = 0; i < npts; i++ )
			{
				PointD pt = polygon[i];
				l.Add( AddPoint( pt ) );
			}
			return WriteField( tag, l, simpleExport );
		}

		/// <summary>
		/// Prefix and number are joined with no separator: prefix "L" and 12 give "L12".
		/// </summary>
		public bool WriteField( string tag, string prefix, long value, bool simpleExport = false )
		{
			string str = string.Format( "{0}{1:g}", prefix, value );
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, str );
			return true;
		}

		public bool WriteField( string tag, string prefix, uint value, bool simpleExport = false )
		{
			string str = string.Format( "{0}{1}", prefix, value );
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, str );
			return true;
		}

		/// <summary>
		/// Escapes &amp;, ", ', &lt; and &gt;, the ampersand first so the &amp; of the other
		/// entities is not escaped again; null or empty text is written as an empty attribute.
		/// </summary>
		public bool WriteField( string tag, string str, bool simpleExport = false )
		{
			// Escape the default XML entities, the ampersand first
			string val = "";
			if( !string.IsNullOrEmpty( str ) )
			{
				val = str.Replace( "&", "&amp;" );
				val = val.Replace( "\"", "&quot;" );
				val = val.Replace( "'", "&apos;" );
				val = val.Replace( "<", "&lt;" );
				val = val.Replace( ">", "&gt;" );
			}
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, val );
			return true;
		}

		/// <summary>
		/// Writes the point's index in the shared table, not its coordinates.
		/// </summary>
		public bool WriteField( string tag, PointD point, bool simpleExport = false )
		{
			int index = AddPoint( point );
			return WriteField( tag, index, simpleExport );
		}

		public void WriteField( string tag, byte[] val, bool simpleExport = false )
		{
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteByteArrayToHexAttribute( tag, val );
		}




		/// <summary>
		/// Converts keys and values with ToString, joins them via Utils.GetNameValStrFromDict and
		/// writes the result with simpleExport left false, so nothing is written in SimpleFormat.
		/// Two keys with the same text make Dictionary.Add throw.
		/// </summary>
		public bool WriteDictionary<tKey, tVal>( string tag, Dictionary<tKey, tVal> kvps ) where tKey : IConvertible where tVal : IConvertible
		{
			Dictionary<string, string> formatted = new Dictionary<string, string>();
			foreach( var item in kvps )
			{
				formatted.Add( item.Key.ToString(), item.Value.ToString() );
			}
			var st = Sketch.Utils.Utils.GetNameValStrFromDict( formatted );
			return WriteField( tag, st );
		}

		public void WriteField( string tag, PlaneEq eq, bool simpleExport = false )
		{
			StringBuilder sb = new StringBuilder();
			// Coefficients A B C D are formatted with SktSysLang.CULTURE_INFO_ENGLISH_US and
			// separated by spaces.
			sb.Append( eq.A.ToString( SktSysLang.CULTURE_INFO_ENGLISH_US ) );
			sb.Append( " " );
			sb.Append( eq.B.ToString( SktSysLang.CULTURE_INFO_ENGLISH_US ) );
			sb.Append( " " );
			sb.Append( eq.C.ToString( SktSysLang.CULTURE_INFO_ENGLISH_US ) );
			sb.Append( " " );
			sb.Append( eq.D.ToString( SktSysLang.CULTURE_INFO_ENGLISH_US ) );
			if( ( !SimpleFormat ) || ( simpleExport ) )
				_currEle.WriteAttribute( tag, sb.ToString() );
		}

		/// <summary>
		/// Converts to an array and reuses a collection overload.
		/// </summary>
		public bool WriteField( string tag, SktIDs ids, bool simpleExport = false )
		{
			return WriteField( tag, ids.ToArray(), simpleExport );
		}

		/// <summary>
		/// The only interfaces the code should access. This function writes its children.
		/// </summary>
		/// <param name="skObj"></param>
		/// <returns></returns>
		public bool WriteObject( Base skObj )
		{
			_level++;
			// A Document starts a fresh point table unless one already exists.
			if( ( _pCoord3Points == null ) && ( skObj.SketchType == TypeID.Document ) )
			{
				_pCoord3Points = new PointDs();
				_coordIdxes = new Dictionary<int, List<int>>();
			}
			// An object without a PersistName produces no element and no children.
			if( string.IsNullOrEmpty( skObj.PersistName ) )
				return true;
			// In SimpleFormat an object excluded from FIF writes gets no element; its children are
			// still written, directly under the nearest written ancestor's element, unless it has
			// none or is a Set structure.
			bool nowriteme = ( ( SimpleFormat ) && ( !skObj.IncludeInFIFWrite() ) );
			bool canwritechildren = ( !nowriteme ) || ( skObj.HasChildren() && !( skObj.SketchType == TypeID.Structure && ( (Structure)skObj ).StructureType == CorenumsEnum.StructureType.Set ) );
			if( !nowriteme )
			{
				WriteNodeBegin( skObj );
				// The object writes its own attributes onto the element just opened.
				skObj.Write( this );
			}
			if( canwritechildren )
			{
				WriteChildren( skObj );
			}
			_level--;
			// descending collection of children done 
			if( _pCoord3Points != null && _level == 0 )
			{
				// Back at the outermost call: the point table is emitted once and cleared, so the
				// next top-level write starts empty.
				bool bRes = WriteCoord3();
				_pCoord3Points = null;
				if( bRes == false )
				{
					return false;
				}
			}

			// Closed only after the coordinate element is appended, so that element lands inside
			// the outermost object's element.
			if( !nowriteme )
			{
				WriteNodeEnd( skObj, skObj.HasChildren() );
			}

			return true;
		}

		/// <summary>
		/// Opens the project element, nested under the element on top of the stack if any; must be
		/// paired with WritbrimeRelNodeEnd.
		/// </summary>
		public void WritbrimeRelDocumentsBegin()
		{
			ISketchXMLElement pElem;
			string tag = SketchTag.ATTR_SKT_FN_DOC_TAG_PROJECT_SKETCH;
			pElem = _pDoc.CreateElement( tag );
			// Nests under the innermost open element, or becomes the root of an empty document.
			if( _stack.Count > 0 )
				_stack.Peek().AppendChild( pElem );
			else
			{
				if( _pDoc.DocumentElement == null )
					_pDoc.AppendChild( pElem );
			}
			_stack.Push( pElem );
			_currEle = pElem;
		}

		/// <summary>
		/// Pops the element opened by WritbrimeRelDocumentsBegin and makes its parent current.
		/// </summary>
		public void WritbrimeRelNodeEnd()
		{
			_stack.Pop();
			_currEle = null;
			if( _stack.Count > 0 )
				_currEle = _stack.Peek();
		}

		/// <summary>
		/// Opens a named element for the following writes; close it with CloseSpecialTag.
		/// </summary>
		public void WriteSpecialTag( string tagName )
		{
			ISketchXMLElement pElem;
			pElem = _pDoc.CreateElement( tagName );
			if( _currEle != null )
				_currEle.AppendChild( pElem );
			else
			{
				if( _pDoc.DocumentElement == null )
					_pDoc.AppendChild( pElem );
			}
			_stack.Push( pElem );
			_currEle = pElem;
		}

		/// <summary>
		/// Closes the element opened by WriteSpecialTag, making its parent current.
		/// </summary>
		public void CloseSpecialTag()
		{
			_stack.Pop();
			_currEle = null;
			if( _stack.Count > 0 )
				_currEle = _stack.Peek();
		}


	}
}
