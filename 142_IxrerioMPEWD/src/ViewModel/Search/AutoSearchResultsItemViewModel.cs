/*
 * Shows one search subgroup as a link whose text and enabled state follow that subgroup's search.
 * The constructor sets the link text. If the subgroup is already complete, it finishes the link at
 * once; otherwise it marks itself busy and waits for the subgroup's SearchCompleted event. The
 * event handler does not update bound properties itself but queues SearchCompleted onto the
 * dispatcher captured at construction. Running the link command raises ShowSearchResults with the
 * subgroup.
 */
using System;
using System.Windows.Threading;

using Core.Data.Search;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
	public class AutoSearchResultsItemViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		private const string PROPERTY_NAME_IS_BUSY = "IsBusy";

		private const string PROPERTY_NAME_LINK_TEXT = "LinkText";

		private AutoSearchResultsItemModel _model;

		private readonly Dispatcher _dispatcher;

		public event Action<SearchResultsSetSubGroup> ShowSearchResults;

		public bool IsBusy
		{
			get { return _model.IsBusy; }

			set
			{
				_model.IsBusy = value;
				OnChange(PROPERTY_NAME_IS_BUSY);
			}
		}

		[CanBeNull]
		public string LinkText
		{
			get { return _model.LinkText; }

			set
			{
				_model.LinkText = value;
				OnChange(PROPERTY_NAME_LINK_TEXT);
			}
		}

		[NotNull]
		public RelayCommand LinkCommand { get; private set; }


		//
		//  private:
		//

		private bool IsXactContentsSearch
		{
			get { return _model.SubGroup.Name == RS.XACTCONTENTS; }
		}

		public AutoSearchResultsItemViewModel([NotNull]AutoSearchResultsItemModel model)
		{
			_model = model;
			LinkCommand = new RelayCommand(OnLinkCommand);
			SetUpLink();
			_dispatcher = Dispatcher.CurrentDispatcher;
		}

		private void OnLinkCommand()
		{
			OnShowSearchResults(_model.SubGroup);
		}

		private void OnShowSearchResults([NotNull]SearchResultsSetSubGroup subGroup)
		{
			if (ShowSearchResults != null)
				ShowSearchResults(subGroup);
		}

		private void SetUpLink()
		{
			var subGroup = _model.SubGroup;

			LinkText = RS.VIEW_0_SEARCH_RESULTS(subGroup.Name);
			if (subGroup.IsComplete)
				SearchCompleted();
			else
			{
				// The link stays busy and disabled until completion; SearchCompleted then clears
				// busy and decides whether the link is enabled.
				IsBusy = true;
				LinkCommand.IsEnabled = false;
				_model.SubGroup.SearchCompleted += SubGroup_SearchCompleted;
			}
		}

		private void SubGroup_SearchCompleted(
			[NotNull] SearchResultsSetSubGroup group,
			// ReSharper disable once UnusedParameter.Local
			[NotNull] string searchName,
			int resultCount,
			[NotNull] string xOfYResults)
		{
			var searchCompleteHandler = new Action(SearchCompleted);
			// Detaching first means the completion update runs once per subscription. BeginInvoke
			// queues it on the captured dispatcher and returns without waiting for it.
			_model.SubGroup.SearchCompleted -= SubGroup_SearchCompleted;
			_dispatcher.BeginInvoke(DispatcherPriority.Normal, searchCompleteHandler);
		}

		private void SearchCompleted()
		{
			IsBusy = false;
			var subGroup = _model.SubGroup;
			// In this case the result count is never appended, and the link stays disabled
			// whatever ResultCount is.
			if (IsXactContentsSearch && subGroup.NeedToDownloadMIL)
			{
				LinkText = RS.XC_CONNECT_TO_XACTNET(RS.XACTCONTENTS);
				LinkCommand.IsEnabled = false;
				return;
			}

			var addNumberOfResultsToText = true;
			// NoSearch and UserCanceled leave the text without the count; every other error code
			// appends the subgroup's XOfYResultsString in parentheses.
			switch (subGroup.Error)
			{
				case SearchResultsSetSubGroup.ErrorCode.NoSearch:
				case SearchResultsSetSubGroup.ErrorCode.UserCanceled:
					addNumberOfResultsToText = false;
					break;
			}
			if (addNumberOfResultsToText)
				LinkText += $" ({subGroup.XOfYResultsString})";
			// The link is enabled only with at least one result, so a zero-result subgroup shows
			// its count on a disabled link.
			LinkCommand.IsEnabled = subGroup.ResultCount > 0;
		}
	}
}
