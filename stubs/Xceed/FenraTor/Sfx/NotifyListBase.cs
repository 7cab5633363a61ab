// Stand-in written for this project: the change notification and the list base of the zip
// library's self-extractor settings, which the tree lacks. Only what StringList, SfxPrefix,
// XceedSfxPrefix and ZipHandler call.
using System;
using System.Collections;

namespace FenraTor.Sfx
{
  /// <summary>
  /// Signature of the Changed event of INotifyChanges.
  /// </summary>
  public delegate void ChangedEventHandler( object sender, EventArgs e );

  /// <summary>
  /// An object that tells its owner when one of its settings changes.
  /// </summary>
  public interface INotifyChanges
  {
    event ChangedEventHandler Changed;
  }

  /// <summary>
  /// A list that raises Changed after each change of its contents. Derived lists expose typed
  /// members over the protected List* methods, and validate items through OnValidate.
  /// </summary>
  public abstract class NotifyListBase : IEnumerable, INotifyChanges
  {
    protected NotifyListBase()
    {
    }

    /// <summary>
    /// A copy of the template's items.
    /// </summary>
    protected NotifyListBase( NotifyListBase template )
    {
      if( template == null )
        throw new ArgumentNullException( "template" );

      m_items.AddRange( template.m_items );
    }

    public int Count
    {
      get
      {
        return m_items.Count;
      }
    }

    public virtual bool IsFixedSize
    {
      get
      {
        return false;
      }
    }

    public virtual bool IsReadOnly
    {
      get
      {
        return false;
      }
    }

    public IEnumerator GetEnumerator()
    {
      return m_items.GetEnumerator();
    }

    event ChangedEventHandler INotifyChanges.Changed
    {
      add
      {
        m_changed += value;
      }
      remove
      {
        m_changed -= value;
      }
    }

    protected bool ListContains( object value )
    {
      return m_items.Contains( value );
    }

    protected int ListIndexOf( object value )
    {
      return m_items.IndexOf( value );
    }

    protected object ListGetItem( int index )
    {
      return m_items[ index ];
    }

    protected void ListSetItem( int index, object value )
    {
      this.CheckWritable();
      this.OnValidate( value );

      m_items[ index ] = value;
      this.OnChanged();
    }

    protected int ListAdd( object value )
    {
      this.CheckResizable();
      this.OnValidate( value );

      int index = m_items.Add( value );
      this.OnChanged();
      return index;
    }

    protected void ListInsert( int index, object value )
    {
      this.CheckResizable();
      this.OnValidate( value );

      m_items.Insert( index, value );
      this.OnChanged();
    }

    protected void ListRemove( object value )
    {
      this.CheckResizable();

      int index = m_items.IndexOf( value );
      if( index == -1 )
        return;

      m_items.RemoveAt( index );
      this.OnChanged();
    }

    protected void ListRemoveAt( int index )
    {
      this.CheckResizable();

      m_items.RemoveAt( index );
      this.OnChanged();
    }

    protected void ListClear()
    {
      this.CheckResizable();

      if( m_items.Count == 0 )
        return;

      m_items.Clear();
      this.OnChanged();
    }

    /// <summary>
    /// Refuses null; derived lists also refuse items of the wrong type.
    /// </summary>
    protected virtual void OnValidate( object value )
    {
      if( value == null )
        throw new ArgumentNullException( "value" );
    }

    protected void OnChanged()
    {
      if( m_changed != null )
        m_changed( this, EventArgs.Empty );
    }

    private void CheckWritable()
    {
      if( this.IsReadOnly )
        throw new NotSupportedException( "The list is read-only." );
    }

    private void CheckResizable()
    {
      this.CheckWritable();

      if( this.IsFixedSize )
        throw new NotSupportedException( "The list has a fixed size." );
    }

    private ArrayList m_items = new ArrayList();
    private ChangedEventHandler m_changed;
  }
}
