using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
	/// <summary> Implements the notify property changed. </summary>
	public abstract class NotifyPropertyChanged : INotifyPropertyChangedHandler
	{
		private Dispatcher _dispatcher;

		/// <summary> Gets the dispatcher. </summary>
		/// <value> The dispatcher. </value>
		private Dispatcher Dispatcher
		{
			get
			{
				return _dispatcher ?? (_dispatcher = Application.Current == null ? null : Application.Current.Dispatcher);
			}
		}

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Dispatch to user interface. </summary>
		/// <param name="a">	An Action&lt;object&gt; to process. </param>
		///-------------------------------------------------------------------------------------------------
		private void DispatchToUI(Action a)
		{
			if ( Dispatcher == null || Dispatcher.CheckAccess() )
				a.RunAction();
			else
				Dispatcher.BeginInvoke(a);
		}

		/// <summary> Event queue for all listeners interested in PropertyChanged events. </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the change event for the specified property. Typically this method is invoked by the property to notify any subscribers
		/// that the value has changed.
		/// </summary>
		/// <param name="property"> The property. </param>
		public void OnChange([CanBeNull] string property)
		{
			var handler = PropertyChanged;
			if ( handler != null )
				DispatchToUI(() => handler(this, new PropertyChangedEventArgs(property)));
		}

		/// <summary>
		///
		/// Raises a change event for the property specified using a property accessor. Typically this method is invoked with a lamda
		/// expression by the property setter to notify any subscribers the property value has changed.
		/// </summary>
		/// <typeparam name="T"> Type of the property. </typeparam>
		/// <param name="propertyExpression">	Expression that resolves to the property that has changed. </param>
		public void OnChange<T>([CanBeNull] Expression<Func<T>> propertyExpression)
		{
			DispatchToUI(() => INotifyPropertyChangedExtensions.OnChange(this, propertyExpression));
		}
	}
}
