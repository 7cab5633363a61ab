/*
 * Keeps a list of strings in which no entry contains a carriage return or line feed. Add splits
 * multi-line text into one entry per line, while the indexer, Insert, Contains, IndexOf and Remove
 * throw when a non-null value holds such characters, and OnValidate restricts entries to strings.
 * Lists built from given contents are marked fixed-size, and Clear then blanks every entry instead
 * of removing them.
 */
using System;
using System.IO;
using System.Resources;

namespace FenraTor.Sfx
{
  public class StringList : NotifyListBase
  {
    internal StringList()
    {
    }

    internal StringList( string value )
    {
      this.Add( value );
      // The fixed-size flag is set only after the initial lines are added.
      m_fixedSize = true;
    }

    internal StringList( string[] fixedContents )
    {
      this.AddRange( fixedContents );
      m_fixedSize = true;
    }

    internal StringList( StringList template )
      : base( ( NotifyListBase )template )
    {
      // Carries over the template's fixed-size flag; the base constructor receives the template
      // itself.
      m_fixedSize = template.m_fixedSize;
    }

    public bool Contains( string value )
    {
      if( value != null )
      {
        // Null skips the check and is passed to the base lookup as is.
        if( value.IndexOfAny( m_invalidChars ) != -1 )
        {
          throw new System.ArgumentException( "The value cannot contain a line feed or carriage return." );
        }
      }

      return this.ListContains( value );
    }

    public int IndexOf( string value )
    {
      if( value != null )
      {
        if( value.IndexOfAny( m_invalidChars ) != -1 )
        {
          throw new System.ArgumentException( "The value cannot contain a line feed or carriage return." );
        }
      }

      return this.ListIndexOf( value );
    }

    public string this[ int index ]
    {
      get
      {
        return ( string )this.ListGetItem( index );
      }
      set
      {
        if( value != null )
        {
          if( value.IndexOfAny( m_invalidChars ) != -1 )
          {
            throw new System.ArgumentException( "The value cannot contain a line feed or carriage return." );
          }
        }

        this.ListSetItem( index, value );
      }
    }

    public void RemoveAt( int index )
    {
      this.ListRemoveAt( index );
    }

    public void Insert( int index, string value )
    {
      if( value != null )
      {
        if( value.IndexOfAny( m_invalidChars ) != -1 )
        {
          throw new System.ArgumentException( "The value cannot contain a line feed or carriage return." );
        }
      }

      this.ListInsert( index, value );
    }

    public void Remove( string value )
    {
      if( value != null )
      {
        if( value.IndexOfAny( m_invalidChars ) != -1 )
        {
          throw new System.ArgumentException( "The value cannot contain a line feed or carriage return." );
        }
      }

      this.ListRemove( value );
    }

    public void Clear()
    {
      if( this.IsFixedSize )
      {
        // Count stays the same: each entry is set to an empty string through the indexer, so a
        // fixed list of three lines becomes three empty strings.
        for( int i = 0; i < this.Count; i++ )
        {
          this[ i ] = string.Empty;
        }
      }
      else
      {
        this.ListClear();
      }
    }

    public int Add( string value )
    {
      int firstIndex = -1;

      // StringReader splits on \r, \n or \r\n, so Add("a\r\nb") appends "a" and "b" and returns
      // the index of "a"; an empty string yields no lines and returns -1.
      using( StringReader stringReader = new StringReader( value ) )
      {
        string line = null;
        while( ( line = stringReader.ReadLine() ) != null )
        {
          int index = this.ListAdd( line );
          if( firstIndex == -1 )
          {
            firstIndex = index;
          }
        }
      }

      return firstIndex;
    }

    public void AddRange( string[] values )
    {
      foreach( string value in values )
      {
        this.Add( value );
      }
    }

    public override bool IsFixedSize
    {
      get
      {
        return m_fixedSize;
      }
    }

    public override bool IsReadOnly
    {
      get
      {
        return false;
      }
    }

    protected override void OnValidate( object value )
    {
      base.OnValidate( value );
      // Any value that is not a string, null included, fails this test.
      if( !( value is string ) )
      {
        throw new System.ArgumentException( "Only string types can be added to a StringList.", "value" );
      }
    }

    /// <summary>
    /// Characters that may not appear inside a single entry.
    /// </summary>
    private static readonly char[] m_invalidChars = new char[] { '\r', '\n' };

    private bool m_fixedSize = false;
  }
}
