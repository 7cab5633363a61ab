using System;
using System.Threading;
using Core.Busi;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

using System.Collections.Generic;

namespace Core.MP.VelmeRo.Model{

	///<summary>
	/// <para>Holds backend VelmeRo information</para>
	///</summary>
	public class ClientModel : IModel, IDisposable {

		/// <summary>
		/// This leaves State, User and ProtocolMgr unset, so a subclass using it must call Init
		/// itself.
		/// </summary>
		protected ClientModel() { }

#if false // No caller; its defaults name LicenseStyleEnum, RegisterStyleEnum, UploadDownloadStyleEnum,
		// OutboxFlagEnum and RequestForUsersEnum members that no version of Core.Busi.VelmeRo's enums holds.
		public ClientModel(
			[NotNull]
			ICoreState coreState,
			[NotNull]
			ConnectionResults connectionResults)
		{
			// These are the fixed defaults for the public constructor. Subclasses pass their own
			// parameters through the protected constructor.
			var connectionParams = new ConnectionParams(
				new ProtocolParams(
					LicenseStyleEnum.One,
					RegisterStyleEnum.None,
					InventoryStyleEnum.MIL,
					UploadDownloadStyleEnum.Individual
				),
				OutboxFlagEnum.Delete | OutboxFlagEnum.Edit | OutboxFlagEnum.Add,
				RequestForUsersEnum.EmailOnly | RequestForUsersEnum.Response,
				SmartObjectTypeEnum.None,
				string.Empty
			);

			this.Init(connectionParams, coreState, connectionResults);
		}
#endif

		protected ClientModel(
			[NotNull]
			ConnectionParams connectionParams,
			[NotNull]
			ICoreState coreState,
			[NotNull]
			ConnectionResults connectionResults)
		{
			this.Init(connectionParams, coreState, connectionResults);
		}


		protected void Init(
			[NotNull]
			ConnectionParams connectionParams,
			[NotNull]
			ICoreState coreState,
			[NotNull]
			ConnectionResults connectionResults)
		{
			this.State = coreState;
			// User falls back to an empty string when coreState is null, and ProtocolManager
			// receives that value.
			this.User = coreState == null ? string.Empty : coreState.UserCode;
			this.ProtocolMgr = new ProtocolManager(connectionParams, coreState, connectionResults, this.User);
		}

		#region IDisposable  Members

		private bool disposed;

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Managed members are released only when disposing is true. The disposed flag turns
		/// repeated calls into no-ops.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (!this.disposed) {
				if (disposing) {
					if (this.ProtocolMgr != null)
						this.ProtocolMgr.Dispose();
					// After this, waiting on FinishedEvent throws ObjectDisposedException.
					if (this.FinishedEvent != null)
						this.FinishedEvent.Dispose();
					// Once this is null, SmartObjectLists returns null and RegistrationSucceeded
					// returns false.
					this.ProtocolMgr = null;
				}
				
				this.disposed = true;
			}
		}
		#endregion

		///<summary>
		/// <para>Manages all protocol-based logic.</para>
		///</summary>
		[CanBeNull]
		internal ProtocolManager ProtocolMgr { [CanBeNull]get; [NotNull]private set; }

		public bool SurpressUI { get; set; }


		private string _user;
		///<summary>
		/// <para>The user code of the current user</para>
		///</summary>
		[NotNull]public string User { [NotNull]get { return this._user; } [NotNull]private set { this._user = value; } }

		internal bool Locked { get; set; }

		private ICoreState _state;
		[NotNull]internal ICoreState State { [NotNull]get { return _state; } [NotNull]private set { this._state = value; } }

		///<summary>
		/// <para>The smart object lists of the protocol manager, if any.</para>
		///</summary>
		[CanBeNull]public SmartObjectLists SmartObjectLists { [CanBeNull]get { return ProtocolMgr == null ? null : this.ProtocolMgr.SmartObjectLists; } }

		///<summary>
		/// <para>Returns true if registration succeeded during the last sync.</para>
		///</summary>
		public bool RegistrationSucceeded {
			get {
				return this.ProtocolMgr != null && this.ProtocolMgr.RegistrationSucceeded;
			}
		}

		/// <summary>
		/// The profiles in this list will be forced to update.
		/// </summary>
		[NotNull]public List<string> ProfilesToForceToUpdate {
			// This has no null check, so it throws NullReferenceException after Dispose or before
			// Init.
			[NotNull]get { return this.ProtocolMgr.ProfilesToForceToUpdate; }
			[NotNull]set { this.ProtocolMgr.ProfilesToForceToUpdate = value; }
		}

		/// <summary>
		/// Starts unsignalled and stays so until set.
		/// </summary>
		[NotNull]internal readonly ManualResetEvent FinishedEvent = new ManualResetEvent(false);
	}
}
