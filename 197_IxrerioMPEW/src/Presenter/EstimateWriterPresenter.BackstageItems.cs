using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.MP;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Res;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EW.Presenter
{
	/// <summary>
	/// The presenter for EstimateWriter.
	/// </summary>
	public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable
	{
		private delegate void CleanUpDelegate();

#if false // SetupBackstageItems, CheckRetainDescriptionFromXactContents and ExecuteNotifyDataHasChangedInternal have no caller; they name a view, ribbon layout, ProjService and DataHasChanged event no part holds (EstimateWriterPresenter.ZipCodeAndTabs.cs SetupBackstage and .6.cs HandleGetRetainDescriptionPriceAsync do this work).
		#region Backstage Methods
		/// <summary>
		/// Builds the backstage item list and passes it to AfterRequestData through onComplete.
		/// When an EDPL is loaded, that happens only after the asynchronous request-data check
		/// answers, so callers must not assume the list is ready when this method returns.
		/// </summary>
		private void SetupBackstageItems(EventHandler onComplete)
		{
			ObservableCollection<TabStripBackstageItem> items;
			// In the Backstage layout the list starts from the view's own items, otherwise from
			// BackstageItems. In both cases it is a new collection, so adding to it leaves the
			// source list as it was.
			if (Core.Data.Sys.Default.RibbonLayout == RibbonLayout.Backstage)
			{
				items = new ObservableCollection<TabStripBackstageItem>(this.View.BackstageItems);
			}
			else
			{
				items = new ObservableCollection<TabStripBackstageItem>(BackstageItems);
			}

			if(EDPL != null)
			{
				ProjService.AsyncRequestDataAvailable(
						delegate(bool requestDataSuccess, List<string> requestDataItems)
						{
							// The Request Data entry is added only when the check succeeds and
							// reports at least one item. A failed or empty answer still goes on to
							// AfterRequestData, just without the entry.
							if(requestDataSuccess && requestDataItems.Count > 0)
							{
								this._requestDataBackstageItem = new TabStripBackstageItem(null)
								{
									Text = RS.REQUEST_DATA,
									Command = new RelayCommand(OnRequestData)
								};
								items.Add(this._requestDataBackstageItem);
							}

							this.AfterRequestData(items, onComplete);
						});
			}
			else
			{
				this.AfterRequestData(items, onComplete);
			}
		}
		#endregion

		/// <summary>
		/// Asks the user whether to keep copied descriptions and prices only when no XactContents
		/// XML is present, the settings object exists and the user has not opted out. Otherwise
		/// runMethod runs at once with false.
		/// </summary>
		private void CheckRetainDescriptionFromXactContents(System.Action<bool> runMethod)
		{
			if (EstData.ED.XACTContentsXML.Count == 0 &&
					_retainDescriptionPrice != null &&
					!_retainDescriptionPrice.DontAskAgain)
			{
				AskToRetainDescription(
					delegate(bool answer, bool showAgain)
					{
						_retainDescriptionPrice.RetainOriginalDescriptionAndPrice = answer;
						// The second callback value is stored as DontAskAgain, so it decides
						// whether this prompt appears next time.
						_retainDescriptionPrice.DontAskAgain = showAgain;

						// The answer is applied to runMethod before the edit-mode exit message is
						// sent.
						SysAction.RunAction(runMethod, answer);

						// force the item to get out of edit mode
						Messenger.Send(new GoToEnterPressedMessage());
					});
			}
			else
			{
				SysAction.RunAction(runMethod, false);
			}
		}

		#region Private Methods

		///<summary>
		/// Notifies the UI that the external data has been updated.
		///</summary>
		///<param name="futureChangesData">
		/// The data passed on to the listeners.
		///</param>
		private void ExecuteNotifyDataHasChangedInternal(object futureChangesData)
		{
			// Notify that the external data has been updated.
			if (DataHasChanged != null)
			{
				// Set delegate on UI thread for compatibility with WPF equivalent
				dispatcher.Invoke(new Action(() =>
				{
					// The handler is copied and checked again on the UI thread, because a
					// subscriber may detach between the outer check and the dispatched call.
					Action<object> handler = DataHasChanged;
					if (handler != null)
					{
						handler(futureChangesData);
					}
				}));
			}
		}

		#endregion
#endif
	}
}
