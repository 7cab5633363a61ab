/*
 * Builds the ribbon as a tree of tabs, each holding groups, and groups holding buttons, all
 * sharing one base that raises PropertyChanged. The Text and IsSelected setters notify only when
 * the value really changes, while the IsChecked setter notifies on every set. A button's command
 * is created once in its constructor. A tab's Tag links it to one of the views.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.MP.EW.Model;

namespace Ixrerio.MP.EW.Presenter
{
	/// <summary>
	/// Base class of the ribbon view models.
	/// </summary>
	public class BaseRibbonViewModel : INotifyPropertyChanged
	{
		private string _text;

		[NotNull]
		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				// Assigning the same string again raises no event, which avoids needless
				// rebinding.
				if (_text != value)
				{
					_text = value;
					OnPropertyChanged("Text");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged([NotNull] string propertyName)
		{
			// The handler is copied to a local first, so a subscriber that detaches between the
			// null check and the call cannot cause a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// A ribbon button.
	/// </summary>
	public class ButtonViewModel : BaseRibbonViewModel
	{
		private bool _isChecked;

		public ButtonViewModel([NotNull] string text, [NotNull] Action<object> onCommand)
		{
			Text = text;
			Command = new MenuRelayCommand<object>(onCommand);
		}

		[CanBeNull]
		public object Tag { get; set; }

		public bool IsDropDown { get; set; }

		[CanBeNull]
		public ObservableCollection<ContextMenuController> Menu { get; set; }

		[NotNull]
		public MenuRelayCommand<object> Command { get; private set; }

		public bool IsChecked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				// Unlike Text and IsSelected, this raises PropertyChanged even when the value is
				// unchanged.
				_isChecked = value;
				OnPropertyChanged("IsChecked");
			}
		}
	}

	/// <summary>
	/// A group of ribbon buttons.
	/// </summary>
	public class GroupViewModel : BaseRibbonViewModel
	{
		public GroupViewModel()
		{
			Buttons = new ObservableCollection<ButtonViewModel>();
		}

		[NotNull]
		public ObservableCollection<ButtonViewModel> Buttons { get; private set; }
	}

	/// <summary>
	/// A ribbon tab.
	/// </summary>
	public class TabViewModel : BaseRibbonViewModel
	{
		private bool _isSelected;

		public TabViewModel()
		{
			Groups = new ObservableCollection<GroupViewModel>();
		}

		[NotNull]
		public ObservableCollection<GroupViewModel> Groups { get; private set; }

		/// <summary>
		/// Holds the View this tab stands for, for example Sketch (1) or Contents (3).
		/// </summary>
		public View Tag { get; set; }

		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				// Reselecting an already selected tab raises no event.
				if (_isSelected != value)
				{
					_isSelected = value;
					OnPropertyChanged("IsSelected");
				}
			}
		}
	}
}
