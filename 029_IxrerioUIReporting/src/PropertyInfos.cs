using System;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Reporting
{
  /// <summary>
  /// Strongly typed list of PropertyInfo that raises ListChanged on insert and remove, so a bound
  /// grid follows additions and deletions; edits inside an item raise no event.
  /// </summary>
  public class PropertyInfos 
    : CollectionBase, IBindingList
  {
    private IXm8State _xm8State;

    public PropertyInfos(IXm8State xm8State)
    {
      _xm8State = xm8State;
    }

    public void Add(PropertyInfo info)
    {
      List.Add(info);
    }
    public PropertyInfo this[int idx] 
    {
      get 
      {
        return (PropertyInfo)List[idx];
      }
    }

    public int IndexOf(PropertyInfo info)
    {
      return List.IndexOf(info);
    }

    //Implementation of the IBindingList interface starts here 

    public object AddNew()
    {
      // A new row is created with a zero argument and the state passed to the constructor; the
      // insert then fires ItemAdded through OnInsertComplete.
      PropertyInfo NewInfo = 
        new PropertyInfo(_xm8State, 0);

      // Add the new information to the list.
      List.Add(NewInfo);

      // Return a reference the newly added object.
      return NewInfo;
    }
    public bool AllowEdit 
    {
      get{ return true;}
    }

    public bool AllowNew 
    {
      get{return true;}
    }

    public bool AllowRemove 
    {
      get{return true; }
    }

    public event ListChangedEventHandler ListChanged;

    public void OnListChanged(ListChangedEventArgs args)
    {
      // Invoke the event if there is any subscribed.
      if (ListChanged != null)
        ListChanged(this, args);
    }

    /// <summary>
    /// CollectionBase calls this after RemoveAt or Remove, so every removal path notifies listeners
    /// with the old index.
    /// </summary>
    protected override void OnRemoveComplete (
      int index, 
      object value)
    {
      // Invoke the event, letting the listeners know
      // an item has been removed.
      OnListChanged(
        new ListChangedEventArgs(ListChangedType.ItemDeleted, 
        index));
    }

    /// <summary>
    /// CollectionBase calls this after Clear, so listeners reset their view of the emptied list.
    /// </summary>
    protected override void OnClearComplete()
    {
      OnListChanged(
        new ListChangedEventArgs(ListChangedType.Reset, 
        -1));
    }

    /// <summary>
    /// Without this override a binding source would not see items added through Add or AddNew.
    /// </summary>
    protected override void OnInsertComplete (int index, object value)
    {
      OnListChanged(
        new ListChangedEventArgs(ListChangedType.ItemAdded, 
        index));
    }

    // Sorting (not supported)
    public void AddIndex(PropertyDescriptor pd)
    {
      throw new NotSupportedException();
    }

    public void ApplySort(PropertyDescriptor pd, ListSortDirection dir)
    {
      throw new NotSupportedException();
    }

    public int Find(PropertyDescriptor property, object key)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Returns false instead of throwing because binding code reads IsSorted before deciding
    /// whether to sort.
    /// </summary>
    public bool IsSorted
    {
      // It does not need to throw exception.
      get
      {
        return false;
      }
    }

    public void RemoveIndex(PropertyDescriptor pd)
    {
      throw new NotSupportedException();
    }

    public void RemoveSort()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Callers must check SupportsSorting first; reading this throws.
    /// </summary>
    public ListSortDirection SortDirection
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    public PropertyDescriptor SortProperty
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// True because insert and remove raise ListChanged; property edits on items are not reported.
    /// </summary>
    public bool SupportsChangeNotification
    {
      get
      {
        return true;
      }
    }

    public bool SupportsSearching
    {
      get
      {
        return false;
      }
    }

    public bool SupportsSorting
    {
      get
      {
        return false;
      }
    }
  }
}
