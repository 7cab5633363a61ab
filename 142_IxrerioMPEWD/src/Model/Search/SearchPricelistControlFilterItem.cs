/*
 * Holds one selectable price-list filter entry, its content and its selected flag, and raises a
 * change notification through OnChange on every set, even when the value is unchanged.
 */
using System.Linq.Expressions;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class SearchPricelistControlFilterItem : NotifyPropertyChanged
	{
		object _content;
		bool _isSelected;
		public object Content
			{
			get { return _content; }
			set
				{
				_content = value;
				OnChange(() => Content);
				}
			}

		public bool IsSelected
			{
			get { return _isSelected; }
			set
				{
				_isSelected = value;
				OnChange(() => IsSelected);
				}
			}

		public SearchPricelistControlFilterItem(object content, bool isSelected)
			{
			Content    = content;
			IsSelected = isSelected;
			}
		}
}
