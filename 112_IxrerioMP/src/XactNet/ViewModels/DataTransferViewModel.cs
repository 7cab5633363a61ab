/*
 * Turns requests for data transfers, pricing logic downloads and backups into view models or
 * arguments and hands them to whoever subscribes to this class's events. Requests pass through a
 * single DataTransfer overload that builds a DataTransferConfigViewModel and raises
 * ShowDataTransfer with it. The state used for requests comes from the app database when one was
 * supplied, otherwise from the state given to the first constructor. The connect results object
 * supplies shared transfer delegates, and HookXnetConnectDelegates writes handlers into it.
 */
namespace Ixrerio.MP.XactNet.ViewModels {
	using System;
	using System.Collections.Generic;
	using Core.Data;
	using Core.Sys;
	using Core.Sys.NoRes;
	using Core.Sys.Windows.MVVM;
	using Jalterel.Core.Project.Busi;
	using Ixrerio.Busi.DataTransfer;
	using Ixrerio.Data;
	using Ixrerio.Data.Contact;
	using Ixrerio.MP.DataTransfer.ViewModel;

	public class DataTransferViewModel : IXnetCommunication
	{
		private const int MAX_SERVER_ITEMS = 100;
		private const string UPLOAD_ALLOW_ALL = "99";

		readonly Ixrerio.Interface.ITables.IXm8State _xm8State;

		readonly Ixrerio.Interface.ITables.IAppDatabase _appDatabase;

		private readonly XnetConnectResults _xnetConnectResults;

		/// <summary>
		/// Prefers the database's state. The first constructor chains with a null database, so an
		/// instance built that way always returns the stored _xm8State.
		/// </summary>
		internal Ixrerio.Interface.ITables.IXm8State Xm8State {
			get {
				if (_appDatabase == null) {
					return _xm8State;
				}
				return _appDatabase.Xm8State;
			}
		}

		/// <summary>
		/// Falls back to a new XfrDelegates on every read when the connect results or their
		/// delegates are missing, so anything assigned to that fallback instance is not kept.
		/// </summary>
		public XfrDelegates XfrDelegates {
			get {
				if (_xnetConnectResults != null && _xnetConnectResults.XfrDelegates != null)
					return _xnetConnectResults.XfrDelegates;

				return new XfrDelegates();
			}
		}

		public event Action ResetTheActivateRegisterConnectButtonTextEvent;

		public event Action RefreshLordeVex;

		public event Action<Ixrerio.Interface.ITables.IXm8State> DoConfigurationEvent;

		/// <summary>
		/// Raised any time the data transfer screen needs to be shown.
		/// </summary>
		public event Action<DataTransferConfigViewModel> ShowDataTransfer;

		public event Action<Ixrerio.Interface.ITables.IXm8State, XfrDelegates, Action> ShowDataTransferBackup;


		/// <summary>
		/// The cast picks the database overload so the null is not ambiguous. _xm8State is assigned
		/// after chaining, and it is the only state this instance has.
		/// </summary>
		public DataTransferViewModel(Ixrerio.Interface.ITables.IXm8State xm8State, XnetConnectResults xnetConnectResults)
			: this((Ixrerio.Interface.ITables.IAppDatabase)null, xnetConnectResults)
		{
			_xm8State = xm8State;
		}

		public DataTransferViewModel(Ixrerio.Interface.ITables.IAppDatabase appDatabase, XnetConnectResults xnetConnectResults)
			: this(appDatabase, xnetConnectResults, null, null)
		{
		}

		public DataTransferViewModel(Ixrerio.Interface.ITables.IAppDatabase appDatabase, XnetConnectResults xnetConnectResults, OpenDynamicProgressHandler openDynamicProgress, CloseDynamicProgressHandler closeDynamicProgress)
		{
			_appDatabase = appDatabase;
			_xnetConnectResults = xnetConnectResults;
		}

		void InitEvents(OpenDynamicProgressHandler openDynamicProgress, CloseDynamicProgressHandler closeDynamicProgress)
		{
			HookXnetConnectDelegates(openDynamicProgress, closeDynamicProgress);
		}

