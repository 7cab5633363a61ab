/*
 * An autocomplete field for picking a key from PossibleResults, a map from key to display text.
 * Each SearchText change runs SetSearchResults, which filters a sorted snapshot on a background
 * task under a static lock, then fills Results and opens the popup on the dispatcher. Arrow keys
 * move SelectedIndex, and Return or a click on an item sets SelectedKey. Changes to SelectedKey or
 * PossibleResults go through HandleSelectedKeyUpdated, which writes the key's display text into
 * SearchText and sets _handlingKeyChanged so that write starts no search. On losing focus, text
 * that fits no selection is settled through the single exact match the last filter found, or
 * cleared.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Core.Sys;
using Core.Sys.Windows;
using MaterialDesignThemes.Wpf;

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Data.Res;

namespace Core.UI.MaterialControls
{
	public partial class SmartFieldSearch : IDataErrorInfo
	{
		/// <summary>
		/// Static, so searches from all instances run one at a time.
		/// </summary>
		private static readonly object SearchLock = new object();
		private static readonly Type ControlType = typeof(SmartFieldSearch);
		private static readonly DependencyProperty OpenSmartListProperty =
			DependencyProperty.Register(nameof(OpenSmartList), typeof(ICommand), ControlType,
				new PropertyMetadata(null));

		private static readonly DependencyProperty SelectedKeyProperty =
			DependencyProperty.Register(nameof(SelectedKey), typeof(string), ControlType,
				new FrameworkPropertyMetadata(null,
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					OnValueChanged));

		private static readonly DependencyProperty SearchTextProperty =
			DependencyProperty.Register(nameof(SearchText), typeof(string), ControlType,
				new PropertyMetadata(null, SearchTextChanged));

		/// <summary>
		/// Keys are what SelectedKey holds; values are the display text that is searched and shown,
		/// with the key standing in when the value is empty.
		/// </summary>
		private static readonly DependencyProperty PossibleResultsProperty =
			DependencyProperty.Register(nameof(PossibleResults), typeof(Dictionary<string, string>),
				typeof(SmartFieldSearch),
				new FrameworkPropertyMetadata(null,
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					OnPossibleResultsChanged));

		private ObservableCollection<KeyValuePair<string, string>> _results;
		private bool _isOpen;
		private bool _handlingKeyChanged;
		/// <summary>
		/// Key of the one entry whose lowercased display text equals the search text, found by
		/// FilterSearchResults; empty when there is none or more than one.
		/// </summary>
		private string _possibleKeyMatch;
		
		public ICommand OpenSmartList
		{
			get => (ICommand) GetValue(OpenSmartListProperty);
			set => SetValue(OpenSmartListProperty, value);
		}

		public string SelectedKey
		{
			get => (string)GetValue(SelectedKeyProperty);
			set => SetValue(SelectedKeyProperty, value);
		}

		public string SearchText
		{
			get => (string)GetValue(SearchTextProperty);
			set => SetValue(SearchTextProperty, value);
		}

		public Dictionary<string, string> PossibleResults
		{
			get => (Dictionary<string, string>)GetValue(PossibleResultsProperty);
			set => SetValue(PossibleResultsProperty, value);
		}

		private int _maxNumberResults = 6;

		public int MaxNumberResults
		{
			get => _maxNumberResults;
			set
			{
				_maxNumberResults = value;
				OnChange(nameof(MaxNumberResults));
			}
		}

		public bool IsOpen
		{
			get => _isOpen;
			set
			{
				_isOpen = value;
				OnChange(() => IsOpen);
			}
		}

		private int _selectedIndex = -1;

		public int SelectedIndex
		{
			get => _selectedIndex;
			set
			{
				_selectedIndex = value;
				OnChange(nameof(SelectedIndex));
			}
		}


		/// <summary>
		/// Entries whose lowercased display text equals this string are never offered as results.
		/// </summary>
		private readonly string _multString = RS.RSP_MULTIPLE.ToLower();

		public string this[string propertyName]
		{
			get
			{
				// Non-empty text that equals no key and no display text, ignoring case, returns a
				// single space: a non-empty message marks the field invalid without showing text.
				if (propertyName == nameof(SearchText) && !string.IsNullOrEmpty(SearchText) &&
					PossibleResults.All(item =>
						string.Compare(item.Value, SearchText,
							StringComparison.OrdinalIgnoreCase) != 0 &&
						string.Compare(item.Key, SearchText,
							StringComparison.OrdinalIgnoreCase) != 0))
				{
					return " ";
				}

				return "";
			}
		}

		public string Error { get; set; }

		public ObservableCollection<KeyValuePair<string, string>> Results
		{
			get => _results ?? (_results = new ObservableCollection<KeyValuePair<string, string>>());
			set
			{
				_results = value;
				OnChange(nameof(Results));
			}
		}

		public SmartFieldSearch()
		{
			InitializeComponent();
		}

		private static void SearchTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The flag is consumed here, so the SearchText write made by a key change starts no
			// new search.
			if (d is SmartFieldSearch sf && sf._handlingKeyChanged)
			{
				sf._handlingKeyChanged = false;
				return;
			}
			(d as SmartFieldSearch)?.SetSearchResults();
		}

		private void OnSearchKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				IsOpen = false;
				// A missing or out-of-range highlight gives a null key, which clears the selection
				// and the text.
				var key = SelectedIndex != -1 && SelectedIndex<Results.Count ? Results[SelectedIndex].Key : null;
				
				// Setting "" first makes the next assignment a real change even when the key is
				// already selected, so HandleSelectedKeyUpdated rewrites text that no longer
				// matches.
				if(!string.IsNullOrEmpty(key) && string.Compare(PossibleResults[key], SearchText, StringComparison.OrdinalIgnoreCase) != 0)
				{
					SelectedKey = "";	
				}

				SelectedKey = key;
				_searchTb.CaretIndex = _searchTb.Text.Length;
			}

			if (e.Key == Key.Down || e.Key == Key.Up)
			{
				// The first arrow press in either direction highlights the top result.
				if (SelectedIndex == -1)
				{
					SelectedIndex = 0;
					e.Handled = true;
					return;
				}
				if (e.Key == Key.Down)
				{
					// Clamped at the last item, e.g. with 3 items index 2 stays 2; the bound is
					// taken from the combo box items rather than Results.
					SelectedIndex = SelectedIndex == _searchCombo.Items.Count - 1
						? _searchCombo.Items.Count - 1
						: SelectedIndex + 1;

				}
				else
				{
					SelectedIndex = SelectedIndex == 0 ? 0 : SelectedIndex - 1;
				}
				e.Handled = true;
			}
		}

		private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (!(sender is Ripple ripple))
			{
				return;
			}

			// Each entry's Ripple carries its key/value pair as data context.
			var key = ((KeyValuePair<string, string>)ripple.DataContext).Key;
			if ( !string.IsNullOrEmpty(key)&& (string.Compare(PossibleResults[key], SearchText, StringComparison.OrdinalIgnoreCase) != 0 ))
			{
				SelectedKey = "";
			}
			SelectedKey = key;
		}

		private void OnSearchFieldLostFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// Focus moving to an element inside the control, such as the result list, is not
			// treated as leaving.
			if (IsKeyboardFocusWithin)
			{
				return;
			}

			IsOpen = false;
			if (ValidateSelectedItem())
			{
				return;
			}

			var possibleItem  = !string.IsNullOrEmpty(_possibleKeyMatch) 
				&& PossibleResults.ContainsKey(_possibleKeyMatch) ? PossibleResults[_possibleKeyMatch].ToLower():"";

			// E.g. PossibleResults {"B1":"Berlin"}: typing "berlin" makes the filter record "B1",
			// so leaving focus compares "berlin" with "berlin" and selects B1.
			if (!string.IsNullOrEmpty(_possibleKeyMatch)  && 
				string.CompareOrdinal(possibleItem, 
					!string.IsNullOrEmpty(SearchText) ? 
						SearchText.ToLower() : "") == 0 )
			{
				SelectedKey = _possibleKeyMatch;
				return;
			}

			// No valid selection and no single exact match: both text and key are cleared.
			SearchText = "";
			SelectedKey = "";
		}

		private static void OnPossibleResultsChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			HandleSelectedKeyUpdated(d as SmartFieldSearch);
		}

		private void SetSearchResults(bool openPopup = true)
		{
			ObservableCollection<KeyValuePair<string, string>> results;
			if (PossibleResults == null)
			{
				return;
			}

			// The sorted snapshot is taken on the UI thread before the task starts, so the
			// background work reads no dependency property; the sort also keeps each match group
			// in order of display text.
			var possibleItems = new ObservableCollection<KeyValuePair<string, string>>(
				PossibleResults.OrderBy(x => x.Value));

			// Only leading spaces are dropped; trailing spaces stay part of the search.
			var searchText = !string.IsNullOrEmpty(SearchText)
				? SearchText.TrimStart(' ')
				: SearchText;
			SelectedIndex = -1;
			//Run search in back ground thread
			Task.Factory.StartNew(() =>
			{
				lock (SearchLock)
				{
					results = FilterSearchResults(possibleItems, searchText);
					// UI-bound properties are set on the dispatcher; BeginInvoke only queues the
					// update, so the lock is released without waiting for it.
					Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						Results = results;
						IsOpen = openPopup;
						OnChange(nameof(SearchText));
					}));
				}
			});
		}

		private ObservableCollection<KeyValuePair<string, string>> FilterSearchResults(
			ObservableCollection<KeyValuePair<string, string>> possibleResults, string searchText)
		{
			// Cleared on each run, so a match from an earlier search never carries over.
			_possibleKeyMatch = "";
			if (string.IsNullOrEmpty(searchText))
			{
				return new ObservableCollection<KeyValuePair<string, string>>();
			}

			var startsWith = new ObservableCollection<KeyValuePair<string, string>>();
			var contains = new ObservableCollection<KeyValuePair<string, string>>();
			var comparerText = searchText.ToLower();
			var possibleMatchfound = 0;

			foreach (var t in possibleResults)
			{
				// Entries with no display text are matched on their lowercased key and listed with
				// the key as their text.
				var item = t.Value?.ToLower();
				var item1 = t;
				if (string.IsNullOrEmpty(item))
				{
					item = item1.Key.ToLower();
					item1 = new KeyValuePair<string, string>(t.Key,t.Key);
				}
				if (string.Compare(item, _multString, StringComparison.Ordinal) == 0)
				{
					continue;
				}

				if (string.Compare(item, comparerText, StringComparison.Ordinal) == 0)
				{
					_possibleKeyMatch = item1.Key;
					possibleMatchfound++;
				}

				// Prefix matches come before substring matches, e.g. "an" over "Anna", "Bob",
				// "Diana" gives Anna, then Diana.
				if (item.StartsWith(comparerText))
				{
					startsWith.Add(item1);
				}
				else if (item.Contains(comparerText))
				{
					contains.Add(item1);
				}
			}

			var results = new BatchObservableCollection<KeyValuePair<string, string>>(startsWith);
			results.AddRange(contains);

			// With several exact matches nothing is chosen automatically.
			if (possibleMatchfound > 1)
			{
				_possibleKeyMatch = ""; //Dont suport  this a user should see the list first
			}
			// Cut to the first MaxNumberResults entries, e.g. 9 matches with the default of 6 keep
			// the first 6.
			return new BatchObservableCollection<KeyValuePair<string, string>>(results.Count <= MaxNumberResults
				? results
				: new BatchObservableCollection<KeyValuePair<string, string>>(results.ToList().GetRange(0, MaxNumberResults)));
		}

		public bool ValidateSelectedItem()
		{
			// True only when SelectedKey is in PossibleResults and SearchText equals its display
			// text or the key itself, ignoring case under the current culture.
			if (PossibleResults == null || string.IsNullOrEmpty(SearchText) ||
				string.IsNullOrEmpty(SelectedKey) || !PossibleResults.ContainsKey(SelectedKey) ||
				!string.Equals(PossibleResults[SelectedKey], SearchText,
					StringComparison.CurrentCultureIgnoreCase) &&
				!string.Equals(SelectedKey, SearchText, StringComparison.CurrentCultureIgnoreCase))
			{
				return false;
			}

			return true;
		}

		private static void OnValueChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			HandleSelectedKeyUpdated(d as SmartFieldSearch);
		}

		public static void HandleSelectedKeyUpdated(SmartFieldSearch field)
		{
			var key = field.SelectedKey;
			// Set before SearchText is written so that SearchTextChanged skips the search this
			// write would start.
			field._handlingKeyChanged = true;
			if (string.IsNullOrEmpty(key) || field.PossibleResults == null ||
				!field.PossibleResults.ContainsKey(key))
			{
				field.SearchText = "";
				return;
			}

			var x = field.PossibleResults[key];
			// An empty display text shows the key, the same way FilterSearchResults lists such
			// entries.
			field.SearchText = string.IsNullOrEmpty(x) ? key : x;
			field._searchTb.CaretIndex = field._searchTb.Text.Length;
			field.IsOpen = false;
			// Highlights the key's entry if the current results contain it; otherwise
			// SelectedIndex is left as it was.
			for (var index = 0; index < field.Results.Count; index++)
			{
				if (field.Results[index].Key != key)
				{
					continue;
				}

				field.SelectedIndex = index;
				break;
			}
		}
	}
}
