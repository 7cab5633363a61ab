/*
 * Parses an XML byte buffer into a tree of Element objects, with Document and Element sharing one
 * buffer and one read cursor. ReadFromBuffer prepares the buffer, skips a BOM and one leading
 * declaration, then hands the root to Element.ReadFromBuffer. That method calls back into
 * ExtractName, ExtractAttrValue, ExtractContentValue and ExtractCDataValue, each of which reads
 * _buffer at _bufPos and advances it. Name and value bytes pass through the scratch arrays
 * _nameBuffer and _valBuf, which are allocated for a parse and released afterwards. Elements that
 * get an id attribute are registered in _hash through AddToHash.
 */
#region Using directives
using System;
using System.Text;
using System.Collections.Generic;
#endregion

namespace GarroNia
 {
  public class Document
   {
    /// <summary>
    /// Root of the parsed tree; it is assigned through the private HeadElement setter, which marks
    /// the document changed.
    /// </summary>
    Element _headEle;
    /// <summary>
    /// Set by the HeadElement setter and by Element.AppendChild when a child carries data; a fully
    /// successful ReadFromBuffer clears it.
    /// </summary>
    public bool Changed {
     get { return _changed; }
    }
    private void ResetChanged() {
     _changed = false;
    }
    internal void SetChanged() {
     _changed = true;
    }
    bool _changed = false;

    public Element CreateElement() {
     return new Element( this );
    }

    public Element HeadElement {
     get { return _headEle; }
     private set {
      _headEle = value;
      SetChanged();
     }
    }


    /// <summary>
    /// Maps id attribute values to their elements; it is created on the first AddToHash and dropped
    /// at the start of each ReadFromBuffer.
    /// </summary>
    Dictionary<string, Element> _hash = null;

    /// <summary>
    /// An empty buffer, or one holding only whitespace and comments, leaves the document with no
    /// head element.
    /// </summary>
    public void ReadFromBuffer( byte[] buffer ) {
     // Clearing the old root and id map first means no elements from a previous parse survive a
     // new one.
     _headEle = null;
     _hash = null;
     if( buffer.Length == 0 ) {
      _buffer = null;
      return;
     }

     // ** Step 1 - get stream ready **//
     _buffer = buffer;
     _bufLen = buffer.Length;
     _bufPos = 0;

     SkipWhitespace();
     if( _bufPos >= _bufLen ) {
      _buffer = null;
      return;
     }

     // check for Byte order marker (BOM), we just skip past it.  The BOM can be used to detect encoding.
     if( ByteAt( _bufPos ) == 0xEF && ByteAt( _bufPos + 1 ) == 0xBB && ByteAt( _bufPos + 2 ) == 0xBF ) {
      _bufPos += 3;
     }

     // A single leading declaration such as <?xml ...?> or <!...> is skipped up to its first '>';
     // running off the end without one abandons the parse.
     if( ByteAt( _bufPos ) == '<' && ( ByteAt( _bufPos + 1 ) == '?' || ByteAt( _bufPos + 1 ) == '!' ) ) {
      while( true ) {
       _bufPos++;
       if( _bufPos >= _bufLen ) {
        _buffer = null;
        return;
       }
       if( _buffer[_bufPos] == '>' ) {
        _bufPos++;
        break;
       }
      }
     }


     SkipWhitespace();
     if( _bufPos >= _bufLen ) {
      _buffer = null;
      return;
     }

     // Only input whose next byte is '<' is parsed; anything else leaves no head element. The
     // scratch buffers are allocated here and released below, so they exist only for the duration
     // of the parse.
     if( _buffer[_bufPos] == '<' ) {
      // full document xml // 
      _valBuf = new byte[_valBufSize];
      _nameBuffer = new byte[256];
      Element xEle = CreateElement();
      // The head is assigned before parsing, so the root stays attached even if
      // Element.ReadFromBuffer stops early.
      this.HeadElement = xEle;
      xEle.ReadFromBuffer();

      // Changed is cleared only when nothing but whitespace and comments follows the root;
      // otherwise the flag stays set from the HeadElement assignment.
      SkipWhitespace();
      if( _bufPos < _bufLen ) {
       _buffer = null;
       _valBuf = null;
       return;
      }
      _buffer = null;
      _valBuf = null;
      _nameBuffer = null;
      this.ResetChanged();
     }
     else {
      _buffer = null;
     }
    }



    /// <summary>
    /// Input bytes and read cursor shared with Element while parsing; _buffer is nulled whenever a
    /// parse ends.
    /// </summary>
    internal byte[] _buffer = null;
    int _bufLen;
    internal int _bufPos;

    /// <summary>
    /// Capacity of _valBuf, doubled by ResizeValueBuffer. It is not reset between parses, so a
    /// later parse starts at the largest size already reached.
    /// </summary>
    private int _valBufSize = 256;
    byte[] _valBuf;
    /// <summary>
    /// Holds the most recent name read by ExtractName; _nameLength is its byte count, and 0 means
    /// no usable name.
    /// </summary>
    internal byte[] _nameBuffer;
    internal int _nameLength;


    /// <summary>
    /// The element that most recently wrote attributes, and a spare pool handed back by
    /// Element.ResetLastAttr for reuse by the next element's first attribute.
    /// </summary>
    internal Element _lastEleChangedAttr;
    internal byte[] _lastAttrPool;


    /// <summary>
    /// Copies name bytes until whitespace, '&gt;', '/', '&amp;' or '=' stops it. A name over 254
    /// bytes, or one that reaches the buffer end, sets _nameLength to 0, which callers treat as a
    /// malformed tag. Trailing whitespace is consumed, so the cursor lands on the next delimiter.
    /// </summary>
    internal void ExtractName() {
     SkipWhitespace();
     _nameLength = 0;

     byte nextChar;
     for( ; _bufPos < _buffer.Length; ) {
      nextChar = _buffer[_bufPos];
      if( nextChar >= 0 && nextChar <= ' ' ) {
       SkipWhitespace();
       return;
      }
      else if( nextChar == '>' || nextChar == '/' || nextChar == '&' || nextChar == '=' ) {
       return;
      }
      _nameBuffer[_nameLength++] = nextChar;
      if( _nameLength > 254 ) {
       _nameLength = 0;
       return;
      }

      _bufPos++;
     }
     _nameLength = 0;

    }


    /// <summary>
    /// Called with _bufPos on '&amp;'. It leaves _bufPos on the entity's last byte, so the caller's
    /// own _bufPos++ steps past it. An unrecognised entity yields a space and consumes only the
    /// '&amp;'.
    /// </summary>
    char ExtractTranslatedChar() {
     byte nextChar = ByteAt( _bufPos + 1 );

     if( nextChar == '#' ) {
      // character value
      _bufPos += 2;

      // Decimal "&#65;" and hexadecimal "&#x41;" forms are read; other bytes are skipped, and
      // values over 65535 wrap when cast to char.
      int val = 0;
      byte j;
      bool hex = ByteAt( _bufPos ) == 'x' || ByteAt( _bufPos ) == 'X';
      if( hex ) _bufPos++;
      while( _bufPos < _bufLen && ( j = _buffer[_bufPos] ) != ';' ) {
       if( j >= '0' && j <= '9' ) {
        val *= hex ? 16 : 10;
        val += ( j - '0' );
       }
       else if( hex && ( j | 0x20 ) >= 'a' && ( j | 0x20 ) <= 'f' ) {
        // Or-ing with 0x20 folds upper case to lower: 'C' (0x43) becomes 'c', so &#x4C; gives
        // 4*16+12 = 76.
        val = val * 16 + ( j | 0x20 ) - 'a' + 10;
       }
       _bufPos++;
      }
      return (char)val;
     }

     // Lookahead bytes past the end read as 0 through ByteAt, so a truncated entity simply matches
     // nothing.
     byte nextChar2 = ByteAt( _bufPos + 2 );
     byte nextChar3 = ByteAt( _bufPos + 3 );
     if( nextChar == 'l' && nextChar2 == 't' && nextChar3 == ';' ) {
      _bufPos += 3;
      return '<';
     }
     else if( nextChar == 'g' && nextChar2 == 't' && nextChar3 == ';' ) {
      _bufPos += 3;
      return '>';
     }

     byte nextChar4 = ByteAt( _bufPos + 4 );
     if( nextChar == 'a' && nextChar2 == 'm' && nextChar3 == 'p' && nextChar4 == ';' ) {
      _bufPos += 4;
      return '&';
     }

     byte nextChar5 = ByteAt( _bufPos + 5 );
     if( nextChar == 'a' && nextChar2 == 'p' && nextChar3 == 'o' && nextChar4 == 's' && nextChar5 == ';' ) {
      _bufPos += 5;
      return '\'';
     }
     else if( nextChar == 'q' && nextChar2 == 'u' && nextChar3 == 'o' && nextChar4 == 't' && nextChar5 == ';' ) {
      _bufPos += 5;
      return '"';
     }

     return ' ';
    }

    /// <summary>
    /// Returns the shared _valBuf rather than a copy, with the value length in len, so the caller
    /// must use the bytes before the next extraction overwrites them. Either quote style is
    /// accepted but must be closed by the same quote. A raw '&lt;' or '&gt;', a missing opening
    /// quote or the buffer end gives null.
    /// </summary>
    internal byte[] ExtractAttrValue( out int len ) {
     SkipWhitespace();
     byte quote = ByteAt( _bufPos );
     if( quote != '\"' && quote != '\'' ) {
      len = 0;
      return null;
     }
     _bufPos++;

     int curPos = 0;
     byte byteVal;
     while( _bufPos < _buffer.Length ) {
      // Keeps at least one free byte for the plain-byte write below; multi-byte entity output is
      // sized separately in FillFromNextTranslatedChar.
      if( curPos >= _valBufSize - 1 ) {
       this.ResizeValueBuffer();
      }
      byteVal = _buffer[_bufPos];
      if( byteVal == '&' ) {
       this.FillFromNextTranslatedChar( ref curPos );
      }
      else {
       if( byteVal == quote ) {
        _bufPos++;
        len = curPos;
        return this._valBuf;
       }
       if( byteVal == '<' || byteVal == '>' ) {
        len = 0;
        return null;
       }
       _valBuf[curPos++] = byteVal;
      }
      _bufPos++;
     }
     len = 0;
     return null;
    }

    /// <summary>
    /// ASCII results are stored as one byte; anything else is encoded as UTF-8, growing _valBuf
    /// until it fits. For example, &amp;#233; becomes the two bytes C3 A9.
    /// </summary>
    private void FillFromNextTranslatedChar( ref int curPos ) {
     char retTransChar = this.ExtractTranslatedChar();
     if( retTransChar < 128 ) {
      this._valBuf[curPos++] = (byte)retTransChar;
     }
     else {
      char[] charArray = new char[1];
      charArray[0] = retTransChar;
      byte[] retChar = Encoding.UTF8.GetBytes( charArray );
      while( curPos + retChar.Length > _valBufSize ) {
       this.ResizeValueBuffer();
      }
      for( int j = 0; j < retChar.Length; j++ ) {
       this._valBuf[curPos++] = retChar[j];
      }
     }
    }

    /// <summary>
    /// Reads element text up to the next '&lt;', decoding entities, and returns a fresh array of
    /// exactly that length. Leading whitespace is skipped but trailing whitespace is kept; reaching
    /// the end without a '&lt;' gives null.
    /// </summary>
    internal byte[] ExtractContentValue() {
     SkipWhitespace();
     int curPos = 0;
     while( _bufPos < _buffer.Length ) {
      if( curPos >= _valBufSize - 1 ) {
       this.ResizeValueBuffer();
      }
      byte byteVal = _buffer[_bufPos];
      if( byteVal == '&' ) {
       this.FillFromNextTranslatedChar( ref curPos );
      }
      else {
       if( byteVal == '<' ) {
        byte[] val = new byte[curPos];
        Buffer.BlockCopy( this._valBuf, 0, val, 0, curPos );
        return val;
       }
       _valBuf[curPos++] = byteVal;
      }
      _bufPos++;
     }
     return null; // failed
    }


    /// <summary>
    /// Reads from just after '&lt;![CDATA[' up to ']]&gt;' and returns a copy. Entities are left as
    /// they are, but a backslash followed by two hex digits becomes that byte, so \41 gives 0x41. A
    /// doubled backslash before the digits is also treated as an escape.
    /// </summary>
    internal byte[] ExtractCDataValue() {
     int curPos = 0;
     while( _bufPos < _buffer.Length ) {
      if( curPos >= _valBufSize - 1 ) {
       this.ResizeValueBuffer();
      }
      if( _buffer[_bufPos] == ']' && ByteAt( _bufPos + 1 ) == ']' && ByteAt( _bufPos + 2 ) == '>' ) {
       _bufPos += 3;
       byte[] val = new byte[curPos];
       Buffer.BlockCopy( this._valBuf, 0, val, 0, curPos );
       return val;
      }
      else if( _buffer[_bufPos] == '\\' && IsEscapedValue( _buffer, _bufPos ) ) {
       // For the doubled form the cursor moves one extra byte, so '\\4f' consumes four bytes in
       // all and stores 0x4F.
       if( _buffer[_bufPos + 1] == '\\' ) {
        _bufPos++;
       }
       byte byte1 = _buffer[_bufPos + 1];
       byte byteVal1;
       if( byte1 >= 'A' && byte1 <= 'F' ) {
        byteVal1 = (byte)( byte1 - 'A' + 10 );
       }
       else if( byte1 >= 'a' && byte1 <= 'f' ) {
        byteVal1 = (byte)( byte1 - 'a' + 10 );
       }
       else {
        byteVal1 = (byte)( byte1 - '0' );
       }
       byte byte2 = _buffer[_bufPos + 2];
       byte byteVal2;
       if( byte2 >= 'A' && byte2 <= 'F' ) {
        byteVal2 = (byte)( byte2 - 'A' + 10 );
       }
       else if( byte2 >= 'a' && byte2 <= 'f' ) {
        byteVal2 = (byte)( byte2 - 'a' + 10 );
       }
       else {
        byteVal2 = (byte)( byte2 - '0' );
       }
       _valBuf[curPos++] = (byte)( ( byteVal1 * 16 ) + byteVal2 );
       _bufPos += 3;
      }
      else {
       _valBuf[curPos++] = _buffer[_bufPos];
       _bufPos++;
      }
     }
     return null;    // failed
    }
    /// <summary>
    /// Checks that the two bytes after pos, or after a second backslash, are hex digits, and
    /// refuses when they would lie past the array.
    /// </summary>
    static bool IsEscapedValue( byte[] data, int pos ) {
     if( pos + 2 >= data.Length ) {
      return false;
     }
     byte byte1 = data[pos + 1];
     byte byte2 = data[pos + 2];
     if( byte1 == '\\' ) {
      if( pos + 3 >= data.Length ) {
       return false;
      }
      byte1 = byte2;
      byte2 = data[pos + 3];
     }
     if( ( byte1 >= 'A' && byte1 <= 'F' ) ||
       ( byte1 >= 'a' && byte1 <= 'f' ) ||
       ( byte1 >= '0' && byte1 <= '9' ) ) {
      if( ( byte2 >= 'A' && byte2 <= 'F' ) ||
        ( byte2 >= 'a' && byte2 <= 'f' ) ||
        ( byte2 >= '0' && byte2 <= '9' ) ) {
       return true;
      }
     }
     return false;
    }



    /// <summary>
    /// Existing bytes are copied, so a value in progress survives the resize.
    /// </summary>
    void ResizeValueBuffer() {
     _valBufSize *= 2;	// just double it
     byte[] newVal = new byte[_valBufSize];
     _valBuf.CopyTo( newVal, 0 );
     _valBuf = newVal;
    }

    /// <summary>
    /// Out-of-range reads return 0, which matches no delimiter, so lookahead tests need no separate
    /// bounds checks.
    /// </summary>
    private byte ByteAt( int pos ) {
     return ( pos >= 0 && pos < _bufLen ) ? _buffer[pos] : (byte)0;
    }


    /// <summary>
    /// Treats every byte from 0 to 32 as whitespace and also skips &lt;!-- --&gt; comments, so
    /// comments are accepted wherever whitespace is. An unterminated comment leaves the cursor at
    /// the end.
    /// </summary>
    internal void SkipWhitespace() {
     while( _bufPos < _buffer.Length ) {
      byte theByte = _buffer[_bufPos];
      if( theByte >= 0 && theByte <= ' ' ) { _bufPos++; }
      else if( _buffer[_bufPos] == '<' && ByteAt( _bufPos + 1 ) == '!' && ByteAt( _bufPos + 2 ) == '-' && ByteAt( _bufPos + 3 ) == '-' ) {
       // this looks like a comment <!-- ........ -->
       _bufPos += 4;
       for( ; ByteAt( _bufPos ) != '-' || ByteAt( _bufPos + 1 ) != '-' || ByteAt( _bufPos + 2 ) != '>'; ) {
        _bufPos++;
        if( _bufPos >= _bufLen ) {
         return;
        }
       }
       _bufPos += 3;
      }
      else { return; }
     }
    }

    /// <summary>
    /// The indexer overwrites, so a later element with the same id replaces an earlier one.
    /// </summary>
    internal void AddToHash( Element ele ) {
     if( _hash == null ) { _hash = new Dictionary<string, Element>(); }
     string eid = ele.GetIDValue();
     this._hash[eid] = ele;
    }


   }
 }