		/// <summary>
		/// Requires _xnetConnectResults to be non-null. The remote state function is copied only
		/// when a database exists, but both progress handlers are always overwritten, even with
		/// null.
		/// </summary>
		void HookXnetConnectDelegates(OpenDynamicProgressHandler openDynamicProgress, CloseDynamicProgressHandler closeDynamicProgress)
		{
			if (_appDatabase != null) {
				_xnetConnectResults.XfrDelegates.RemoteXm8StateFunction = _appDatabase.RemoteXm8StateFunction;
			}

			_xnetConnectResults.DynamicProgressDelegates.OpenDynamicProgressFunction = openDynamicProgress;
			_xnetConnectResults.DynamicProgressDelegates.CloseDynamicProgressFunction = closeDynamicProgress;
		}

		void ResetTheActivateRegisterConnectButtonText()
		{
			// Copying the event to a local keeps a handler that unsubscribes between the check and
			// the call from causing a null invocation.
			var ev = ResetTheActivateRegisterConnectButtonTextEvent;
			if (ev != null)
				ev();
		}


		public void DoRefreshLordeVex()
		{
			var ev = RefreshLordeVex;
			if (ev != null)
				ev();
		}

		public void DoConfiguration()
		{
			var ev = DoConfigurationEvent;
			if (ev != null)
				ev(Xm8State);
		}

		public void RequestPL([CanBeNull] Action onComplete)
		{
			var viewmodel = new DataTransferConfigViewModel(
				Xm8State,
				null,
				TransferSelectionEnum.PricingLogic,
				null,
				null,
				null,
				onComplete,
				false);

			DataTransfer(viewmodel);
		}

		public void RequestPL(AddressDoc address, Action onComplete)
		{
			// Without an address the request still goes ahead, just without country, state and
			// postal values.
			if (address == null) {
				//We may not be able to do this, lets bail out elegantly
				RequestPL(onComplete);
			}
			else {
				var viewmodel = new DataTransferConfigViewModel(
						Xm8State,
						null,
						TransferSelectionEnum.PricingLogic,
						CountryCode.GetCode2(address.Country),
						address.State,
						address.Postal,
						onComplete,
						false);

				DataTransfer(viewmodel);
			}
		}

		public void DataTransfer([CanBeNull] ViewModelBase<ViewModelBaseEventArgs> viewmodel)
		{
			// Null or any other view model type becomes a plain transfer with no completion
			// callback.
			var dtVM = viewmodel as DataTransferConfigViewModel;
			if (dtVM == null) {
				DataTransfer((Action)null);
				return;
			}

			SysAction.RunAction(ShowDataTransfer, dtVM);
		}

		public void DataTransfer([NotNull] Ixrerio.Interface.ITables.IXm8State state, [CanBeNull] Dictionary<XfrDataType, IEnumerable<ISmartListRow>> typeSelection, [NotNull] TransferSelectionEnum limitToType, object objTblOverride, bool sendToOnlineAutomatically)
		{
			// Uses the caller's state rather than Xm8State, and it sets no completion callback.
			var dtVM = new DataTransferConfigViewModel(state, typeSelection, limitToType, null, null, null, null, sendToOnlineAutomatically);
			dtVM.ObjTblOverride = objTblOverride;

			SysAction.RunAction(ShowDataTransfer, dtVM);
		}

		public void DataTransfer([CanBeNull] Action onComplete)
		{
			// Completion is passed as null here. It is wired through ViewModelFinished below
			// instead.
			var viewmodel = new DataTransferConfigViewModel(
				Xm8State,
				null,
				TransferSelectionEnum.None,
				null,
				null,
				null,
				null,
				false);

			if (onComplete != null) {
				// The no-op assignment lets the real lambda refer to its own variable, so it can
				// unsubscribe itself and run onComplete only on the first finish.
				EventHandler<ViewModelBaseEventArgs> viewmodelFinished = (sender, args) => { };
				viewmodelFinished = (sender, args) => {
					viewmodel.ViewModelFinished -= viewmodelFinished;
					SysAction.RunAction(onComplete);
				};
				viewmodel.ViewModelFinished += viewmodelFinished;
			}

			DataTransfer(viewmodel);
		}


		public void DataTransferBackup([CanBeNull] Action onComplete)
		{
			// Sends the current state and transfer delegates to backup subscribers, and leaves
			// onComplete to them.
			SysAction.RunAction(ShowDataTransferBackup, Xm8State, XfrDelegates, onComplete);
		}
	}
}
