using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.MP;
using Core.MP.Presenter;
using Core.Sys;

namespace Core.UI
{
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public class PickListView : ControlBase, System.Windows.Markup.IComponentConnector
	{
		private static readonly DependencyProperty AllItemsProperty = DependencyProperty.Register("AllItems", typeof(IEnumerable), typeof(PickListView), new PropertyMetadata(null, AllItemsChanged));
		private static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(IList), typeof(PickListView), new PropertyMetadata(null, SelectedItemsChanged));
		private static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(PickListView), new PropertyMetadata(null, DisplayMemberPathChanged));
		private static readonly DependencyProperty AvailableItemsLabelProperty = DependencyProperty.Register("AvailableItemsLabel", typeof(string), typeof(PickListView), new PropertyMetadata("", AvailableLabelChanged));
		private static readonly DependencyProperty SelectedItemsLabelProperty = DependencyProperty.Register("SelectedItemsLabel", typeof(string), typeof(PickListView), new PropertyMetadata("", SelectedItemsLabelChanged));
		private readonly PickListPresenter presenter;

		internal Grid _layoutRoot;

		internal TextBlock _leftListLabel;

		internal TextBlock _rightListLabel;

		internal ListBox _leftList;

		internal ListBox _rightList;

		internal Telerik.Windows.Controls.RadButton _btnAdd;

		internal Telerik.Windows.Controls.RadButton _btnAddAll;

		internal Telerik.Windows.Controls.RadButton _btnRemove;

		internal Telerik.Windows.Controls.RadButton _btnRemoveAll;

		private bool _contentLoaded;

		public bool SelectedItemsOnRight
		{
			get => presenter.SelectedItemsOnRight;
			set => presenter.SelectedItemsOnRight = value;
		}

		public IEnumerable AllItems
		{
			get => (IEnumerable)GetValue(AllItemsProperty);
			set => SetValue(AllItemsProperty, value);
		}

		public IList SelectedItems
		{
			get => (IList)GetValue(SelectedItemsProperty);
			set => SetValue(SelectedItemsProperty, value);
		}

		public string DisplayMemberPath
		{
			get => (string)GetValue(DisplayMemberPathProperty);
			set => SetValue(DisplayMemberPathProperty, value);
		}

		public string AvailableItemsLabel
		{
			get => (string)GetValue(AvailableItemsLabelProperty);
			set => SetValue(AvailableItemsLabelProperty, value);
		}

		public string SelectedItemsLabel
		{
			get => (string)GetValue(SelectedItemsLabelProperty);
			set => SetValue(SelectedItemsLabelProperty, value);
		}

		public PickListView()
		{
			presenter = new PickListPresenter();
			InitializeComponent();
			_leftList.MouseDoubleClick += _leftList_MouseDoubleClick;
			_rightList.MouseDoubleClick += _rightList_MouseDoubleClick;
			_layoutRoot.DataContext = presenter;
		}

		private static void AllItemsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var pickListView = o as PickListView;
			if (pickListView != null)
			{
				var enumerable = e.NewValue as IEnumerable;
				pickListView.presenter.AllItems = enumerable;
			}
		}

		private static void SelectedItemsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var pickListView = o as PickListView;
			if (pickListView != null)
			{
				pickListView.presenter.SelectedItems = e.NewValue as IList;
			}
		}

		private static void DisplayMemberPathChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var pickListView = o as PickListView;
			if (pickListView != null)
			{
				string text = e.NewValue as string;
				pickListView._rightList.DisplayMemberPath = text;
				pickListView._leftList.DisplayMemberPath = text;
			}
		}

		private static void AvailableLabelChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var pickListView = o as PickListView;
			if (pickListView != null)
			{
				pickListView.presenter.AvailableLabel = e.NewValue as string;
			}
		}

		private static void SelectedItemsLabelChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var pickListView = o as PickListView;
			if (pickListView != null)
			{
				pickListView.presenter.SelectedLabel = e.NewValue as string;
			}
		}

		private void _list_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			presenter.ListSelectionsChanged(_leftList.SelectedItems, _rightList.SelectedItems);
		}

		private void _rightList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			presenter.ListDoubleClick(true);
		}

		private void _leftList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			presenter.ListDoubleClick(false);
		}

		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (_contentLoaded)
			{
				return;
			}
			_contentLoaded = true;
			System.Uri resourceLocator = new System.Uri("/Core.UI;component/picklistview.xaml", System.UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocator);
		}

		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					_layoutRoot = (Grid)target;
					break;
				case 2:
					_leftListLabel = (TextBlock)target;
					break;
				case 3:
					_rightListLabel = (TextBlock)target;
					break;
				case 4:
					_leftList = (ListBox)target;
					_leftList.SelectionChanged += _list_SelectionChanged;
					break;
				case 5:
					_rightList = (ListBox)target;
					_rightList.SelectionChanged += _list_SelectionChanged;
					break;
				case 6:
					_btnAdd = (Telerik.Windows.Controls.RadButton)target;
					break;
				case 7:
					_btnAddAll = (Telerik.Windows.Controls.RadButton)target;
					break;
				case 8:
					_btnRemove = (Telerik.Windows.Controls.RadButton)target;
					break;
				case 9:
					_btnRemoveAll = (Telerik.Windows.Controls.RadButton)target;
					break;
				default:
					_contentLoaded = true;
					break;
			}
		}
	}

}
