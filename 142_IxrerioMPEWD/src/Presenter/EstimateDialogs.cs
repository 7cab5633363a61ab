using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.MP.XactNet;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Global;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.EWD.Presenter
{
	/// <summary>
	/// Presenter that raises dialog requests for one estimate, keyed by profile and project. It has
	/// one pending callback slot per dialog kind, so only one price list change, jurisdiction
	/// selection or reprice can be in flight per instance at a time.
	/// </summary>
	public sealed class EstimateDialogs
	{
		#region Events

		#region Warning

		private Action<string> warningEvent;
		/// <summary>
		///  Notification: Request to show a warning message to the user.
		/// </summary>
		public event Action<string> Warning
		{
			// The event accessors swap the delegate with a compare-exchange loop so concurrent
			// subscribes or unsubscribes are not lost. If another thread replaced the field
			// between the read and the exchange, the loop retries on the new value.
			add
			{
				Action<string> temp;
				Action<string> tempV;
				do
				{
					temp = this.warningEvent;
					tempV = (Action<string>)Delegate.Combine(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.warningEvent,
										tempV,
										temp
									)
							 );
			}
			remove
			{
				Action<string> temp;
				Action<string> tempV;
				do
				{
					temp = this.warningEvent;
					tempV = (Action<string>)Delegate.Remove(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.warningEvent,
										tempV,
										temp
									)
							 );
			}
		}

		#endregion

		#region YesNoQuestion

		private Action<string, DefaultButton?, Action<bool>> yesNoEvent;
		/// <summary>
		///  Notification: Request to show a yes/no question to the user.
		/// </summary>
		public event Action<string, DefaultButton?, Action<bool>> YesNoQuestion
		{
			add
			{
				Action<string, DefaultButton?, Action<bool>> temp;
				Action<string, DefaultButton?, Action<bool>> tempV;
				do
				{
					temp = this.yesNoEvent;
					tempV = (Action<string, DefaultButton?, Action<bool>>)Delegate.Combine(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.yesNoEvent,
										tempV,
										temp
									)
							 );
			}
			remove
			{
				Action<string, DefaultButton?, Action<bool>> temp;
				Action<string, DefaultButton?, Action<bool>> tempV;
				do
				{
					temp = this.yesNoEvent;
					tempV = (Action<string, DefaultButton?, Action<bool>>)Delegate.Remove(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.yesNoEvent,
										tempV,
										temp
									)
							 );
			}
		}

		#endregion

		#region SetGlobalStatus

		private Action<string> setGlobalStatus;
		/// <summary>
		///  Notification: Request to show the status message passed into the dialog-presenter.
		/// </summary>
		public event Action<string> SetGlobalStatus
		{
			add
			{
				Action<string> temp;
				Action<string> tempV;
				do
				{
					temp = this.setGlobalStatus;
					tempV = (Action<string>)Delegate.Combine(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.setGlobalStatus,
										tempV,
										temp
									)
							 );
			}
			remove
			{
				Action<string> temp;
				Action<string> tempV;
				do
				{
					temp = this.setGlobalStatus;
					tempV = (Action<string>)Delegate.Remove(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.setGlobalStatus,
										tempV,
										temp
									)
							 );
			}
		}

		#endregion

		#region ClearGlobalStatus

		private Action<string> clearStatus;
		/// <summary>
		///  Notification: Request to clear the status message passed in the dialog-presenter.
		/// </summary>
		public event Action<string> ClearGlobalStatus
		{
			add
			{
				Action<string> temp;
				Action<string> tempV;
				do
				{
					temp = this.clearStatus;
					tempV = (Action<string>)Delegate.Combine(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.clearStatus,
										tempV,
										temp
									)
							 );
			}
			remove
			{
				Action<string> temp;
				Action<string> tempV;
				do
				{
					temp = this.clearStatus;
					tempV = (Action<string>)Delegate.Remove(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.clearStatus,
										tempV,
										temp
									)
							 );
			}
		}
		#endregion

		#region CurrencyChangeRequired

		private Action<CurrencyDoc> currencyToChange;
		/// <summary>
		///  Notification: The EDPL's Change Price List operation has required the estimate's currency to be modified.
		///								The CurrencyDoc that holds the data will be passed as the event argument 
		///								before the estimate is actually changed. The user has the chance to cancel
		///								the change of currency during this event. The currency change must take distinct
		///								precidence (ie in front of) the price list change, as the price list and currency
		///								documents are linked to one another.
		/// </summary>
		public event Action<CurrencyDoc> CurrencyChangeRequired
		{
			add
			{
				Action<CurrencyDoc> temp;
				Action<CurrencyDoc> tempV;
				do
				{
					temp = this.currencyToChange;
					tempV = (Action<CurrencyDoc>)Delegate.Combine(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.currencyToChange,
										tempV,
										temp
									)
							 );
			}
			remove
			{
				Action<CurrencyDoc> temp;
				Action<CurrencyDoc> tempV;
				do
				{
					temp = this.currencyToChange;
					tempV = (Action<CurrencyDoc>)Delegate.Remove(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.currencyToChange,
										tempV,
										temp
									)
							 );
			}
		}
		#endregion

		#region OpenPLSmartList

		private Action<SelectPLViewModel> openPriceListSelect;
		/// <summary>
		///  Notification: request to open the PL smart list.
		/// </summary>
		public event Action<SelectPLViewModel> OpenPLSmartList
		{
			add
			{
				Action<SelectPLViewModel> temp;
				Action<SelectPLViewModel> tempV;
				do
				{
					temp = this.openPriceListSelect;
					tempV = (Action<SelectPLViewModel>)Delegate.Combine(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.openPriceListSelect,
										tempV,
										temp
									)
							 );
			}
			remove
			{
				Action<SelectPLViewModel> temp;
				Action<SelectPLViewModel> tempV;
				do
				{
					temp = this.openPriceListSelect;
					tempV = (Action<SelectPLViewModel>)Delegate.Remove(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.openPriceListSelect,
										tempV,
										temp
									)
							 );
			}
		}
		#endregion

		#region OpenTaxJuirisdictionSmartList

		private Action<TaxJurisdictionSLPresenter> taxJurisdictionSmartListOpenRequested;
		/// <summary>
		///  Notification: request to open the tax jurisdiction presenter. (Part of the price list change process.)
		/// </summary>
		public event Action<TaxJurisdictionSLPresenter> OpenTaxJuirisdictionSmartList
		{
			add
			{
				Action<TaxJurisdictionSLPresenter> temp;
				Action<TaxJurisdictionSLPresenter> tempV;
				do
				{
					temp = this.taxJurisdictionSmartListOpenRequested;
					tempV = (Action<TaxJurisdictionSLPresenter>)Delegate.Combine(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.taxJurisdictionSmartListOpenRequested,
										tempV,
										temp
									)
							 );
			}
			remove
			{
				Action<TaxJurisdictionSLPresenter> temp;
				Action<TaxJurisdictionSLPresenter> tempV;
				do
				{
					temp = this.taxJurisdictionSmartListOpenRequested;
					tempV = (Action<TaxJurisdictionSLPresenter>)Delegate.Remove(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.taxJurisdictionSmartListOpenRequested,
										tempV,
										temp
									)
							 );
			}
		}
		#endregion
		#region OpenPrepareReprice

		private Action<PrepareEstimateRepricePresenter> prepareRepriceOpenRequested;
		/// <summary>
		///  Notification: request to open the PrepareRepriceWindow. (Part of the Reprice Selected or Whole Project process.)
		/// </summary>
		public event Action<PrepareEstimateRepricePresenter> OpenPrepareReprice
		{
			add
			{
				Action<PrepareEstimateRepricePresenter> temp;
				Action<PrepareEstimateRepricePresenter> tempV;
				do
				{
					temp = this.prepareRepriceOpenRequested;
					tempV = (Action<PrepareEstimateRepricePresenter>)Delegate.Combine(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.prepareRepriceOpenRequested,
										tempV,
										temp
									)
							 );
			}
			remove
			{
				Action<PrepareEstimateRepricePresenter> temp;
				Action<PrepareEstimateRepricePresenter> tempV;
				do
				{
					temp = this.prepareRepriceOpenRequested;
					tempV = (Action<PrepareEstimateRepricePresenter>)Delegate.Remove(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.prepareRepriceOpenRequested,
										tempV,
										temp
									)
							 );
			}
		}
		#endregion

		#region ShowRequestWindow

		private Action<DataTransferConfigViewModel> requestWindowRequestedEvent;
		/// <summary>
		///  Notification: Request to show the DataRequest configuration window to the user.
		/// </summary>
		public event Action<DataTransferConfigViewModel> ShowRequestWindow
		{
			add
			{
				Action<DataTransferConfigViewModel> temp;
				Action<DataTransferConfigViewModel> tempV;
				do
				{
					temp = this.requestWindowRequestedEvent;
					tempV = (Action<DataTransferConfigViewModel>)Delegate.Combine(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.requestWindowRequestedEvent,
										tempV,
										temp
									)
							 );
			}
			remove
			{
				Action<DataTransferConfigViewModel> temp;
				Action<DataTransferConfigViewModel> tempV;
				do
				{
					temp = this.requestWindowRequestedEvent;
					tempV = (Action<DataTransferConfigViewModel>)Delegate.Remove(temp, value);
				}
				while (temp != Interlocked.CompareExchange
									(
										ref this.requestWindowRequestedEvent,
										tempV,
										temp
									)
							 );
			}
		}

		#endregion

		#endregion

		#region Static Functions
		/// <summary>
		///  This function will either return the instance stored for this profile and project, or create
		///   a new one and store it for future use.
		/// </summary>
		public static EstimateDialogs GetInstance(string profile, string project)
		{
			// The instance map is a plain Dictionary with no lock, so GetInstance and CleanUp are
			// expected to run on one thread. Two concurrent first calls for the same key could
			// make Add throw on a duplicate key.
			EstimateDialogs instance;
			String instanceKey = GetInstanceKey(profile, project);
			if(_instanceCollection.TryGetValue(instanceKey, out instance))
			{
				return instance;
			}

			instance = new EstimateDialogs(instanceKey);
			_instanceCollection.Add(instanceKey, instance);
			return instance;
		}

		private static string GetInstanceKey(string profile, string project)
		{
			// The key joins profile and project with a semicolon, e.g. "P1;Proj9". Because the
			// parts are not escaped, a profile containing ';' can produce the same key as a
			// different pair.
			return String.Format("{0};{1}", profile, project);
		}
		#endregion

		#region Constructor/Cleanup

		private EstimateDialogs(string instanceKey)
		{
			_instanceKey = instanceKey;
			// The changer is owned by this instance; its handlers are removed and it is cleaned up
			// in CleanUp.
			_priceListChanger = new PriceListChanger();

			_priceListChanger.PriceListChangeAttempted += PriceListChangeAttempted;
			_priceListChanger.RepriceProcess += RepriceProcess;
			_priceListChanger.RepriceCurrencyProcess += RepriceCurrencyProcess;
			_priceListChanger.RequestJurisdiction += RequestJurisdiction;
			_priceListChanger.RequestJurisdictionFromList += RequestJurisdictionFromList;
			_priceListChanger.AskYesNoQuestion += AskYesNoQuestion;
			_priceListChanger.Warning += SendWarning;

			// This captures the dispatcher of the thread that first requested the instance.
			// Dialog-opening callbacks that arrive on other threads are marshalled back to it.
			CurrentDispatcher = Dispatcher.CurrentDispatcher;
		}

		/// <summary>
		/// This removes the instance from the shared map, so a later GetInstance for the same
		/// profile and project builds a fresh one. The dispatcher is only cleared when the changer
		/// was still present, so a second call does nothing further.
		/// </summary>
		public void CleanUp()
		{
			if(_instanceCollection != null)
			{
				_instanceCollection.Remove(_instanceKey);
			}
			if(_priceListChanger != null)
			{
				_priceListChanger.PriceListChangeAttempted -= PriceListChangeAttempted;
				_priceListChanger.RepriceProcess -= RepriceProcess;
				_priceListChanger.RepriceCurrencyProcess -= RepriceCurrencyProcess;
				_priceListChanger.RequestJurisdiction -= RequestJurisdiction;
				_priceListChanger.RequestJurisdictionFromList -= RequestJurisdictionFromList;
				_priceListChanger.AskYesNoQuestion -= AskYesNoQuestion;
				_priceListChanger.Warning -= SendWarning;

				_priceListChanger.CleanUp();
				_priceListChanger = null;
				CurrentDispatcher = null;
			}
		}
		#endregion

		#region Public Functionality
		/// <summary>
		///  This method will request the window containing the question the user should see.
		/// </summary>
		public void AskYesNoQuestion(string question, Action<bool> onAnswered)
		{
			this.AskYesNoQuestion(question, null, onAnswered);
		}

		/// <summary>
		///  This method will request the window containing the question the user should see.
		/// </summary>
		public void AskYesNoQuestion(string question, DefaultButton? defaultButton, Action<bool> onAnswered)
		{
			SysAction.RunAction(this.yesNoEvent, question, defaultButton, onAnswered);
		}

		/// <summary>
		///  This method will request the window containing the warning.
		/// </summary>
		public void SendWarning(string warning)
		{
			SysAction.RunAction(this.warningEvent, warning);
		}
		#endregion

		#region Price List Change Functionality
		public EDPL CurrentEDPL
		{
			get
			{
				return _currentEDPL;
			}
			set
			{
				_currentEDPL = value;
			}
		}

		/// <summary>
		/// The isInReprice flag is ignored; this overload always uses no selection message and no
		/// set-default option.
		/// </summary>
		public void SelectPriceListAsync(EDPL edpl, Action<PriceListChangerEventArgs> onPriceListSelected, bool isInReprice)
		{
			SelectPriceListAsync(edpl, onPriceListSelected, null, false);
		}

		public void SelectPriceListAsync(EDPL edpl, Action<PriceListChangerEventArgs> onPriceListSelected, string plSelectionMessage = null, bool showSetDefault = false)
		{
			//Web client doesn't support operations on selecting price list .
			//Web client enables viewing .ewd presentation only.
			if (this.openPriceListSelect == null)
			{
				SysAction.RunAction(onPriceListSelected, PriceListChangerEventArgs.CancelArgs);
				FinishAndCleanUp();
				// This runs after FinishAndCleanUp, which only clears fields, so edpl is still the
				// argument passed in.
				edpl.ED.UserConfirmedEmptyPL = true;
				return;
			}

			// These fields are read by the asynchronous profile callback and the dialog-closed
			// handler. A second call before completion overwrites them.
			_currentEDPL = edpl;
			_onPriceListSelected = onPriceListSelected;
			var xm8State = edpl.ED.Xm8State as IXm8State;
			((ICoreState) xm8State).GetPriceListProfilesAsync
			(true, 
				delegate(IEnumerable<string> returnedProfiles)
				{ 
					GetPriceListProfilesComplete(returnedProfiles, plSelectionMessage, showSetDefault); 
				}
			);
		}

		// Callback for getting pl profiles
		private void GetPriceListProfilesComplete(IEnumerable<string> pricelistProfiles, string plSelectionMessage, bool showSetDefault)
		{
			// A null EDPL here means the selection was finished or cleaned up before the profiles
			// arrived, so no dialog is opened.
			if (_currentEDPL != null)
			{
				var xm8State = _currentEDPL.ED.Xm8State as IXm8State;
				var listModel = new SelectPLViewModel(xm8State,
					_currentEDPL.ED,
					SelectPLFlags.ClearDefault,
					new List<string> { _currentEDPL.ED.Prm.PriceList },
					new List<string>(pricelistProfiles),
					PLSelectionRestriction.None, plSelectionMessage, true);

				listModel.DialogClosing += SelectPLClosed;
				// The profile lookup may complete on a worker thread, and the dialog must be
				// opened on the UI dispatcher.
				if(CurrentDispatcher.CheckAccess())
				{
					SysAction.RunAction(this.openPriceListSelect, listModel);
				}
				else
				{
					CurrentDispatcher.BeginInvoke(
						new Action(
							() =>
							{
								SysAction.RunAction(this.openPriceListSelect, listModel);
							}
							)
						);
				}
			}
		}

		private void OnOpenRequestDialog(IXm8State xm8State, string country, string state, string zipCode, EventHandler<ViewModelBaseEventArgs> OnViewModelFinished)
		{
			_configViewModel = new DataTransferConfigViewModel(xm8State, null, TransferSelectionEnum.Current, country, state, zipCode, null, false);
			_onViewModelFinished = OnViewModelFinished;
			_configViewModel.ViewModelFinished += _onViewModelFinished;

			SysAction.RunAction(requestWindowRequestedEvent, _configViewModel);
		}

		/// <summary>
		/// On cancel, the handler stays attached to the view model. On OK, it is removed only after
		/// the change has been started.
		/// </summary>
		private void SelectPLClosed(DialogSmartListViewModelBase<PriceListRow> viewModel)
		{
			if(!viewModel.DialogResult)
			{
				// If no price list was selected, fire the callback for no price list changed
				SysAction.RunAction(_onPriceListSelected, PriceListChangerEventArgs.CancelArgs);
				FinishAndCleanUp();
			}
			else
			{
				// An OK result with no selected row passes an empty code to the changer.
				string plCode = string.Empty;
				if(viewModel.SelectedRows.Count > 0)
				{
					plCode = (viewModel.SelectedRows[0] as PriceListRow).Name;
				}
				// This tells estimate listeners that a price list change has started.
				// PriceListChangeAttempted sends the matching false message.
				EstimateMessenger.GetMessenger(_currentEDPL.ED).Send(new PriceListChangerMessage(true));

				//Begin change price list process
				SysAction.RunAction(this.setGlobalStatus, RS.PRICE_LIST_LOADING);
				_priceListChanger.ChangePriceList(_currentEDPL, plCode, null, false);
				viewModel.DialogClosing -= SelectPLClosed;
			}
		}

		private void PriceListChangeAttempted(object sender, PriceListChangerEventArgs e)
		{
			EstimateMessenger.GetMessenger(_currentEDPL.ED).Send(new PriceListChangerMessage(false));
			SysAction.RunAction(this.clearStatus, RS.PRICE_LIST_LOADING);

			// The price list may be null after a failed or cancelled change, so the tag cache is
			// only loaded when one exists.
			if (_currentEDPL.PL!= null)
			{
				_currentEDPL.PL.LoadPLItemsTagsCache();
			}

			// Fire the callback with the event arguments
			var onPLSelected = _onPriceListSelected;
			FinishAndCleanUp();

			SysAction.RunAction(onPLSelected, e);

			// The currency change is raised after the caller's callback, and only when the change
			// produced a new currency document.
			if(e.CurrencyDocIfChanged != null)
			{
				SysAction.RunAction(this.currencyToChange, e.CurrencyDocIfChanged);
			}
		}

		private void FinishAndCleanUp()
		{
			_currentEDPL = null;
			_onPriceListSelected = null;
			// This detaches the data-request handler if a request window was ever opened; the view
			// model reference itself is kept.
			if(_configViewModel != null)
			{
				_configViewModel.ViewModelFinished -= _onViewModelFinished;
			}	
		}
		#endregion

		#region Price List Change Itself
		/// <summary>
		///  Change the current price list manually,
		///			before the price list has changed, call(s) back into this class to request the currency change,
		///			before the price list has changed, call back into this class to request the tax jurisdiction change,
		///			after the price list has changed, call into RepriceProcess to request the repricing,
		///			finally, call back into this class to notify about the complete price list change process.
		/// </summary>
		/// <param name="estDataPriceList"></param>
		/// <param name="priceList"></param>
		/// <param name="zipCodeJurisdictions"></param>
		/// <param name="changeDef"></param>
		/// <param name="onPriceListChanged"></param>
		public void ChangePriceList(EDPL estDataPriceList, string priceList, ZipCodeJurisdictions zipCodeJurisdictions, bool changeDef, Action<PriceListChangerEventArgs> onPriceListChanged)
		{
			_currentEDPL = estDataPriceList;
			_onPriceListSelected = onPriceListChanged;

			//Begin change price list process
			SysAction.RunAction(this.setGlobalStatus, RS.PRICE_LIST_LOADING);
			_priceListChanger.ChangePriceList(_currentEDPL, priceList, zipCodeJurisdictions, changeDef);
		}
		#endregion

		#region Tax Jurisdiction-related
		/// <summary>
		/// The callback must not be null. With no jurisdiction-dialog subscriber, it receives an
		/// empty list synchronously.
		/// </summary>
		private void RequestJurisdiction(string pricelistCode, [NotNull] Action<JurisdictionList> onJurisdictionChosen)
		{
			// Web client doesn't support operations on selecting jurisdiction.
			if (this.taxJurisdictionSmartListOpenRequested == null)
			{
				onJurisdictionChosen(new JurisdictionList());
				return;
			}
		
			// Get zip code jurisdictions from db
			this._currentEDPL.GetZipJurisdictionsAsync(
				delegate(ZipCodeJurisdictions zipCodeJurisdictions)
				{
					// This reads _currentEDPL when the asynchronous lookup returns, not when the
					// request was made.
					RequestUserSelectJurisdiction(_currentEDPL, zipCodeJurisdictions, pricelistCode, onJurisdictionChosen);
				});
		}

		private void RequestJurisdictionFromList(string plCode, ZipCodeJurisdictions existingList, [NotNull] Action<JurisdictionList> onJurisdictionChosen)
		{
			RequestUserSelectJurisdiction(_currentEDPL, existingList, plCode, onJurisdictionChosen);
		}

		/// <summary>
		/// Only one pending jurisdiction callback is kept; a new request replaces an unfinished
		/// one. Cancel is disabled, so the user must choose.
		/// </summary>
		private void RequestUserSelectJurisdiction(EDPL edpl, ZipCodeJurisdictions zipCodeJurisdictions, string pricelistCode, [NotNull] Action<JurisdictionList> onJurisdictionChosen)
		{
			_onTaxJurisdictionSelected = onJurisdictionChosen;

			var estData = edpl.ED;
			var listModel = new TaxJurisdictionSLModel(edpl,
				estData.Xm8State, pricelistCode,
				estData.Prm.Jurisdiction,
				estData.Prm.SalesTaxes,
				zipCodeJurisdictions,
				TaxJurisdictionSLModel.SLFlags.EnableMultiSelectMode)
			{
				DisableCancel = true
			};

			_taxJurisdictionPresenter = new TaxJurisdictionSLPresenter(listModel);
			_taxJurisdictionPresenter.WindowClosedEvent += JurisdictionSLClosed;

			// The change-in-progress message is set to false before the dialog opens.
			EstimateMessenger.GetMessenger(estData).Send(new PriceListChangerMessage(false));
			SysAction.RunAction(this.taxJurisdictionSmartListOpenRequested, _taxJurisdictionPresenter);
		}

		public void SelectJurisdictionAsync(EDPL edpl, string pricelistCode, string currentJurisdiction, [NotNull] Action<bool> onJurisdictionSelected)
		{
			//Web client doesn't support operations on selecting jurisdiction.
			if (this.taxJurisdictionSmartListOpenRequested == null)
			{
				onJurisdictionSelected(false);
				return;
			}

			// The selection counts as a change only when the text differs from the stored
			// jurisdiction. An empty text or the none string also sets NoJurisdiction and marks
			// the estimate changed.
			_onTaxJurisdictionSelected = j =>
			{
				var selectedJd = j.Text;
				// This throws if the stored Jurisdiction is null.
				bool jurisdictionChanged = !edpl.ED.Prm.Jurisdiction.Equals(selectedJd);
				if (jurisdictionChanged)
				{
					edpl.ED.Prm.Jurisdiction = selectedJd;
					edpl.ED.Prm.NoJurisdiction = selectedJd.Length == 0 || selectedJd == Core.Data.Strings.NoneString;
					edpl.ED.Changed = true;
				}
				onJurisdictionSelected(jurisdictionChanged);
			};

			var listModel = new TaxJurisdictionSLModel
			(
				edpl,
				edpl.ED.Xm8State,
				pricelistCode,
				currentJurisdiction,
				null, //SalesTaxesDoc
				null, //ZipCodeJurisdictions
				TaxJurisdictionSLModel.SLFlags.EnableMultiSelectMode
			);
			_taxJurisdictionPresenter = new TaxJurisdictionSLPresenter(listModel);
			_taxJurisdictionPresenter.WindowClosedEvent += JurisdictionSLClosed;

			if (CurrentDispatcher.CheckAccess())
			{
				SysAction.RunAction(this.taxJurisdictionSmartListOpenRequested, _taxJurisdictionPresenter);
			}
			else
			{
				CurrentDispatcher.BeginInvoke(
					new Action(
						() =>
						{
							SysAction.RunAction(this.taxJurisdictionSmartListOpenRequested, _taxJurisdictionPresenter);
						}
						)
					);
			}
		}

		private Dispatcher CurrentDispatcher
		{
			get;
			set;
		}

		// Jurisdiction Callback
		private void JurisdictionSLClosed(TaxJurisdictionSLModel model)
		{
			// On cancel, or on any result other than OK, the callback gets the model's previous
			// selection so the caller always receives a list.
			if (model != null && model.DialogResult == Result.OK)
			{
				_onTaxJurisdictionSelected(model.Jurisdictions);
			}
			else
			{
				JurisdictionList previousSelection = model.PreviousSelection;
				_onTaxJurisdictionSelected(previousSelection);
			}
			// The slots are cleared after the callback runs, so a callback that opens another
			// jurisdiction dialog has its new presenter and callback nulled here.
			this.FinishAndCleanJurisdictions();
		}

		private void FinishAndCleanJurisdictions()
		{
			_taxJurisdictionPresenter.WindowClosedEvent -= JurisdictionSLClosed;
			_taxJurisdictionPresenter = null;
			_onTaxJurisdictionSelected = null;
		}
		#endregion

		#region Reprice process

		/// <summary>
		/// This overload uses _currentEDPL, which must have been set by a price list change in
		/// progress.
		/// </summary>
		public void RepriceProcess(bool fromMIL,	string oldPLCode, [NotNull] Action<int> onComplete)
		{
			RepriceProcess
			(
				_currentEDPL,
				fromMIL,
				oldPLCode,
				onComplete
			);
		}

		/// <summary>
		///  Request from the EDPL for a reprice during a Price List Change Process.
		/// </summary>
		public void RepriceProcess([NotNull] EDPL edpl, bool fromMIL, string oldPLCode, [NotNull] Action<int> onComplete)
		{
			var model = new PrepareEstimateRepriceModel(edpl, fromMIL, oldPLCode);
			_prepareRepricePresenter = new PrepareEstimateRepricePresenter(model);
			_prepareRepricePresenter.WindowClosedEvent += OnRepriceFinished;

			// The callback slot is shared, so a second reprice request before the window closes
			// replaces the first callback.
			_repriceComplete = onComplete;
			SysAction.RunAction(this.prepareRepriceOpenRequested, _prepareRepricePresenter);
		}

		// Callback for completing the reprice window, routing in some cases from a price list change
		private void OnRepriceFinished(PrepareEstimateRepriceModel model)
		{
			_prepareRepricePresenter.WindowClosedEvent -= OnRepriceFinished;

			// The completion callback always receives 5, whatever the window's outcome.
			SysAction.RunAction(_repriceComplete, 5);
			_repriceComplete = null;
			_prepareRepricePresenter = null;
		}

		// Callback for completing the reprice window 
		private void OnCurrencyRepriceFinished(PrepareEstimateRepriceModel model)
		{
			// The handler is detached and the presenter cleared first, so a callback that starts
			// another reprice keeps its own presenter.
			_prepareRepricePresenter.WindowClosedEvent -= OnCurrencyRepriceFinished;
			_prepareRepricePresenter = null;
			//we need to set the AskReprice flag to false since we are reparicing from english
			//before the currency changes and so the next time the calculator runs we are going to get ANOTHER message about repricing
			_currentEDPL.ED.Prm.AskReprice = false;
			// The callback is copied and the field cleared before invoking it, so it can safely
			// request another currency reprice.
			var onComplete = _currencyRepriceComplete;
			_currencyRepriceComplete = null;
			SysAction.RunAction(onComplete);
		}

		/// <summary>
		///  Request from the EDPL to reprice the entire estimate using a new currency.
		/// </summary>
		private void RepriceCurrencyProcess(string oldPLCode, string currencySymbol, Action onCurrencyRepriced)
		{
			_currencyRepriceComplete = onCurrencyRepriced;

			// The sketch takeoff and grouping are updated before the restore point is saved, so
			// the restore point captures the converted state.
			var doc = _currentEDPL.ED.SketchDocument;
			doc.UpdateTakeOff();
			doc.UpdateGroupingBecauseHasConverted();

			_currentEDPL.SaveRestorePoint(RS.IXRERIO_REPRICE);
			// This reprices everything against the old price list, updating differing prices and
			// descriptions and skipping items that no longer exist, with the new currency symbol.
			RepriceParams repriceParams = new RepriceParams(_currentEDPL)
			{
				OrigPLCode = oldPLCode,
				RepricePL = true,
				RepricePriceDiffers = true,
				RepriceDescDiffers = true,
				SkipNotExist = true,
				NewCurSym = currencySymbol
			};
			var model = new PrepareEstimateRepriceModel(repriceParams);
			_prepareRepricePresenter = new PrepareEstimateRepricePresenter(model);
			_prepareRepricePresenter.WindowClosedEvent += OnCurrencyRepriceFinished;

			SysAction.RunAction(this.prepareRepriceOpenRequested, _prepareRepricePresenter);
		}
		#endregion

		private PriceListChanger _priceListChanger;
		private string _instanceKey;
		private Action<PriceListChangerEventArgs> _onPriceListSelected;
		private EDPL _currentEDPL;
		private TaxJurisdictionSLPresenter _taxJurisdictionPresenter;
		private Action<JurisdictionList> _onTaxJurisdictionSelected;
		private PrepareEstimateRepricePresenter _prepareRepricePresenter;
		private Action<int> _repriceComplete;
		private Action _currencyRepriceComplete;
		private DataTransferConfigViewModel _configViewModel;
		private EventHandler<ViewModelBaseEventArgs> _onViewModelFinished;

		/// <summary>
		/// This map is shared by all instances and holds them until CleanUp removes them.
		/// </summary>
		private static Dictionary<string, EstimateDialogs> _instanceCollection = new Dictionary<String, EstimateDialogs>();
	}
}
