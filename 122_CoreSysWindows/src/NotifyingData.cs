using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Core.Sys.Windows
{
	/// <summary> Base class for data classes that will implements INotifyPropertyChanged.
	///  This is useful primarily for cases where the data class is meant to be shared between multiple
	///  windows so that if it is updated by one window, another window can pick up the change.
	///  This MUST bet just data classes, we do not want to ever bind UI to this class, because it would be no
	///  different than directly binding UI controls to data. </summary>
	public class NotifyingData : INotifyPropertyChangedHandler
	{
		/// <summary> Event queue for all listeners interested in PropertyChanged events. </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the change event for the specified property. Typically this method is invoked by the property to notify any subscribers
		/// that the value has changed.
		/// </summary>
		/// <param name="name">Name of the property.</param>
		public void OnChange(string name)
		{
			var handlers = PropertyChanged;
			handlers?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// Raises a change event for the property specified using a property accessor. Typically this method is invoked with a lamda
		/// expression by the property setter to notify any subscribers the property value has changed.
		/// </summary>
		/// <typeparam name="T">Type of the property</typeparam>
		/// <param name="propertyExpression">Expression that resolves to the property that has changed.</param>
		public void OnChange<T>(Expression<Func<T>> propertyExpression)
		{
			INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
		}
	}
}
