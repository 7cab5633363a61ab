using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Data;

namespace Core.Busi
{
	public abstract class PagedSmartListDataHandler : IPagedSmartListDataHandler
	{
		public abstract PagedQueryParams GetPagedQueryParams();
		public abstract void OnGetPagedData();

		protected PagedQueryParams MostRecentQuery
		{
			get;
			set;
		}

		/// <summary>
		/// An event which is fired when data has "arrived" and should be shown to the user.
		/// </summary>
		public event EventHandler<GetPagedDataCompletedEventArgs> GetPagedDataCompleted;

		/// <summary>
		/// An event which is fired when the data should be refreshed for some reason (not because of a pagination event, but rather an event that changed
		/// the actual data we are looking at, or invalidated it.
		/// </summary>
		public event EventHandler<RefreshPagedDataEventArgs> RefreshPagedData;

		public event EventHandler<BusyStatusEventArgs> BusyStatusChanged;

		public string SortColumn { get; set; }

		/// <summary>
		/// Gets the paged data using the specified search parameters.
		/// </summary>
		/// <param name="searchParams">The search params object can include search criteria that would cause the server to filter the rows to return.</param>
		public void GetPagedData(PagedQueryParams searchParams)
		{
			// Set the query variable, so we know what data we're looking at.
			MostRecentQuery = searchParams;

			//Fire off call to get the actual data
			OnGetPagedData();
		}

		/// <summary>
		/// Gets paged data using default parameters
		/// </summary>
		public void GetPagedData()
		{
			MostRecentQuery = GetPagedQueryParams();
			OnGetPagedData();
		}

		/// <summary>
		/// Called to fire the actual event.
		/// </summary>
		/// <param name="e">The event args to send to any subscribers.</param>
		private void OnGetPagedDataCompleted(GetPagedDataCompletedEventArgs e)
		{
			EventHandler<GetPagedDataCompletedEventArgs> handlers = GetPagedDataCompleted;
			if (handlers != null)
			{
				if (e.QueryParams != null)
				{
					// Compare with the most recent query params, to make sure we got there right
					// When we go to refresh paginated controls, we increment their page option and fire the refresh event
					// then refresh the actual data we look at. The object that changed looks backwards to make sure it would prefer
					// the refresh event params to the query params. BUT, in the edge case where you aren't even looking at data anymore
					// you need to ignore it, and that's what this check is for in this method (where we receive data).
					int queryParamResult = e.QueryParams.CompareTo(MostRecentQuery);
					if (queryParamResult == 0)
					{
						handlers(this, e);
					}
				}
			}
		}

		/// <summary>
		/// Fires the event informing subscribers that we're received data to look at.
		/// </summary>
		/// <param name="rowsToReturn">The new data to look at.</param>
		/// <param name="searchParams">The search parameters we were using when we got the data. 
		/// This is really important for the edge cases where the results came back, but the user has changed the view or search param...we don't want
		/// to use those results since they don't reflect what we're *currently* looking at (they're outdated).</param>
		protected virtual void OnGetPagedDataCompleted(ObservableCollection<IPagedSmartListRow> rowsToReturn, PagedQueryParams searchParams)
		{
			GetPagedDataCompletedEventArgs e = new GetPagedDataCompletedEventArgs(rowsToReturn, searchParams);
			OnGetPagedDataCompleted(e);
		}

		/// <summary>
		/// Fire the RefreshPagedData event to make sure that all subscribers know they need to get fresh data.
		/// </summary>
		/// <param name="reason">The user action that caused us to refresh the results.</param>
		public void Refresh(RefreshPagedDataEventArgs.RefreshReason reason, IEnumerable<IPagedSmartListRow> rows = null)
		{
			RefreshPagedDataEventArgs e = new RefreshPagedDataEventArgs(reason, rows);
			OnRefresh(e);
		}

		/// <summary>
		/// Fire the RefreshPagedData event to make sure that all subscribers know they need to get fresh data.
		/// </summary>
		/// <param name="e">The event args to send to any subscribers.</param>
		protected virtual void OnRefresh(RefreshPagedDataEventArgs e)
		{
			EventHandler<RefreshPagedDataEventArgs> handlers = RefreshPagedData;
			if (handlers != null)
			{
				handlers(this, e);
			}
		}

		/// <summary>
		/// Notify the UI that we're starting to get new data, and to display an indication of this process.
		/// </summary>
		public void ChangeBusy(bool isBusy)
		{
			BusyStatusEventArgs e = new BusyStatusEventArgs(isBusy);
			OnChangeBusy(e);
		}

		/// <summary>
		/// Notify the UI that we're starting to get new data, and to display an indication of this process using the suggested indication (and possibly nothing at all)
		/// </summary>
		public void ChangeBusy(bool isBusy, BusyIndicatorType type)
		{
			BusyStatusEventArgs e = new BusyStatusEventArgs(isBusy, type);
			OnChangeBusy(e);
		}

		protected virtual void OnChangeBusy(BusyStatusEventArgs e)
		{
			EventHandler<BusyStatusEventArgs> handlers = BusyStatusChanged;
			if (handlers != null)
			{
				handlers(this, e);
			}
		}
	}
}
