/*
 * Holds a tree of menu items and keeps their IsSelected flags in step with the selected item.
 * Setting SelectedItem clears every flag, marks the item and all its ancestors, and then raises
 * SelectedItemChanged; clicks are forwarded separately through ItemClicked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
	public class NavigationMenuBarPresenter : Presenter<NavigationMenuBarModel>
	{
		public event Action<INavigationMenuBarItem> SelectedItemChanged;

        public event Action<INavigationMenuBarItem> ItemClicked;
		public System.Collections.ObjectModel.ObservableCollection<INavigationMenuBarItem> Items { get { return _model.Items; } }

		public INavigationMenuBarItem SelectedItem
		{
			get { return _model.SelectedItem; }
			set
			{
				_model.SelectedItem = value;
				UpdateHierarchy();
				OnSelectedItemChanged(value);
			}
		}

		public NavigationMenuBarPresenter(NavigationMenuBarModel model)
			: base(model)
		{
		}

		private void OnSelectedItemChanged(INavigationMenuBarItem item)
		{
			var handler = SelectedItemChanged;
			if (handler != null)
			{
				handler(item);
			}
		}

		public void OnItemClicked(INavigationMenuBarItem item)
		{
            var handler = ItemClicked;
            if (handler != null)
            {
                handler(item);
            }
		}

		public override void Initialized()
		{
		}

		private void UpdateHierarchy()
		{
			UpdateChildItems(Items);
			// Walks up from the selected item through Parent links. For C under B under A, C, B
			// and A end up selected and each of their siblings is cleared; a null selection leaves
			// every item cleared.
			for (var item = SelectedItem; item != null; item = item.Parent)
			{
				var parent = item.Parent;
				if (parent != null && parent.Items != null)
				{
					foreach (var childItem in parent.Items)
					{
						childItem.IsSelected = false;
					}
				}
				item.IsSelected = true;
			}
		}

		private void UpdateChildItems([CanBeNull] IEnumerable<INavigationMenuBarItem> items)
		{
			// Null collections and null entries are skipped, so items without children end the
			// recursion.
			if (items == null)
			{
				return;
			}
			foreach (var item in items)
			{
				if (item != null)
				{
					item.IsSelected = false;
					UpdateChildItems(item.Items);
				}
			}
		}
	}
}
