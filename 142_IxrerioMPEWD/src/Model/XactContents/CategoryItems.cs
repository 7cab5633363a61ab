/*
 * Holds a category and description pair that raises PropertyChanged on every assignment, even when
 * the value is unchanged.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.XactContents
{
	public class CategoryItems : INotifyPropertyChanged
	{
		[NotNull] private string _cat;
		[NotNull] private string _description;

		public CategoryItems(string Category, string Description)
		{
			this.Category = Category;
			this.Description = Description;
		}

		[NotNull]
		public string Category
		{
			get { return _cat; }
			set
			{
				_cat = value;
				OnPropertyChanged(() => Category);
			}
		}

		[NotNull]
		public string Description
		{
			get { return _description; }
			set
			{
				_description = value;
				OnPropertyChanged(() => Description);
			}
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The event's property name is read from the member accessed in the lambda, so () =&gt;
		/// Category raises "Category".
		/// </summary>
		private void OnPropertyChanged<T>(Expression<System.Func<T>> exp)
		{
			var memberExp = exp.Body as MemberExpression;
			string propName = memberExp.Member.Name;

			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propName));
			}
		}

		#endregion
	}
}
