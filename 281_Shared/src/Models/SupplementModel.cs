using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using TinyMessenger;
using Core.Data;
using Core.Interface.ITables;
using Shared.Data;
using Shared.Res;
using Shared.Networking.Errors;
using Shared.Networking.Api;
using Shared.Util;
using Shared.Logging;
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
	/// <summary>
	/// Supplements model
	/// </summary>
	public class SupplementModel : BaseNetworkModel 
	{
		readonly ObservableCollection<SupplementItemModel> ReasonsSupp;
		readonly ObservableCollection<SupplementItemModel> ReasonsCorr;
		List<ProfileListsSelectionItem> _supplements;
		List<ProfileListsSelectionItem> _corrections;
		bool _supplementSelected;
		bool _correctionSelected;

		public Action<EstimateKeyPlus> RequestProjectHandler;
		public Action<EstimatePrimaryKey, bool> ProjectActivityHandler;

		public bool ShouldShowReasons { get; private set; }
		public bool ShouldShowOnsite { get; private set; }
		public bool OnSiteInspection { get; set; }
		public bool IsSupplementSelected { 
			get { return _supplementSelected; } 
			set { 
				_supplementSelected = value;
				_correctionSelected = !_supplementSelected;
				if (ShouldShowReasons)
					ToggleCheckedStateOff (-1);
			}
		}
		public bool IsCorrectionSelected { 
			get { return _correctionSelected; }
			set { 
				_correctionSelected = value;
				_supplementSelected = !_correctionSelected;
				if (ShouldShowReasons) {
					ToggleCheckedStateOff (-1);
				}
			} 
		}
		public bool DataCanBeSaved { get { return CanDataBeSaved (); } }

		public int GetReasonsCount { get { 
				if (IsSupplementSelected) { return ReasonsSupp.Count; } 
				if (IsCorrectionSelected) { return ReasonsCorr.Count; }
				return 0;
			}}

		public EstimateKeyPlus EstKey { get; private set; }

		public string PriceListCode { get; private set; }

		bool _isBreakStatus;

		/// <summary>
		/// Initializes a new instance of the <see cref="Shared.Models.SupplementModel"/> class.
		/// </summary>
		/// <param name="xm8State">Ixrerio state.</param>
		/// <param name="estKey">Est key.</param>
		/// <param name="priceListCode">Price list code.</param>
		public SupplementModel (Ixrerio.Interface.ITables.IXm8State xm8State, Interfaces.IPreferences preferences, Ixrerio.Interface.ITables.EstimateKeyPlus estKey,
			string priceListCode = null, bool isbreakStatus = false) :base(preferences) {
			EstKey = estKey;
			PriceListCode = priceListCode;
			_isBreakStatus = isbreakStatus;
			ReasonsSupp = new ObservableCollection<SupplementItemModel> ();
			ReasonsCorr = new ObservableCollection<SupplementItemModel> ();
			LoadData (xm8State, estKey.ProfileCode);
		}

		/// <summary>
		/// Gets the supplement item model.
		/// </summary>
		/// <returns>The supplement item model.</returns>
		/// <param name="section">Section.</param>
		/// <param name="row">Row.</param>
		public SupplementItemModel GetSupplementItemModel(int section, int row) {
			if (IsSupplementSelected) {
				if (section == 0 && ShouldShowOnsite) {
					return new SupplementItemModel (SupplementItemModelType.ToggleSwitch, string.Format ("{0}:",RS.ONSITE_INSPECTION), OnSiteInspection);
				}
				if (row >= ReasonsSupp.Count)
					return null;
				return ReasonsSupp [row];
			} else if (IsCorrectionSelected) {
				if (row >= ReasonsCorr.Count) {
					return null;
				}
				return ReasonsCorr [row];
			}
			return null;
		}

		/// <summary>
		/// Updates the selected supplement item.
		/// </summary>
		/// <param name="section">Section.</param>
		/// <param name="row">Row.</param>
		public void UpdateSelectedSupplementItem(int section, int row) {
			// make item at index checked
			var item = GetSupplementItemModel (section, row);
			if (item != null)
				item.CheckedState = true;
			ToggleItemsCheckedStateOff (section, row);
		}

		public string GetSupplementSectionTitle(int section) {
			string title = RS.LBL_REASONS;
			if (IsSupplementSelected) {
				if ((!ShouldShowOnsite && section == 0) ||
					(ShouldShowOnsite && section == 1)) {
					return title;
				}
			}
			if ((IsCorrectionSelected && section == 0)) {
				return title;
			}
			return string.Empty;
		}
			
		/// <summary>
		/// Saves the supplements or corrections.
		/// </summary>
		/// <returns><c>true</c>, if supplement was sent back, <c>false</c> otherwise.</returns>
		public bool SendReasonToCloud() {

			if (!CanDataBeSaved ())
				return false;

			var doc = GetSavedData ();

			SendSavedEstChangedDoc (doc, EstKey);

			return true;
		}

		async void SendSavedEstChangedDoc(EstChangeDoc doc, EstimateKeyPlus estKey) 
		{
				try
				{
				byte[] bytes = null;

				var api = NetworkApi.Resolve<IProjectApi>();

					if (doc.Save(out bytes, false))
					{
					var responseBaseResponse = await api.Execute(projectApi => projectApi.SupplementCorrection(estKey.ProjectID, bytes));

					SupplementSendCompleted(string.IsNullOrEmpty(responseBaseResponse.ErrorMessage));
					if (!string.IsNullOrEmpty(responseBaseResponse.ErrorMessage))
						HandleProjectErrorMessage(estKey, responseBaseResponse.ErrorMessage);
					}
				}
				catch (NetworkTaskException e)
				{
				LogException("SupplementalModel NetworkTaskException: ", Logging.ExceptionLevel.ERROR, e,
					new Dictionary<string, string>()
					{
						{ Logging.AnalyticsStrings.LoggingKey.EstimateChangeDocFilePath, doc.InternalFilename}
					});

				HandleDownloadError(e);
				}
				catch (Exception ex)
				{
				var error = string.Format("SupplementalModel Exception, ERROR DISPLAYED TO USER: {0}", ex.Message);

					LogException(error, Logging.ExceptionLevel.HANDLED, ex,
						new Dictionary<string, string>()
						{
							{ Logging.AnalyticsStrings.LoggingKey.EstimateChangeDocFilePath, doc.InternalFilename}
						});


                HandleProjectErrorMessage(estKey, ex.Message);
				}
		}
		#region private methods

		void LogException(string message, Logging.ExceptionLevel exceptionLevel, Exception e, Dictionary<string, string> dictionary)
		{
			var mLogger = Shared.IoC.IoCContainer.Instance.Resolve<IMobileLogger>();
			mLogger.Log(Logging.MessageLevel.Error, Logging.MessageSensitivity.SendAlways, message);
			mLogger.LogException(exceptionLevel, e, dictionary);
		}

		void SupplementSendCompleted(bool success)
		{
			if (success)
			{
				if (_isBreakStatus)
				{
					BreakProjectStatus();
				}
				else
				{
					RequestEstimate();
				}
			}
		}

		void BreakProjectStatus()
		{
			_isBreakStatus = false;
			ProjectActivityHandler?.Invoke(EstKey, false);
		}

		void RequestEstimate()
		{
			RequestProjectHandler?.Invoke(EstKey);
		}

		void HandleDownloadError(NetworkTaskException e)
		{
			switch (e.Error)
			{
				case NetworkTaskException.ErrorType.Unauthorized:
				case NetworkTaskException.ErrorType.InvalidCredentialsGrant:
				case NetworkTaskException.ErrorType.RenewBadCredentials:
                    {
                        HandleProjectErrorMessage(EstKey, NetworkTaskException.GetMessageForNetworkError(e.Error, -1), e);
                        break;
                    }
                case NetworkTaskException.ErrorType.InvalidGrant:
                    {
                        HandleProjectErrorMessage(EstKey, e.Message, e);
                        break;
                    }
                case NetworkTaskException.ErrorType.Unknown:
                    {
                        LogException("SupplementModel :" + e.Message, Logging.ExceptionLevel.ERROR, e, null);
                        break;
                    }
			}
		}

        protected void HandleProjectErrorMessage(EstimateKeyPlus estKey, string message, NetworkTaskException exception = null)
        {
            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            var tinyMessageHub = IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            tinyMessageHub.PublishAsync(new Shared.Messages.ProjectErrorMessage(this, message)
            {
                EstKey = estKey,
                ProcessException = exception
            });
        }

        void LoadData(Ixrerio.Interface.ITables.IXm8State xm8State, string profileCode) {
			var oldPrfCode = xm8State.ProfileCode;
			string errMsg;
			if (oldPrfCode != profileCode) xm8State.ChangeProfile (profileCode, out errMsg);
			ShouldShowReasons = xm8State.IsAvailable (Core.Interface.ITables.AvailableEnum.AVAIL_SUPP_REASONS);
			ShouldShowOnsite = xm8State.IsAvailable (Core.Interface.ITables.AvailableEnum.MN_ONSITE);
#if DEBUG
			// when debugging, force to show these fields, regardless of whether they are active or not. 
			ShouldShowReasons = true;
			ShouldShowOnsite = true;
#endif
			OnSiteInspection = false;
			LoadReasons (xm8State);
			if (oldPrfCode != profileCode) xm8State.ChangeProfile (oldPrfCode, out errMsg);
		}

		void LoadReasons (Ixrerio.Interface.ITables.IXm8State xm8State)
		{
			if (!ShouldShowReasons || xm8State.CoreTables == null)
				return;
			var profileLists = xm8State.CoreTables.ProfileLists;
			_supplements = profileLists.GetSelectionItems (xm8State.ProfileCode, Core.Interface.ITables.ProfileListType.TYPE_SUPPLEMENT_REASONS, true);
			TranslatedReasons (xm8State, _supplements);
			LoadSupplementItems (_supplements, ReasonsSupp);
			  
			_corrections = profileLists.GetSelectionItems (xm8State.ProfileCode, Core.Interface.ITables.ProfileListType.TYPE_CORRECTION_REASONS, true);
			TranslatedReasons (xm8State, _corrections);
			LoadSupplementItems (_corrections, ReasonsCorr);
		}
		void TranslatedReasons(Ixrerio.Interface.ITables.IXm8State xm8State, List<ProfileListsSelectionItem> reasons)
		{
			foreach (var suppReason in reasons)
			{
				if (suppReason != null)
				{
					if (xm8State.CultureCode != "en-US")
					{
						suppReason.Desc = (xm8State.Translator ?? new Ixrerio.Interface.ITables.Translator(xm8State)).SuppReasonsDescToDisplay(suppReason.Code);
					}
					else
					{
						suppReason.Desc = suppReason.Code;
					}
				}
				
			}
		}


		void LoadSupplementItems(List<ProfileListsSelectionItem> reasons, ObservableCollection<SupplementItemModel> targetItems)
		{
			targetItems.Clear();
			foreach (var tempCls in reasons) {
				if (tempCls != null)
					targetItems.Add (new SupplementItemModel (SupplementItemModelType.Check, tempCls.Desc, false));
			}
		}

		void ToggleItemsCheckedStateOff(int section, int row) {
			if (IsSupplementSelected) {
				if (row >= ReasonsSupp.Count)
					return;
				if (section == 0 && ShouldShowOnsite) {
					return;
				}
			} else if (IsCorrectionSelected) {
				if (row >= ReasonsCorr.Count)
					return;
			}
			ToggleCheckedStateOff (row);
		}

		void ToggleCheckedStateOff(int row = -1) {
			ObservableCollection<SupplementItemModel> reasons = null;
			if (IsSupplementSelected) {
				reasons = row == -1 ? ReasonsCorr : ReasonsSupp;
			} else if (IsCorrectionSelected) {
				reasons = row == -1 ? ReasonsSupp : ReasonsCorr;
				if (ShouldShowOnsite) {
					// toggle off existing onsite
					OnSiteInspection = false;
				}
			}
			if (reasons == null)
				return;
			var rowCount = reasons.Count;
			for (int i = 0; i < rowCount; i++) {
				if (i != row && reasons [i] != null)
					reasons [i].CheckedState = false;
			}
		}

		string GetSelectedReasonCode() {
			if (!ShouldShowReasons)
				return string.Empty;
			
			var desc = GetSelectedReason ();
			return GetMatchedSelectedCode (desc);
		}

		string GetMatchedSelectedCode(string desc)
		{
			var reasons = IsSupplementSelected ? _supplements : _corrections;
			foreach (var reason in reasons)
			{
				if (reason != null && reason.Desc == desc)
					return reason.Code;
			}
			return desc;
		}

		string GetSelectedReason() {
			
			return GetSelectedReason(IsSupplementSelected ? ReasonsSupp : ReasonsCorr);
		}

		string GetSelectedReason(ObservableCollection<SupplementItemModel> reasons) {
			if (reasons == null)
				return string.Empty;
			foreach (var tempCls in reasons) {
				if (tempCls != null && tempCls.CheckedState) {
					return tempCls.Description;
				}
			}
			return string.Empty;
		}

		EstChangeDoc GetSavedData() {
			if (!CanDataBeSaved ())
				return null;
			var doc = new EstChangeDoc ();
            doc.ChangeType = IsSupplementSelected ? EstChangeType.Supplement : EstChangeType.Correction;
			if (ShouldShowReasons) {
				doc.Reason = GetSelectedReasonCode ();
				if (ShouldShowOnsite) {
					doc.IsOnsite = OnSiteInspection;
				}
			}
			doc.Confirmed = false;
			return doc;
		}

		bool CanDataBeSaved() {
			if (!ShouldShowReasons)
				return IsSupplementSelected || IsCorrectionSelected;

			if (IsSupplementSelected) {
				foreach (var tempCls in ReasonsSupp) {
					if (tempCls != null && tempCls.CheckedState)
						return true;
				}
			} else if (IsCorrectionSelected) {
				foreach (var tempCls in ReasonsCorr) {
					if (tempCls != null && tempCls.CheckedState)
						return true;
				}
			}
			return false;
		}
		#endregion
	}
}
