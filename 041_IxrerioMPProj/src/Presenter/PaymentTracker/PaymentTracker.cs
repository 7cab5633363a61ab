/*
 * Presenters for the payment tracker's small dialogs: choosing a grouping, showing an error log,
 * and searching rows. None of them closes a window itself; each raises CloseDialog and leaves the
 * closing to its subscriber. The search presenter steps through a shared item list from a
 * remembered index and wraps around at either end. It matches text case-insensitively against
 * fields that depend on each row's type, then raises a separate found event for worksheet, payment
 * or history rows so the view can select the hit.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using static Core.MP.Model.MessageBoxModel;
using Core.Sys;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;

namespace Ixrerio.MP.Proj.Presenter.PaymentTracker
{
	/// <summary>
	/// Pairs a column's unique name with its header text.
	/// </summary>
	public class ShowThisCommand
	{
		public string ColumnUniqueName { get; set; }
		public string ColumnHeaderText { get; set; }
	}

	/// <summary>
	/// Lets the user choose whether the payment tracker groups by category or by room, writing the
	/// choice straight to the model.
	/// </summary>
	public class PaymentTrackerGroupByPresenter : PresenterDialog<PaymentTrackerGroupByModel>
	{
		#region Events

		public event Action CloseDialog;

		#endregion //Events

		#region Commands

		[NotNull]
		public RelayCommand CancelCommand { get; private set; }

		[NotNull]
		public RelayCommand OKCommand { get; private set; }

		[NotNull]
		public RelayCommand GroupByCategoryCommand { get; private set; }

		[NotNull]
		public RelayCommand GroupByRoomCommand { get; private set; }
		#endregion //Commands

		#region Constructor

		public PaymentTrackerGroupByPresenter([NotNull] PaymentTrackerGroupByModel model)
			: base(model)
		{
			_model = model;
			
			CancelCommand = new RelayCommand(OnCancel);
			OKCommand = new RelayCommand(OnOK);
			GroupByCategoryCommand = new RelayCommand(OnGroupByCategory);
			GroupByRoomCommand = new RelayCommand(OnGroupByRoom);
		}

		#endregion //Constructor

		#region Presenter Overrides

		public override void Initialized()
		{
		}

		public void OnCancel()
		{
			OnClose();
		}

		/// <summary>
		/// OK records the accepted result on both the presenter and the model before closing.
		/// Cancel only closes and leaves DialogResult as it was.
		/// </summary>
		public void OnOK()
		{
			DialogResult = true;
			_model.DialogResult = true;
			OnClose();
		}

		/// <summary>
		/// With no CloseDialog subscriber, OK and Cancel close nothing.
		/// </summary>
		private void OnClose()
		{
			if (CloseDialog != null)
			{
				CloseDialog();
			}
		}

		/// <summary>
		/// The grouping is written to the model as soon as the command runs, so Cancel does not
		/// undo it.
		/// </summary>
		private void OnGroupByCategory()
		{
			_model.PaymentTrackerType = PaymentTrackerType.ByCategory;
		}

		private void OnGroupByRoom()
		{
			_model.PaymentTrackerType = PaymentTrackerType.ByRoom;
		}

		#endregion Presenter Overrides
	}

	/// <summary>
	/// Shows a list of error messages as one block of text that can be printed.
	/// </summary>
	public class PaymentTrackerLogFormPresenter : PresenterDialog<PaymentTrackerLogFormModel>
	{
		#region Events

		public event Action CloseDialog;

		#endregion //Events

		#region Commands

		[NotNull]
		public RelayCommand CloseCommand { get; private set; }

		[NotNull]
		public RelayCommand PrintCommand { get; private set; }
		#endregion //Commands

		#region Constructor

		/// <summary>
		/// errors must not be null, because Reverse is called on it. For example, ["a", "b", "c"]
		/// ends up in Errors as c, b, a, each followed by a line break.
		/// </summary>
		public PaymentTrackerLogFormPresenter([NotNull]  PaymentTrackerLogFormModel model, ObservableCollection<string> errors)
			: base(model)
		{
			_model = model;
			_model.PropertyChanged += OnChange;
            
			// load the errors in reverse order, newest first
			errors = new ObservableCollection<string>(errors.Reverse());

			// now load contents of the ObservableCollection<string> into the StringBuilder
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (string error in errors)
			{
				sb.AppendLine(error);
			}

			// at the end, just put into your model
			_model.Errors = sb.ToString();

			CloseCommand = new RelayCommand(OnClose);
			PrintCommand = new RelayCommand(OnPrint);
		}

		#endregion //Constructor

		#region Presenter Overrides

		public override void Initialized()
		{
		}

		public void OnClose()
		{
			if (CloseDialog != null)
			{
				CloseDialog();
			}
		}

		/// <summary>
		/// Hands the joined error text to whoever assigned EventPrint. It is a public field, so any
		/// code can replace or clear it.
		/// </summary>
		public void OnPrint()
		{
			if (EventPrint != null)
			{
				EventPrint(Errors);
			}
		}

		#endregion Presenter Overrides

		public string Errors { get { return _model.Errors; } }
		public IXm8State Xm8State { get { return _model.Xm8State; } }

		public Action<string> EventPrint;
	}

	/// <summary>
	/// Finds the next or previous row whose text contains the search string within a mixed list of
	/// worksheet, payment and history rows.
	/// </summary>
	public class PaymentTrackerSearchPresenter : PresenterDialog<PaymentTrackerSearchModel>
	{
		#region Events

		public event Action CloseDialog;
		public event Action<int> SearchWorksheetFound;
		public event Action<int> SearchPaymentsFound;
		public event Action<int> SearchHistoryFound;
		public event Action<string, MessageBoxDialogClosed> ShowInfoMessage;

		#endregion //Events

		#region Commands

		[NotNull]
		public RelayCommand CloseCommand { get; private set; }
		[NotNull]
		public ICommand SearchBackwardCommand { get; private set; }
		[NotNull]
		public ICommand SearchForwardCommand { get; private set; }
		#endregion //Commands

		#region Constructor

		/// <summary>
		/// searchIndex is the position the first search steps away from; a search never tests the
		/// row at that index first.
		/// </summary>
		public PaymentTrackerSearchPresenter([NotNull]  PaymentTrackerSearchModel model, ObservableCollection<object> items, ObservableCollection<string> previousSearches, int searchIndex)
			: base(model)
		{
			_searchIndex = -1;

			_model = model;
			_model.PropertyChanged += OnChange;

			_model.Searches = previousSearches;

			_items = items;
			_searchIndex = searchIndex;

			CloseCommand = new RelayCommand(OnClose);
			SearchBackwardCommand = new RelayCommand<string>(OnSearchBackward);
			SearchForwardCommand = new RelayCommand<string>(OnSearchForward);
		}

		#endregion //Constructor

		#region Presenter Overrides

		public override void Initialized()
		{
		}

		public void OnClose()
		{
			if (CloseDialog != null)
			{
				CloseDialog();
			}
		}

		private void OnSearchBackward(string text)
		{
			Search(false, text);
		}

		public void OnSearchForward(string text)
		{
			Search(true, text);
		}

		/// <summary>
		/// A null text does nothing. Any other text is added to the search history even when the
		/// item list is empty and only the "cannot be found" message is shown.
		/// </summary>
		private void Search(bool forward, string text)
		{
            if (text == null)
                return;

            // New text goes to the front of the history; text already in the list keeps its place
            // and is not added twice.
            if (!_model.Searches.Contains(text))
                _model.Searches.Insert(0, text);

            if (_items == null || _items.Count == 0)
            {
                if (ShowInfoMessage != null)
                    ShowInfoMessage(string.Format(Core.Data.Res.RS._0_CANNOT_BE_FOUND(text), new object[0]), null);
                return;
            }

            bool found = false;
            string searchText = text.ToLower();

            // Runs Count + 1 steps, so after wrapping every row is tested, including the starting
            // one. For example, with 3 items and index 1 going forward, the steps test 2, 0, 1 and
            // then 2 again.
            for (int i = 0; i <= _items.Count; i++)
            {
                if (forward)
                {
                    // An out-of-range index wraps around. Going forward past the end, or from -1,
                    // lands on 0. Going backward below 0, or from an index past the end, lands on
                    // the last row.
                    _searchIndex++;
                    if (_searchIndex >= _items.Count || _searchIndex < 0)
                        _searchIndex = 0;
                }
                else
                {
                    _searchIndex--;

                    if (_searchIndex < 0 || _searchIndex >= _items.Count)
                        _searchIndex = _items.Count - 1;
                }
                var item = _items[_searchIndex];
                // Each row type is matched against its own fields: worksheet rows on Desc and
                // Group, payment rows on PayType, Notes, Check and ShortCoverage, and history rows
                // on Desc. Items of any other type are skipped.
                if (item is PTRow)
                {
                    var ptRow = (PTRow)item;
                    if (ptRow.Desc.ToLower().IndexOf(searchText) >= 0
                        || ptRow.Group.ToLower().IndexOf(searchText) >= 0)
                    {
                        found = true;
                        if (SearchWorksheetFound != null)
                            SearchWorksheetFound(_searchIndex);
                    }
                }
                else if (item is PTPayRow)
                {
                    var ptRow = (PTPayRow)item;
                    if (ptRow.PayType.ToLower().IndexOf(searchText) >= 0
                        || ptRow.Notes.ToLower().IndexOf(searchText) >= 0
                        || ptRow.Check.ToLower().IndexOf(searchText) >= 0
                        || ptRow.ShortCoverage.ToLower().IndexOf(searchText) >= 0)
                    {
                        found = true;
                        if (SearchPaymentsFound != null)
                            SearchPaymentsFound(_searchIndex);
                    }
                }
                else if (item is PTHistRow)
                {
                    var ptRow = (PTHistRow)item;
                    if (ptRow.Desc.ToLower().IndexOf(searchText) >= 0)
                    {
                        found = true;
                        if (SearchHistoryFound != null)
                            SearchHistoryFound(_searchIndex);
                    }
                }

                // Stops at the first match and leaves _searchIndex on it, so the next search in
                // either direction starts from that row.
                if (found)
                    break;
            }

            if (!found && ShowInfoMessage != null)
                ShowInfoMessage(string.Format(Core.Data.Res.RS._0_CANNOT_BE_FOUND(text), new object[0]), null);
        }

		public ObservableCollection<string> Searches { get { return _model.Searches; } }

		bool _isSearchChecked;
		/// <summary>
		/// The setter stores the flag and raises a change notification by property name so a bound
		/// view refreshes.
		/// </summary>
		public bool IsSearchChecked
		{
			get { return _isSearchChecked; }
			set
			{
				_isSearchChecked = value;
				OnChange("IsSearchChecked");
			}
		}

		bool _isGoToChecked;
		public bool IsGoToChecked
		{
			get { return _isGoToChecked; }
			set
			{
				_isGoToChecked = value;
				OnChange("IsGoToChecked");
			}
		}

		#endregion Presenter Overrides


		ObservableCollection<object> _items;
		/// <summary>
		/// Shared by forward and backward searches and kept between calls, so repeated searches
		/// continue from the last hit.
		/// </summary>
		int _searchIndex;
	}
}
