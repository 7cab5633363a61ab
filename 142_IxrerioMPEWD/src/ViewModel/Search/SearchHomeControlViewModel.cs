/*
 * Binds a search box to a SearchControlModel. Text, read-only state, search enablement, suggestion
 * sources and drop-down items are read straight from the model, so the view model holds little
 * state of its own. Model text changes and two estimate messenger messages become property-change
 * notifications, and a read-only status change clears the search text. The search command wraps
 * non-empty text and the estimate's profile code into SearchOptions and raises RunAutoSearch.
 * CleanUpMemory detaches only the model event, so UnRegisterForMessages must be called separately
 * to drop the messenger registrations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Data.Search;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.PL;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.Search;
using GalaSoft.MvvmLight.Messaging;

// ReSharper disable InconsistentNaming

namespace Ixrerio.MP.EWD.ViewModel.Search
{
	public class SearchHomeControlViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		public event Action<SearchOptions> RunAutoSearch;

		/// <summary>
		/// Receives suggestion changes relayed from the model by OnSuggestedResultChanged.
		/// </summary>
		public Action<ISuggestResult> SuggestResultChanged;

		[NotNull]
		public ObservableCollection<SearchDropDownItem> SearchDropDownItems
		{
			get { return _model.SearchDropDownItems; }
		}

		/// <summary>
		/// Replaced with a fresh copy of the model's search history each time the drop-down opens.
		/// </summary>
		[NotNull]
		private List<string> _history;

		[NotNull]
		public List<string> History
		{
			get { return _history; }
		}

		[CanBeNull]
		public string SearchText
		{
			get { return _model.SearchText; }
			// ReadOnlyStatusChange also comes through here by setting null, so the box is cleared
			// and bindings are told.
			set
			{
				_model.SearchText = value;
				OnChange(() => SearchText);
			}
		}

		public bool IsReadOnly
		{
			get { return _model.IsReadOnly; }
		}

		public bool EnableSearch
		{
			get { return _model.EnableSearch; }
		}

		[NotNull]
		public MILSuggest MILSuggest { get { return _model.MILSuggest; } }

		[NotNull]
		public PlAutoSuggest PLSuggest { get { return _model.PLSuggest; } }

		[CanBeNull]
		public object SelectedSuggestResult
		{
			get { return _model.SelectedSuggestResult; }
			set { _model.SelectedSuggestResult = value; }
		}

		private GalaSoft.MvvmLight.Messaging.Messenger _messenger;
		private SearchControlModel _model;

		[NotNull]
		public ICommand SearchCommand { get; private set; }

		[NotNull]
		public ICommand ComboBoxDropDownOpened { get; private set; }

		/// <summary>
		/// Global Search Control View Model.
		/// </summary>
		/// <param name="model">The search control model to use</param>
		public SearchHomeControlViewModel([NotNull] SearchControlModel model)
		{
			_model = model;
			// The model holds a reference to this view model through this handler until
			// CleanUpMemory removes it.
			_model.SearchTextChanged += SearchTextChanged;
			// The same messenger instance is used for registering and unregistering, so both must
			// see the same estimate data.
			_messenger = EstimateMessenger.GetMessenger(_model.EstData);

			RegisterForMessages();

			SearchCommand = new RelayCommand(OnSearchCommand);
			// Assigned, not added, so it replaces any callback the model already held.
			_model.SuggestResultChanged = OnSuggestedResultChanged;
			ComboBoxDropDownOpened = new RelayCommand(OnComboBoxDropDownOpened);
		}

		public override void CleanUpMemory()
		{
			_model.SearchTextChanged -= SearchTextChanged;

			base.CleanUpMemory();
		}

		private void SearchTextChanged()
		{
			OnChange(() => SearchText);
		}

		private void RegisterForMessages()
		{
			_messenger.Register<RefreshPredictiveSearchMessage>(this, RefreshPredictiveSearch);
			_messenger.Register<ReadOnlyStatusChangeMessage>(this, ReadOnlyStatusChange);
		}

		public void UnRegisterForMessages()
		{
			_messenger.Unregister<RefreshPredictiveSearchMessage>(this, RefreshPredictiveSearch);
			// Passing no handler removes every registration of this recipient for that message
			// type, not just ReadOnlyStatusChange.
			_messenger.Unregister<ReadOnlyStatusChangeMessage>(this);
		}

		private void RefreshPredictiveSearch(RefreshPredictiveSearchMessage message)
		{
			// The suggestion objects live on the model; raising their names makes bindings read
			// them again.
			OnChange(() => MILSuggest);
			OnChange(() => PLSuggest);
		}

		private void ReadOnlyStatusChange(ReadOnlyStatusChangeMessage message)
		{
			SearchText = null;
		}

		private void OnSearchCommand()
		{
			string text = SearchText;

			// IsNullOrEmpty lets whitespace through, so text of two spaces still starts a search.
			if (!string.IsNullOrEmpty(text))
			{
				// The profile code is read from the estimate each time, so a changed profile
				// applies to the next search.
				var options = new SearchOptions(null, text) { ProfileCode = _model.EstData.Info.ProfileCode };
				var runAutoSearch = RunAutoSearch;
				if (runAutoSearch != null) runAutoSearch(options);
			}
		}

		private void OnComboBoxDropDownOpened()
		{
			string[] history = _model.GetSearchHistory();
			// A new list is built on every opening, so bindings get a new object along with the
			// History notification.
			_history = new List<string>(history);
			OnChange(() => History);
		}

		private void OnSuggestedResultChanged(ISuggestResult suggestedResult)
		{
			SysAction.RunAction(SuggestResultChanged, suggestedResult);
		}
	}
}
