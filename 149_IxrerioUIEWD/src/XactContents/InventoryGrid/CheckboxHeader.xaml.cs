/*
 * Attaches a context menu to HeaderCheckbox. On each drop-down click it fills the menu with two
 * items taken from the InventoryGridViewModel in DataContext, then toggles the menu open or
 * closed.
 */
using System;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using System.Collections.Generic;
using Core.UI;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Primitives;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
	public partial class CheckboxHeader
	{
		private readonly RadContextMenu _menu;

		private InventoryGridViewModel ViewModel
		{
		    get { return DataContext as InventoryGridViewModel; }
		}

		public CheckboxHeader()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		    _menu = new RadContextMenu();
		    RadContextMenu.SetContextMenu(HeaderCheckbox, _menu);
		}

		private void DropDownButton_Click(object sender, RoutedEventArgs e)
		{
			var vm = ViewModel;
			// Without that view model in DataContext the click does nothing.
			if (vm == null)
				return;

			// The items are rebuilt on every click, so their text and commands come from the
			// current view model.
			var menuItems = new List<RadMenuItem>
				{
					new RadMenuItem
					{
						Header = vm.CheckSelectedItemsText,
						Command = vm.CheckSelectedItemsCommand,
					},
					new RadMenuItem
					{
						Header = vm.CheckAllItemsInEstimateText,
						Command = vm.CheckAllItemsInEstimateCommand,
					},
				};
			_menu.SetValue(ItemsControl.ItemsSourceProperty, menuItems);
			_menu.IsOpen = !_menu.IsOpen;
		}
	}
}
