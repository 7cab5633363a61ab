using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace Core.Sys.Windows
{
	/// <summary> Notify observable collection that notifies when the internal collections change. </summary>
	/// <typeparam name="T"> Generic type parameter. </typeparam>
	public sealed class NotifyObservableCollection<T> : BatchObservableCollection<T> where T : INotifyPropertyChanged
	{
		private readonly PropertyChangedEventHandler _itemChanged;

		/// <summary>
		/// Initializes a new instance of the
		/// Core.Sys.Windows.NotifyObservableCollection&lt;T&gt; class.
		/// </summary>
		/// <param name="itemChanged"> The item changed. </param>
		/// <param name="dispatcher">  The dispatcher. </param>
		public NotifyObservableCollection(PropertyChangedEventHandler itemChanged = null, Dispatcher dispatcher = null): base(dispatcher)
		{
			_itemChanged = itemChanged;
		}

		/// <summary>
		/// Raises the Core.Sys.Windows.BatchObservableCollection`1.CollectionChanged event with the provided
		/// arguments.
		/// </summary>
		/// <param name="e"> Arguments of the event being raised. </param>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if ( e.Action == NotifyCollectionChangedAction.Add )
				Register(e.NewItems);
			else if ( e.Action == NotifyCollectionChangedAction.Remove )
				UnRegister(e.OldItems);
			else if ( e.Action == NotifyCollectionChangedAction.Replace )
			{
				UnRegister(e.OldItems);
				Register(e.NewItems);
			}
			ThreadSafeInvoke(() => base.OnCollectionChanged(e));
		}

		/// <summary> Unregisters every item before the collection is cleared. </summary>
		protected override void ClearItems()
		{
			UnRegister(this);
			base.ClearItems();
		}

		/// <summary> Registers the given items. </summary>
		/// <param name="items"> The items. </param>
		private void Register(IList items)
		{
			if ( _itemChanged == null )
				return;
			foreach ( INotifyPropertyChanged item in items )
				item.PropertyChanged += _itemChanged;
		}

		/// <summary> Un register. </summary>
		/// <param name="items"> The items. </param>
		private void UnRegister(IList items)
		{
			if ( _itemChanged == null )
				return;
			foreach ( INotifyPropertyChanged item in items )
				item.PropertyChanged -= _itemChanged;
		}
	}
}
