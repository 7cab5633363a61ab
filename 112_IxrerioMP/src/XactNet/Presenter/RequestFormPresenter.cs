/*
 * Drives a request dialog in which the user picks a profile and then one or more request types,
 * and sends them to generate smart objects for the current claim. Construction either loads the
 * installed profiles or, when the profile selector is hidden, fetches request types for the
 * model's profile straight away. Choosing a profile changes the state's profile and then reloads
 * the types. Selecting certain types opens a nested form that edits the claim or policy number
 * before sending. Every async step brackets itself with WaitingForData true and false, and
 * GetListData does nothing while any such wait is open.
 */
namespace Ixrerio.MP.XactNet.Presenter
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;

	using Core.Data;
	using Core.Data.Res;
	using Core.Data.XactNet;
	using Core.Interface.ITables;
	using Core.Sys;
	
	using Ixrerio.Busi;
	using Ixrerio.Busi.DataTransfer;
	using Ixrerio.Data;
	using Ixrerio.Interface.ITables;
	using Ixrerio.MP.XactNet.Model;
	using Ixrerio.MP.XactNet.ViewModels;

	public class RequestFormPresenter : PresenterDialog<RequestFormModel>
	{
		/// <summary>
		/// While true, SelectedProfileIndex ignores writes, so replacing Profiles cannot start a
		/// profile change.
		/// </summary>
		bool _settingProfiles;
		string _busyContent;
		/// <summary>
		/// Counts open waits: each true pushes and each false pops, and the model flag flips only
		/// when the count moves between zero and one.
		/// </summary>
		private readonly Stack<bool> _waitingQueue = new Stack<bool>();

		public event Action<RequestDataFormPresenter> ShowRequestDataForm;
		public event Action EventRefreshSmartObjects;
		/// <summary>
		/// Invoked with the documents from a choices message and a callback that receives the
		/// documents the user picked.
		/// </summary>
		public Action<IEnumerable<RequestAssignmentChoiceDoc>, Action<IEnumerable<RequestAssignmentChoiceDoc>>> OpenChoiceWindow;
		/// <summary>
		/// Invoked after a send completes with the state, the communication view model, stamps, id
		/// numbers and a flag that is true when the form is not inside an estimate.
		/// </summary>
		public Action<IXm8State, Ixrerio.MP.XactNet.ViewModels.XnetCommunicationViewModel, IEnumerable<string>, IEnumerable<string>, bool> Download;
		/// <summary>
		/// Each send enqueues a snapshot of its selected types here.
		/// </summary>
		private Queue<ObservableCollection<RequestObjectType>> _typesQueue = new Queue<ObservableCollection<RequestObjectType>>();

		#region Public Methods

		/// <summary>
		/// A null model leaves profiles unloaded and both commands unassigned. Request starts
		/// disabled until the selection handler sees at least one item.
		/// </summary>
		public RequestFormPresenter(RequestFormModel model) : base(model)
		{
			if (model == null)
			{
				return;
			}

			AddProfiles();

			BusyContent = RS.LOADING;
			RequestCommand = new RelayCommand(OnRequestCommand) { IsEnabled = false };
			CloseCommand = new RelayCommand(CloseAndRefreshInbox);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Maps a request name to its localized label and type; names not listed add nothing.
		/// </summary>
		void AddDataList(string requestName)
		{
			switch (requestName)
			{
				case "XC_UI_REQ_FORM_COMP_EST":
					DataList.Add(new KeyValuePair<string, RequestObjectType>(Ixrerio.Data.Res.RS.XC_UI_REQ_FORM_COMP_EST, RequestObjectType.CompletedEstimateRequest));
					break;
				case "XC_UI_REQ_FORM_COLLABORATE_ASGN":
					DataList.Add(new KeyValuePair<string, RequestObjectType>(Ixrerio.Data.Res.RS.XC_UI_REQ_FORM_COLLABORATE_ASGN, RequestObjectType.CollaborateAsgnRequest));
					break;
				case "XC_UI_REQ_FORM_COMP_VAL":
					DataList.Add(new KeyValuePair<string, RequestObjectType>(Ixrerio.Data.Res.RS.XC_UI_REQ_FORM_COMP_VAL, RequestObjectType.CompletedValuationRequest));
					break;
				case "PREV_LOSS":
					DataList.Add(new KeyValuePair<string, RequestObjectType>(Ixrerio.Data.Res.RS.PREV_LOSS, RequestObjectType.PrevLoss));
					break;
				case "LANNERA":
					DataList.Add(new KeyValuePair<string, RequestObjectType>(Ixrerio.Data.Res.RS.LANNERA, RequestObjectType.LANNERA));
					break;
				case "ROOF_MEASUREMENTS":
					DataList.Add(new KeyValuePair<string, RequestObjectType>(Ixrerio.Data.Res.RS.ROOF_MEASUREMENTS, RequestObjectType.RoofMeasurements));
					break;
				case "PROPERTY_MEASUREMENTS":
					DataList.Add(new KeyValuePair<string, RequestObjectType>(Ixrerio.Data.Res.RS.PROPERTY_MEASUREMENTS, RequestObjectType.PropertyMeasurements));
					break;
				case "XC_UI_REQ_FORM_COMP_QR":
					DataList.Add(new KeyValuePair<string, RequestObjectType>(Ixrerio.Data.Res.RS.XC_UI_REQ_FORM_COMP_QR, RequestObjectType.CompletedQREstimateRequest));
					break;
			}
		}

		void AddProfiles()
		{
			// With the selector hidden, types load for the model's profile directly; otherwise the
			// wait raised here is released in OnGetProfileComplete.
			if (ProfileComboBoxAvailable == false)
			{
				GetListData();
				return;
			}
			WaitingForData = true;
			_model.GetInstalledProfileForAdd(OnGetProfileComplete);
		}

		void GetListData()
		{
			// Skipped while any wait is open or no profile code is known, so a profile change in
			// flight never overlaps a type load.
			if (WaitingForData || string.IsNullOrEmpty(_model.ProfileCode))
			{
				return;
			}
			// Cleared first because OnGetRequestDataComplete only appends.
			DataList.Clear();
			WaitingForData = true;
			XnetXm8Utils.GetRequestDataAsync(_model.ProfileCode, _model.State.CompanyType, _model.Type, _model.State.CoreTables.GlobalData, OnGetRequestDataComplete);
		}

		void DataListSelectionChanged()
		{
			// Reads the single selected index, not SelectedDataList; an out-of-range index such as
			// -1 after a reset does nothing.
			if (DataListSelectedIndex < 0 || DataListSelectedIndex >= DataList.Count)
			{
				return;
			}
			var selectedItem = DataList[DataListSelectedIndex];
			switch (selectedItem.Value)
			{
				case RequestObjectType.CompletedEstimateRequest:
				case RequestObjectType.CollaborateAsgnRequest:
				case RequestObjectType.CompletedValuationRequest:
				case RequestObjectType.CompletedQREstimateRequest:
					// These types need a number entered in a nested form before sending.
					var profStruct = Profiles[SelectedProfileIndex];
					// Any profile code other than "2T" is treated as Fendanex.
					var profType = profStruct.Code == "2T" ? ProfileType.Formatted : ProfileType.Other;
					var requestModel = new RequestDataFormModel(profType, selectedItem.Value);
					// Prefill: valuation with profile "2T" uses the claim number, valuation with
					// any other profile the policy number, and every other type here the claim
					// number.
					if (selectedItem.Value == RequestObjectType.CompletedValuationRequest)
					{
						if (profStruct.Code == "2T")
						{
							requestModel.RequestData = _model.ClaimNumber;
						}
						else
						{
							requestModel.RequestData = _model.PolicyNumber;
						}
					}
					else
					{
						requestModel.RequestData = _model.ClaimNumber;
					}
					var showRequestDataForm = ShowRequestDataForm;
					if (showRequestDataForm != null)
					{
						var requestPresenter = new RequestDataFormPresenter(requestModel);
						// profStruct is captured now, so the close handler writes back using the
						// profile chosen when the form opened.
						requestPresenter.WindowClosedEvent += model => OnRequestDataClosed(model, profStruct);
						showRequestDataForm(requestPresenter);
					}
					break;
				case RequestObjectType.LANNERA:
				case RequestObjectType.RoofMeasurements:
				case RequestObjectType.PropertyMeasurements:
				case RequestObjectType.PrevLoss:
					// These types take the claim from the loaded estimate; without one the
					// selection index is cleared and Request disabled.
					if (_model.EstData != null)
					{
						_model.ClaimNumber = _model.EstData.Adm.CoverageLossInfo.Claim;
					}
					else
					{
						DataListSelectedIndex = -1;
						RequestCommand.IsEnabled = false;
					}
					break;
			}
		}

		/// <summary>
		/// Copies the view's selected items; each must be a KeyValuePair of label and type, or the
		/// cast in the loop throws.
		/// </summary>
		public void DataListSelectionChanged([CanBeNull] System.Collections.IList newItems)
		{
			SelectedDataList.Clear();
			if (newItems != null)
			{
				foreach (KeyValuePair<string, RequestObjectType> pair in newItems)
				{
					SelectedDataList.Add(pair);
				}
			}
			DataListSelectionChanged();
			// Request is enabled exactly when at least one item is selected.
			RequestCommand.IsEnabled = SelectedDataList.Count > 0;
		}

		void CloseAndRefreshInbox()
		{
			// The smart object box is refreshed before the window closes.
			JalterelMessage.Instance().RefreshCurrentSmartObjectBox();
			CloseWindow();
		}

		void OnRequestCommand()
		{
			if (_model == null || RequestCommand == null)
			{
				return;
			}
			// Released at the end of the completion callback.
			WaitingForData = true;

			string code;
			string profile;
			SetCodeAndProfile(out code, out profile);
            // Snapshot of the selected types, taken before the callback resets the selection.
            ObservableCollection<RequestObjectType> requestTypes = new ObservableCollection<RequestObjectType>(SelectedDataList.Select(type => type.Value));
            _typesQueue.Enqueue(requestTypes);
            SmartObjectService service = new SmartObjectService(_model.State);
            // When the feature is off, dashes are stripped, so "12-345-6" is sent as "123456".
            string claimNumber = _model.ClaimNumber != null && !_model.State.IsAvailable(AvailableEnum.IsSendClaimNumberWithDashesEnabled) ? _model.ClaimNumber.Replace("-", "") : _model.ClaimNumber;
            service.GenerateSmartObjectForRequestedAssignmentAsync(
				new RequestDataContract {
                ClaimNumber = claimNumber, 
                Code = code, 
				PolicyNumber = _model.PolicyNumber, 
				Profile = profile, 
				ProjCode = _model.ProjCode,
                TransactionID = _model.TransactionID,
                TransactionID2 = _model.TransactionID2,
			},
			requestTypes,
				(success, stamps, idNumbers) =>
				{
					// Clearing the selection disables Request until the user picks again.
					DataListSelectedIndex = -1;
					RequestCommand.IsEnabled = false;
					// Subscribes for a choices message; OpenChoicesWindow unregisters itself on
					// the first one it receives.
					Messenger<RequestAssignmentChoicesMessage>.Get().Register(OpenChoicesWindow);
					var model = _model.XnetCommunication as Ixrerio.MP.XactNet.ViewModels.XnetCommunicationViewModel;
					 
					if (Download != null)
					{
						// The last argument is true when the form is not used from inside an
						// estimate.
						Download(_model.State, model, stamps, idNumbers, !IsInsideEstimate);
					}

					JalterelMessage.Instance().RefreshProjectSL();
					WaitingForData = false;
				});
		}

		void OpenChoicesWindow(RequestAssignmentChoicesMessage message)
		{
			// Unregistering first means each registration handles a single message.
			Messenger<RequestAssignmentChoicesMessage>.Get().Unregister(OpenChoicesWindow);
			string code;
			string profile;
			SetCodeAndProfile(out code, out profile);
			SysAction.RunAction(OpenChoiceWindow, message.Doc, chosenDocs =>
				{
					// Chosen documents go back with the profile string computed again here from
					// the current selection.
					message.Callback(chosenDocs, profile);
				});
		}

		/// <summary>
		/// Builds DataList from the fetched names. Example: a new-claim type with neither
		/// restriction on and an empty list gives valuation, estimate, and collaborate if that
		/// feature is on; the list ["PREV_LOSS"] gives valuation then previous loss. On failure or
		/// null the list stays cleared, yet the change and the wait release still fire.
		/// </summary>
		void OnGetRequestDataComplete(bool success, [CanBeNull] List<string> requestData)
		{
			if (success && requestData != null)
			{
				bool isEstimate = !_model.State.IsAvailable(AvailableEnum.RestrictEstCreateNewClaim) && _model.Type == RequestItemType.CreateNewClaim;
				if (!_model.State.IsAvailable(AvailableEnum.RestrictValCompletion))
				{
					if (isEstimate)
					{
						AddDataList("XC_UI_REQ_FORM_COMP_VAL");
					}
				}

				if (requestData.Count != 0)
				{
					foreach (var item in requestData)
					{
						AddDataList(item);
					}
				}
				else
				{
					if (isEstimate)
					{
						AddDataList("XC_UI_REQ_FORM_COMP_EST");
                        if (_model.State.IsAvailable(AvailableEnum.CollaborateAsgn))
						{
							AddDataList("XC_UI_REQ_FORM_COLLABORATE_ASGN");
						}
					}
				}
			}
			OnChange(() => DataList);
			WaitingForData = false;
		}

		void OnGetProfileComplete(ObservableCollection<JoinedProfileRecord> records)
		{
			// Releases the wait raised in AddProfiles before the index setter below raises its
			// own.
			WaitingForData = false;
			_model.Records = records;
			_settingProfiles = true;
			// Null records are dropped and the rest sorted by profile name.
			Profiles = new ObservableCollection<ProfStruct>(_model.Records.Cast<JoinedProfileRecord>()
				.Where(rec => rec != null)
				.OrderBy(rec => rec.Profile.Name)
				.Select(rec => new ProfStruct(rec.Profile.Name, rec.Profile.Code)));
			_settingProfiles = false;
			int selectedIndex;
			// Finds the state's current profile. With profiles A, B, C and the state on B's code
			// the index is 1; with no match the loop ends at Count and the fallback below picks 0.
			for (selectedIndex = 0; selectedIndex < Profiles.Count; ++selectedIndex)
			{
				var profile = Profiles[selectedIndex];
				if (_model.State.ProfileCode == profile.Code)
				{
					break;
				}
			}
			if (Profiles.Count > 0)
			{
				// Setting the index starts a profile change, which then reloads the request types.
				SelectedProfileIndex = selectedIndex < Profiles.Count ? selectedIndex : 0;
			}
			OnChange(() => Profiles);
		}

		void OnRequestDataClosed([CanBeNull] RequestDataFormModel model, ProfStruct profStruct)
		{
			if (model == null)
			{
				return;
			}
			// On OK the entry is uppercased and trimmed, so " ab12 " becomes "AB12", and written
			// to the field it was prefilled from; on cancel, or if the index went out of range,
			// the selection is cleared.
			if (model.DialogResult && DataListSelectedIndex >= 0 && DataListSelectedIndex < DataList.Count)
			{
				if (DataList[DataListSelectedIndex].Value == RequestObjectType.CompletedValuationRequest)
				{
					if (profStruct.Code == "2T")
					{
						_model.ClaimNumber = model.RequestData.ToUpper().Trim();
					}
					else
					{
						_model.PolicyNumber = model.RequestData.ToUpper().Trim();
					}
				}
				else
				{
					_model.ClaimNumber = model.RequestData.ToUpper().Trim();
				}
			}
			else
			{
				DataListSelectedIndex = -1;
			}
		}

		/// <summary>
		/// New claims take the code and a "Code-Name" string from the selected profile, so code
		/// "AB" and name "Main" give "AB-Main"; other request kinds use the state's profile code
		/// for both.
		/// </summary>
		void SetCodeAndProfile(out string code, out string profile)
		{
			if (_model.Type == RequestItemType.CreateNewClaim)
			{
				var profStruct = Profiles[SelectedProfileIndex];
				code = profStruct.Code;
				profile = string.Format("{0}-{1}", profStruct.Code, profStruct.Name);
			}
			else
			{
				code = _model.State.ProfileCode;
				profile = _model.State.ProfileCode;
			}
		}
		#endregion

		#region Public Members
		public Ixrerio.Busi.EstimateData.EstData EstData
		{
			get
			{
				return _model.EstData;
			}
		}
		
		public override void Initialized()
		{
			SysAction.RunAction(EventRefreshSmartObjects);
			// An empty property name signals that all properties changed.
			OnChange(String.Empty);
		}

		public string CurrentCulture
		{
			get { return _model.State.CultureCode; }
		}

		public string RequestData
		{
			get
			{
				// The claim number wins; the policy number shows only when the claim is null.
				return _model.ClaimNumber ?? _model.PolicyNumber;
			}
		}

		/// <summary>
		/// Read only when Download is invoked, where it is passed negated.
		/// </summary>
		public bool IsInsideEstimate { get; set; }

		public string BusyContent
		{
			get
			{
				return _busyContent;
			}
			set
			{
				_busyContent = value;
				OnChange("BusyContent");
			}
		}

		public ObservableCollection<KeyValuePair<string, RequestObjectType>> DataList
		{
			get { return _model.DataList; }
		}
		public int DataListSelectedIndex
		{
			get
			{
				return _model.DataListSelectedIndex;
			}
			set
			{
				_model.DataListSelectedIndex = value;
				OnChange(() => DataListSelectedIndex);
			}
		}

		[NotNull]
		public RelayCommandBase RequestCommand { get; private set; }

		[NotNull]
		public RelayCommandBase CloseCommand { get; private set; }

		public ObservableCollection<ProfStruct> Profiles 
		{
			get
			{
				return _model.Profiles;
			}
			private set
			{
				_model.Profiles = value;
				OnChange(() => Profiles);
			}
		}

		public bool ProfileComboBoxAvailable
		{
			get
			{
				return _model.ProfileComboBoxAvailable;
			}
		}

		public ObservableCollection<KeyValuePair<string, RequestObjectType>> SelectedDataList
		{
			get
			{
				return _model.SelectedDataList;
			}
		}

		public int SelectedProfileIndex
		{
			get 
			{
				return _model.SelectedProfileIndex;
			}
			set 
			{
				// Writes are ignored while Profiles is being replaced.
				if (_settingProfiles)
				{
					return;
				}
				WaitingForData = true;
				_model.SelectedProfileIndex = value;
				// The wait is released before GetListData runs, so the reload proceeds unless
				// another wait is still open; nothing reloads until records and profiles exist.
				_model.State.ChangeProfileAsync(_model.ProfileCode, p =>
					{
						WaitingForData = false;
						if (_model.Records != null && Profiles != null)
						{
							GetListData();
						}
					});
				OnChange(() => SelectedProfileIndex);
			}
		}
			
		/// <summary>
		/// Example: true, true, false leaves it waiting; a second false clears it; further falses
		/// on an empty count keep it false.
		/// </summary>
		public bool WaitingForData
		{
			get
			{
				return _model.WaitingForData;
			}
			set
			{
				if (value)
				{
					if (_waitingQueue.Count == 0)
					{
						_model.WaitingForData = true;
						OnChange(() => WaitingForData);
					}
					_waitingQueue.Push(true);
				}
				else
				{
					if (_waitingQueue.Count > 0)
					{
						_waitingQueue.Pop();
					}
					if (_waitingQueue.Count == 0)
					{
						_model.WaitingForData = false;
						OnChange(() => WaitingForData);
					}
				}
			}
		}
		#endregion
	}
}
