using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.XactContents
{
	/// <summary>
	/// Base class for implementing INotifyPropertyChanged. This was created for the ContentsWizard.
	/// 
	/// Classes that want to derive from this new type can use an optional
	/// OnChange(()=>Property) call. The implementing class will provide the
	/// compile-time checking that is removed by not using a string for the property name.
	/// 
	/// If the implementing class wants to use the string, OnChange(string) is still available
	/// </summary>
	public abstract class BasePropertyChanged : INotifyPropertyChangedHandler
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// A null expression raises nothing.
		/// </summary>
		protected void OnChange<T>([CanBeNull] Expression<Func<T>> exp)
		{
			if (exp != null)
			{
				INotifyPropertyChangedExtensions.OnChange(this, exp);
			}
		}

		/// <summary>
		/// This string overload does not check that the name belongs to a real property, so a
		/// misspelled name reaches listeners unnoticed.
		/// </summary>
		public void OnChange([NotNull] string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
