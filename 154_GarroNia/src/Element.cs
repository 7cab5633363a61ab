/*
 * Element is one node of the tree: a tag, optional text or CDATA bytes, and a singly linked child
 * list kept through first, last and next-sibling links. It parses itself recursively from its
 * Document's shared buffer and cursor, using Document's extraction helpers and creating each child
 * through Document.CreateElement. Attributes are packed into a per-element byte pool as tag,
 * length and value records, and writing an id attribute also registers the element in the
 * Document's id map. GetCRC walks the same data depth-first to produce one checksum for a whole
 * subtree.
 */
#region Using directives
using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
#endregion

namespace GarroNia
 {
  public class Element
   {
    XMLTag _tag;
    byte[] _value;
    Element _parent;
    Element _nextSib;
    Element _firstChild;
    Element _lastChild;
    readonly Document _doc;
    /// <summary>
    /// Compared against each written attribute's tag to detect the id attribute.
    /// </summary>
    static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag( "id" );

    /// <summary>
    /// Set by the ElementCache constructor; GetIDValue prefers the id this cache holds.
    /// </summary>
    internal ElementCache _eleCache;
    /// <summary>
    /// Each attribute record begins with a 2-byte tag, stored low byte first.
    /// </summary>
    const ushort NUMBER_OF_BYTES_FOR_INDEX = 2;
    /// <summary>
    /// Smallest pool ever allocated, so small attribute sets need no regrowth.
    /// </summary>
    const int DEFAULT_ATTR_POOL_SIZE = 512;
    const int UNSET_POS = -1;

    protected internal Element( Document doc ) {
     _doc = doc;
    }

    private string Value {
     get {
      if( _value == null ) { return null; }
      return Encoding.UTF8.GetString( _value, 0, _value.Length );
     }
    }
    private Element NextSib {
     get { return _nextSib; }
    }
    private Element FirstChild {
     get { return _firstChild; }
    }

    /// <summary>
    /// Appends at the tail in constant time through _lastChild. A child that is already attached,
    /// or that belongs to another document, is rejected with an exception. The document is marked
    /// changed only when the child carries data, and during parsing children are appended while
    /// still empty.
    /// </summary>
    private void AppendChild( Element ele ) {
     if( ele._parent != null ) { throw new Exception( "Child already attached in AppendChild" ); }
     if( ele._doc != _doc ) { throw new Exception( "Child is from another document (use AppendChildFromOtherDoc)" ); }
     ele._nextSib = null;
     if( _lastChild != null ) { _lastChild._nextSib = ele; }
     _lastChild = ele;
     if( _firstChild == null ) { _firstChild = _lastChild; }
     ele._parent = this;
     if( !_doc.Changed && !ele.IsEmptyStructure() ) {
      _doc.SetChanged();
     }
    }

    /// <summary>
    /// An element counts as empty when it has no text, no attributes, and every descendant is also
    /// empty.
    /// </summary>
    private bool IsEmptyStructure() {
     if( this.Value != null || this.HasAttributes() ) { return false; }

     Element ele = this.FirstChild;
     while( ele != null ) {
      if( !ele.IsEmptyStructure() ) {
       return false;
      }
      ele = ele.NextSib;
     }

     return true;
    }


    /// <summary>
    /// Offset in _attrPool of the id attribute's length field, just after its tag; -1 while no id
    /// has been written.
    /// </summary>
    int _idPos = -1;

    /// <summary>
    /// Returns the cached id when a cache supplies one; otherwise decodes the id value from the
    /// pool as UTF-8. Returns null if neither exists.
    /// </summary>
    public string GetIDValue() {
     ElementCache eleCache = _eleCache;
     string retVal;
     if( eleCache != null ) {
      retVal = eleCache.ElementID;
      if( retVal != null ) { return retVal; }
     }

     if( _idPos == -1 ) {
      return null;
     }
     int pos;
     int len = this.GetIDLength( out pos );
     if( len == -1 ) {
      return null;
     }
     return Encoding.UTF8.GetString( this._attrPool, pos, len );
    }
    private int GetIDLength( out int pos ) {
     if( _idPos == -1 ) {
      pos = 0;
      return -1;
     }
     else {
      pos = _idPos;
      return this.GetAttributeLength( ref pos );
     }
    }


    /// <summary>
    /// Packed attribute records. _attrLastUsedPos marks the end of the written data and is the only
    /// size that counts, because the array may be larger or may be a reused pool holding leftover
    /// bytes.
    /// </summary>
    byte[] _attrPool = null;
    int _attrLastUsedPos = 0;



    /// <summary>
    /// Always appends a record, so a repeated tag adds a second record rather than replacing the
    /// first. For example, a 10-byte value needs 2+1+10 = 13 bytes, so the first attribute gets a
    /// 512-byte pool, or the document's spare pool if that is at least as large.
    /// </summary>
    private void SetAttributeValue( XMLTag tag, byte[] value, int len ) {
     // When a different element begins writing attributes, the previous writer's pool is trimmed
     // first.
     if( _doc._lastEleChangedAttr != this ) {
      ResetLastAttr( this );
     }

     int newLen = ( NUMBER_OF_BYTES_FOR_INDEX + GetAttributeLengthBytes( len ) + len );
     int reqPoolSize;
     if( _attrPool == null ) {
      reqPoolSize = newLen;
      int newSize = ( reqPoolSize < DEFAULT_ATTR_POOL_SIZE ) ? DEFAULT_ATTR_POOL_SIZE : reqPoolSize;
      if( _doc._lastAttrPool != null && newSize <= _doc._lastAttrPool.Length ) {
       _attrPool = _doc._lastAttrPool;
       _doc._lastAttrPool = null;
      }
      else {
       _attrPool = new byte[newSize]; // initial size
      }
     }
     else {
      reqPoolSize = ( _attrLastUsedPos + newLen );
     }

     // Growth takes the larger of the requirement and double the current size, with 512 as a
     // floor. For example, a 512-byte pool needing 700 grows to 1024, while one needing 1100 grows
     // to exactly 1100.
     if( reqPoolSize > _attrPool.Length ) {
      // allocate or reallocate attr pool
      int newSize;
      if( reqPoolSize < DEFAULT_ATTR_POOL_SIZE ) {
       newSize = DEFAULT_ATTR_POOL_SIZE;
      }
      else if( reqPoolSize > ( unchecked( (int)_attrPool.Length ) * 2 ) ) {
       newSize = reqPoolSize;
      }
      else {
       newSize = unchecked( (int)_attrPool.Length ) * 2;
      }

      byte[] newPool = new byte[newSize];
      if( _attrPool != null ) {
       _attrPool.CopyTo( newPool, 0 );
      }
      _attrPool = newPool;
     }

     WriteAttributeTag( tag, ref _attrLastUsedPos );
     // _idPos is taken after the tag is written, so it points at the length field.
     if( tag == ATTR_ID ) { _idPos = _attrLastUsedPos; }

     WriteAttributeLength( len, ref _attrLastUsedPos );
     Buffer.BlockCopy( value, 0, _attrPool, _attrLastUsedPos, len );
     _attrLastUsedPos += len;

     // Registration comes after the value is in the pool, because AddToHash reads the id back
     // through GetIDValue.
     if( tag == ATTR_ID ) { _doc.AddToHash( this ); }
    }
    /// <summary>
    /// Shrinks the previous writer's pool to exactly its used bytes when that frees at least one
    /// 16-byte block, and parks the larger array on the document for the next new pool. With a
    /// 512-byte pool and 40 bytes used, 512/16 = 32 exceeds 40/16 = 2, so a 40-byte copy is kept
    /// and the 512-byte array becomes reusable.
    /// </summary>
    private void ResetLastAttr( Element newLastEle ) {
     if( _doc._lastEleChangedAttr != null &&
      _doc._lastEleChangedAttr._attrPool != null && ( _doc._lastEleChangedAttr._attrPool.Length / 16 ) > ( _doc._lastEleChangedAttr._attrLastUsedPos / 16 ) ) {
      byte[] mysavepool = new byte[_doc._lastEleChangedAttr._attrLastUsedPos];
      _doc._lastAttrPool = _doc._lastEleChangedAttr._attrPool;
      Buffer.BlockCopy( _doc._lastEleChangedAttr._attrPool, 0, mysavepool, 0, _doc._lastEleChangedAttr._attrLastUsedPos );
      _doc._lastEleChangedAttr._attrPool = mysavepool;
     }
     _doc._lastEleChangedAttr = newLastEle;
    }

    /// <summary>
    /// Reads the 2-byte tag, low byte first, and advances pos past it.
    /// </summary>
    private int GetAttributeTag( ref int pos ) {
     byte lo = _attrPool[pos];
     byte hi = _attrPool[pos + 1];
     pos += 2;
     return ( hi * 256 + lo );
    }

    private void WriteAttributeTag( XMLTag tag, ref int pos ) {
     byte lo = (byte)( (ushort)tag % 256 );
     byte hi = (byte)( (ushort)tag / 256 );
     _attrPool[pos++] = lo;
     _attrPool[pos++] = hi;
    }

    /// <summary>
    /// Decodes the length field and advances pos past it. A length below 255 is one byte; otherwise
    /// 0xFF is followed by a big-endian 16-bit value, or 0xFF 0xFF by a big-endian 32-bit value.
    /// </summary>
    private int GetAttributeLength( ref int pos ) {
     byte val = _attrPool[pos];
     if( val == 0xFF ) {
      byte len1 = _attrPool[pos + 1];
      byte len2 = _attrPool[pos + 2];
      if( len1 == 255 ) {
       byte len3 = _attrPool[pos + 3];
       byte len4 = _attrPool[pos + 4];
       byte len5 = _attrPool[pos + 5];
       pos += 6;
       return ( ( len2 << 24 ) + ( len3 << 16 ) + ( len4 << 8 ) + len5 );
      }
      else {
       pos += 3;
       return ( len1 * 256 + len2 );
      }
     }
     else { // single byte length
      pos++;
      return val;
     }
    }

    /// <summary>
    /// Must match the byte count that WriteAttributeLength produces. The 65280 (0xFF00) limit keeps
    /// the high byte of a 3-byte length below 0xFF, so a second 0xFF can only mean the 6-byte form;
    /// for example, 300 is written FF 01 2C and read back as 1*256+44.
    /// </summary>
    private static int GetAttributeLengthBytes( int len ) {
     if( len < 255 ) {
      return 1;
     }
     if( len < 65280 ) {
      return 3;
     }
     return 6;
    }

    private void WriteAttributeLength( int len, ref int pos ) {
     if( len < 255 ) {
      _attrPool[pos++] = (byte)len;
     }
     else if( len < 65280 ) {
      _attrPool[pos++] = 255;
      _attrPool[pos++] = (byte)( len / 256 );
      _attrPool[pos++] = (byte)( len % 256 );
     }
     else {
      _attrPool[pos++] = 255;
      _attrPool[pos++] = 255;
      _attrPool[pos++] = (byte)( ( len >> 24 ) & 0xFF );
      _attrPool[pos++] = (byte)( ( len >> 16 ) & 0xFF );
      _attrPool[pos++] = (byte)( ( len >> 8 ) & 0xFF );
      _attrPool[pos++] = (byte)( ( len ) & 0xFF );
     }
    }

    private bool HasAttributes() {
     return _attrLastUsedPos > 0;
    }




    /// <summary>
    /// Same out-of-range-reads-as-0 rule as Document's helper, applied to a given array.
    /// </summary>
    private static byte ByteAt( byte[] buf, int pos ) {
     return ( pos >= 0 && pos < buf.Length ) ? buf[pos] : (byte)0;
    }

    /// <summary>
    /// Parses one element starting at its '&lt;' and leaves the cursor after its closing tag or
    /// '/&gt;', with following whitespace skipped. Returns false on malformed input, and whatever
    /// was read before that point stays attached to the tree.
    /// </summary>
    internal bool ReadFromBuffer() {
     try {
      // Stops on deep nesting before the stack overflows, since each child level recurses.
      RuntimeHelpers.EnsureSufficientExecutionStack();
     }
     catch( InsufficientExecutionStackException ) {
      return false;
     }
     Document doc = this._doc;
     doc._bufPos++;
     doc.ExtractName();	// tag/att name

     if( doc._nameLength == 0 ) {
      return false;
     }
     // Names are turned into XMLTag values, so the closing-tag check below compares those values
     // rather than strings.
     this._tag = XMLTagStrings.GetTag( doc._nameBuffer, doc._nameLength );
     byte[] buf = doc._buffer;
     while( true ) {
      // check for "/"
      if( ByteAt( buf, doc._bufPos ) == '/' && ByteAt( buf, doc._bufPos + 1 ) == '>' ) {
       doc._bufPos += 2;
       doc.SkipWhitespace();
       return true;
      }
      else if( ByteAt( buf, doc._bufPos ) == '>' ) {
       doc._bufPos++;
       doc.SkipWhitespace();
       break;
      }

      // Whitespace before '=' has already been consumed by ExtractName, so the cursor should now
      // be on '='.
      doc.ExtractName();	// attr name
      if( doc._nameLength == 0 ) {
       return false;
      }
      if( ByteAt( buf, doc._bufPos ) != '=' ) {
       return false;
      }
      doc._bufPos++;
      doc.SkipWhitespace();

      int len;
      // val is the document's shared scratch buffer; SetAttributeValue copies it into the pool
      // before the next extraction reuses it.
      byte[] val = doc.ExtractAttrValue( out len );	// attr val
      if( val == null ) {
       return false;
      }

      XMLTag atag = XMLTagStrings.GetTag( doc._nameBuffer, doc._nameLength );
      this.SetAttributeValue( atag, val, len );
      doc.SkipWhitespace();
     }


     if( ByteAt( buf, doc._bufPos ) != '<' ) {
      // until '<' comes next, all found data is the value
      byte[] val = doc.ExtractContentValue();
      _value = val;
     }
     else if(
      ( ByteAt( buf, doc._bufPos ) == '<' && ByteAt( buf, doc._bufPos + 1 ) == '!' && ByteAt( buf, doc._bufPos + 2 ) == '[' &&
      ByteAt( buf, doc._bufPos + 3 ) == 'C' && ByteAt( buf, doc._bufPos + 4 ) == 'D' && ByteAt( buf, doc._bufPos + 5 ) == 'A' &&
      ByteAt( buf, doc._bufPos + 6 ) == 'T' && ByteAt( buf, doc._bufPos + 7 ) == 'A' && ByteAt( buf, doc._bufPos + 8 ) == '[' ) ) {
      // CDATA found
      doc._bufPos += 9;
      // CDATA content becomes _value just as plain text does; a missing ']]>' gives null.
      byte[] val = doc.ExtractCDataValue();
      _value = val;
      doc.SkipWhitespace();
     }

     // Each pass either ends at the matching '</name>' or parses one child. Any byte other than
     // '<' here, such as text after a child, fails the parse.
     while( true ) {
      if( ByteAt( buf, doc._bufPos ) != '<' ) {
       return false;
      }
      if( ByteAt( buf, doc._bufPos + 1 ) == '/' ) {
       doc._bufPos += 2;
       doc.ExtractName();
       XMLTag ltag = XMLTagStrings.GetTag( doc._nameBuffer, doc._nameLength );
       if( this._tag != ltag ) {
        return false;
       }
       if( ByteAt( buf, doc._bufPos ) != '>' ) {
        return false;
       }
       doc._bufPos++;
       doc.SkipWhitespace();
       return true;
      }
      // The child is attached before it is parsed, so a child that fails stays in the tree.
      Element newEle = doc.CreateElement();
      this.AppendChild( newEle );
      if( !newEle.ReadFromBuffer() ) {
       return false;
      }
      doc.SkipWhitespace();
     }
    }



    /// <summary>
    /// Starts the chain from a seed of 0.
    /// </summary>
    public uint GetCRC() {
     return GetCRC( 0 );
    }
    /// <summary>
    /// Folds in the tag name, the value, each attribute's name and value bytes in pool order, and
    /// then every child depth-first. The running value is passed along, so reordering children or
    /// attributes changes the result.
    /// </summary>
    private uint GetCRC( uint crc ) {

     crc = CRCClass.GetCRC( XMLTagStrings.GetTagNameBytes( _tag ), crc );
     if( _value != null ) {
      crc = CRCClass.GetCRC( _value, crc );
     }
     if( _attrPool != null ) {
      int pos = 0;
      while( pos < _attrLastUsedPos ) {
       int nm = GetAttributeTag( ref pos );
       int len = GetAttributeLength( ref pos );
       crc = CRCClass.GetCRC( XMLTagStrings.GetTagNameBytes( (XMLTag)nm ), crc );
       crc = CRCClass.GetCRC( _attrPool, pos, len, crc );
       pos += len;
      }
     }
     Element childEle = _firstChild;
     while( childEle != null ) {
      crc = childEle.GetCRC( crc );
      childEle = childEle._nextSib;
     }

     return crc;
    }
   }
 }
