using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Threading;

namespace Core.Sys
{
	/// <summary>
	/// A batch observable collection that also attaches one shared PropertyChanged handler to every
	/// item while it is in the collection.
	/// </summary>
	public sealed class NotifyObservableCollection<T> :
		BatchObservableCollection<T> where T : INotifyPropertyChanged
	{
		public NotifyObservableCollection(PropertyChangedEventHandler itemChanged = null, Dispatcher dispatcher = null) : base(dispatcher)
		{
			_itemChanged = itemChanged;
		}

		/// <summary>
		/// Handlers are wired on the calling thread before the change is raised on the dispatcher,
		/// so an item never reports to a stale handler.
		/// </summary>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			// this is via the observable collection so we don't need to worry about multi-threaded collection 
			// being broken since the observable collection handles all the collection changes...  makes this
			// super easy!
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				Register(e.NewItems);
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				// Reset is not handled here; ClearItems detaches the handler before a clear.
				UnRegister(e.OldItems);
			}
			else if (e.Action == NotifyCollectionChangedAction.Replace)
			{
				UnRegister(e.OldItems);
				Register(e.NewItems);
			}

			// Raises the change on the dispatcher thread so bound WPF views update safely.
			ThreadSafeInvoke(() => base.OnCollectionChanged(e));
		}

		protected override void ClearItems()
		{
			UnRegister(this);
			base.ClearItems();
		}

		private void Register(IList items)
		{
			// With no handler given, items are never hooked and this collection behaves like its
			// base.
			if (_itemChanged == null)
			{
				return;
			}

			foreach (T item in items)
			{
				item.PropertyChanged += _itemChanged;
			}
		}

		private void UnRegister(IList items)
		{
			if (_itemChanged == null)
			{
				return;
			}

			foreach (T item in items)
			{
				item.PropertyChanged -= _itemChanged;
			}
		}

		private readonly PropertyChangedEventHandler _itemChanged;
	}
}
