using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace Core.Sys
{
  /// <summary>
  ///   This is a wrapper class on ObservableCollection (WPF4.0) which gives you the ability to do BULK
  ///   in-memory operations onto these collections without generating events; the burden to manually
  ///   send proper events after concluding the bulk operation is now moved to the author of the class!
  /// </summary>
  public class BatchObservableCollection<T> : ObservableCollection<T>
  {
    private Dispatcher _dispatcher;
    private bool _suppressNotification;

    public BatchObservableCollection()
    {
    }

    public BatchObservableCollection(IEnumerable<T> l) : base(l)
    {
    }

    public BatchObservableCollection(List<T> l) : base(l)
    {
    }

    public BatchObservableCollection(Dispatcher dispatcher)
    {
      _dispatcher = dispatcher;
    }

    public BatchObservableCollection(IEnumerable<T> l, Dispatcher dispatcher) : base(l)
    {
      _dispatcher = dispatcher;
    }

    public BatchObservableCollection(List<T> l, Dispatcher dispatcher) : base(l)
    {
      _dispatcher = dispatcher;
    }

    /// <summary>
    /// Change events are dropped while suppression is on; once it is off they are marshalled to the
    /// dispatcher thread when one is set.
    /// </summary>
    protected override void OnCollectionChanged([CanBeNull] NotifyCollectionChangedEventArgs e)
    {
      if(!_suppressNotification)
        ThreadSafeInvoke(() => base.OnCollectionChanged(e));
    }

    public void SuppressNotifications()
    {
      _suppressNotification = true;
    }

    /// <summary>
    /// A Reset is always raised, even if nothing changed while suppressed, so bound views rebuild
    /// their item list.
    /// </summary>
    public void StopSuppressingNotifications()
    {
      _suppressNotification = false;
      //You'll need to reset list so consumers of your collection know the source changed
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public bool SuppressingNotifications()
    {
      return _suppressNotification;
    }

    /// <summary>
    ///   Add a range of items to the collection. (just provide a list of new items / or anything IEnumerable)
    /// </summary>
    public void AddRange([CanBeNull] IEnumerable<T> itms, bool clearFirst)
    {
      if(itms == null)
      {
        throw new ArgumentNullException("itms");
      }

      // The earlier suppression state is kept, so a nested call inside SuppressNotifications does
      // not turn notifications back on too early.
      var snp = _suppressNotification;
      _suppressNotification = true;

      // Clear goes through the base class, but its events are suppressed here, so only the final
      // Reset is raised.
      if(clearFirst)
        this.Clear();

      foreach(var itm in itms)
      {
        // Items.Add bypasses InsertItem and its per-item events; only the final Reset tells
        // consumers about the new items.
        Items.Add(itm);
      }

      _suppressNotification = snp; //restore the value

      // And give one BIG notification to the consumers!
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public void AddRange([CanBeNull] IEnumerable<T> itms, [CanBeNull] Func<T, bool> filter, bool clearFirst)
    {
      if(itms == null)
      {
        throw new ArgumentNullException("itms");
      }

      if(filter == null)
      {
        AddRange(itms, clearFirst);
        return;
      }

      var snp = _suppressNotification;
      _suppressNotification = true;

      if(clearFirst)
        this.Clear();

      foreach(var itm in itms)
      {
        if(filter(itm))
          Items.Add(itm);
      }

      _suppressNotification = snp;

      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public void AddRange([CanBeNull] IEnumerable<T> itms)
    {
      AddRange(itms, false);
    }

    protected void ThreadSafeInvoke([NotNull] Action action)
    {
      if(_dispatcher != null)
      {
        if(_dispatcher.CheckAccess())
        {
          SysAction.RunAction(action);
        }
        else
        {
          // Off the dispatcher thread the event is queued, not raised inline, so handlers run
          // after this method returns.
          _dispatcher.BeginInvoke(action);
        }
      }
      else
      {
        SysAction.RunAction(action);
      }
    }
  }
}
