namespace Ixrerio.MP.Global.Model {
	#region Using Clauses
	using Core.Busi;
	using Core.Data;
	using Core.Interface.ITables;
	using Core.Sys;
	using Ixrerio.Busi;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.SystemDoc;
	using Ixrerio.Interface.ITables;
	using Ixrerio.MP.Global.Model.Low;
	using System;
	using System.IO;
	using System.Windows.Media.Imaging;
	using System.Windows.Media;
	using Core.Interface.IDatabase;
	using Ixrerio.Busi.ProjMerge;
	using System.Collections.ObjectModel;
	using System.Collections.Generic;
	using System.Linq;
	using Ixrerio.Data;
	using Ixrerio.Data.Res;
	#endregion

	public class EstimateInfoDialogModel : IModel {
	
		#region Events
		public event Action<string> PropertyChanged;
		public event Action FinishedSaving = delegate { };
		#endregion

		#region Constructor

		public EstimateInfoDialogModel([NotNull] IXm8State state, [NotNull] EstimateRecordEx record, bool isReadOnly) {
			Xm8State = state;
			_estimate = Xm8State.Xm8Tables.Estimate;
			EstRec = record;
			
			_isReadOnly = isReadOnly;
			InitializeChildModels();

			// OldProjCode keeps the trimmed name as loaded; it is the key for every later select,
			// update and rename.
			ProjectCode = OldProjCode = EstRec.Name.Trim();
			_oldUserID = EstRec.User;
			InsuredName = EstRec.Description;
			TestFlag = EstRec.IsTest;
			// Any non-empty assignment name marks the project as assigned, which changes the mask,
			// status text and which controls are enabled.
			_isAsgn = EstRec.AssignmentName.Length > 0;
			
			SetPropertyAddress();
			SetSatelliteImage();
			// Notes stay null when the record has none, and saving skips null notes, leaving
			// stored notes untouched.
			if (EstRec.Notes != null) {
				Notes = RtfParser.PlainTextFromRtf(EstRec.Notes);
			}
		
			SetDateTimes();

			UserIDs = new ObservableCollection<string>();
			GetUserIDs();

			ProfileCompanies = new ObservableCollection<string>();
			GetProfileCompanies();
			ColorValue = EstRec.LabelColor;
		}
		#endregion

		[NotNull]
		public IXm8State Xm8State { get; private set; }

		[NotNull]
		public EstimateRecordEx EstRec { get; private set; }

		public bool DialogAccepted { get; internal set; }

		public int SelectedUserIDIndex {
			get {
				return _selectedUserIdIndex;
			}
			set {
				_selectedUserIdIndex = value;
				OnChange("SelectedUserIDIndex");
			}
		}

		public bool ConstructorSucceeded { get; private set; }

		#region Fields
		//Right Group
		[NotNull]
		public string InsuredName { get; set; }

		[NotNull]
		public string PropertyAddress { get; private set; }

		public double Latitude {
			get {
				return _latitude;
			}
			set {
				_latitude = value;
				OnChange("Latitude");
			}
		}
		public double Longitude {
			get {
				return _longitude;
			}
			set {
				_longitude = value;
				OnChange("Longitude");
			}
		}
		
		[CanBeNull]
		public byte[] SatelliteImage { get; private set; }

		[NotNull]
		public string Notes {
			get {
				return _notes;
			}
			set {
				_notes = value;
				OnChange("Notes");
			}
		}
		[NotNull]
		public string User { get; set; }

		[NotNull]
		public string Reason { get; private set; }

		[NotNull]
		public ObservableCollection<string> ProfileCompanies { get; private set; }

		[NotNull]
		public ObservableCollection<string> UserIDs { get; private set; }

		public bool TestFlag {
			get;
			set;
		}
		[NotNull]
		public string CreatedDateLabelText {
			get;
			private set;
		}

		[NotNull]
		public string CreatedTimeLabelText {
			get;
			private set;
		}

		[NotNull]
		public string ModifiedDateLabelText {
			get;
			private set;
		}

		[NotNull]
		public string ModifiedTimeLabelText {
			get;
			private set;
		}

		[NotNull]
		public string ProfileCompanyDesc {
			get {
				return _profileCompanyDesc;
			}
			set {
				_profileCompanyDesc = value;
			}
		}

		//end right

		//BOTTOM OF FORM
		[NotNull]
		public LabelColor.ColorEnum ColorValue {
			get {
				return labelColorControlModel.ColorValue;
			}
			set {
				labelColorControlModel.ColorValue = value;
				OnChange("ColorValue");
			}
		}

		[NotNull]
		public LabelColorControlModel labelColorControlModel {
			get;
			set;
		}

		[NotNull]
		public ImageSource PictureBoxSource {
			get;
			set;
		}

		#endregion

		[NotNull]
		public string ProjectCode { get; set; }
		[NotNull]
		public string OldProjCode { get; private set; }

		[NotNull]
		public string ProjectNameLabel {
			get {
				return RS.ESTINFO_PROJECT_NAME;
			}
		}

		[NotNull]
		public string InsuredLabel {
			get {
				//set as insured or client early because 70 has no insured.  It lets the dll compare the same text.
				if (Xm8State.IsAvailable(AvailableEnum.USEINSUREDASCLIENT)) {
					return RS.ESTINFO_CLIENT;
				} else {
					return RS.ESTINFO_INSURED;
				}
			}
		}

		[NotNull]
		public string CancelButtonText {
			get {
				if (_isReadOnly) {
					return RS.GENERIC_CLOSE_BUTTON;
				} else {
					return RS.GENERIC_CANCEL_BUTTON;
				}
			}
		}
	
		internal bool IsReadOnly {
			get {
				return _isReadOnly;
			}
		}

		public bool IsProjectCodeEnabled {
			get {
				// By design, a project code can be changed if:
				// - this is not a read only dialog (all controls are disabled for read only dialogs), and
				// - it can be renamed by current user, and
				// - it can be edited at all by current user.
				return !_isReadOnly && CanRenameProject() && CanEditProject();
			}
		}

		public bool IsUserEnabled {
			get {
				// By design:
				// - all controls are disabled for read only dialogs,
				// - users are never reassigned in quick reports, and
				// - assigned projects completed or finalized (any status after completed) cannot be reassigned.
				// - shows query can't change the user
				if (_isReadOnly) return false;

				if (EstRec.ProjectType == ProjectType.SHOWSTYPE) return false;

				// Assigned projects in these statuses lock the user regardless of rights; other
				// assigned statuses fall through to the ownership rights check.
				if (_isAsgn) {
					switch (EstRec.ProjectStatus) {
						case ProjectStatus.Completed:
						case ProjectStatus.Finalized:
						case ProjectStatus.ASGNEXISTINGREPORT:
						case ProjectStatus.ASGNQREXISTINGREPORT:
						case ProjectStatus.ASGNUPDATEREQUEST:
						case ProjectStatus.ASGNUPDATEINPROGRESS:
							// These statuses were hardcoded in XMPPROPI.PRG and must stay untouched.
							return false;
						default:
							// Otherwise the user can be edited only by the project authors.
							break;
					}
				}
				return CanReassignUser();
			}
		}

		public bool IsNotesEnabled {
			get {
				// By design, project's notes can be changed if:
				// - this is not a read only dialog (all controls are disabled for read only dialogs), and
				// - it is not a XNet assigned nor LQ project;
				// - the user has the right to view XNet project's notes if it is an assigned project or has xnetID, and
				// - it can be edited at all by current user.
				if (_isReadOnly) {
					return false;
				}

				// NO RIGHTS TO EDIT XNET ASSIGNED NOTES OR PROJECTS WITHXNET Id
				if (_isAsgn || HasXnetID) {
					if (!Xm8State.IsAvailable(AvailableEnum.EDITASSIGNEDESTIMATE)) {
						return false;
					}
				}

				return CanEditProject();
			}
		}

		public bool IsProfileCompaniesEnabled {
			get {
				// By design, the profile's company can be changed if it isn't a read only dialog (all controls are disabled for read only dialogs),
				// is not a XNet assigned, LQ, or not using QuikAssist Claims with XNetID.

				if (_isReadOnly) {
					return false;
				}

				if (_isAsgn || HasXnetID) {
					return false;
				}
				if (!IsProfilesCompaniesVisible) {
					return false;
				}

				return true;
			}
		}

		public bool AreAllOtherEnabled {
			get {
				return !_isReadOnly && CanEditProject();
			}
		}

		public bool ImageVisible {
			get {
				return SatelliteImage != null && SatelliteImage.Length > 0;
			}
		}

		public bool IsProfilesCompaniesVisible {
			get {
                return Xm8State.IsAvailable(AvailableEnum.IPZEDITPROFILECOMPANY);
			}
		}

		[NotNull]
		public string PolicyType {
			get {
				switch (EstRec.ValuationType) {
					case ValuationType.Commercial:
					case ValuationType.ENGINEERING:
						return RS.COMMERCIAL;
					default:
						return RS.RESIDENTIAL;
				}
				
			}
		}

		[NotNull]
		public string Status {
			get {
				// Status is shown compressed only for assignments named exactly "QR".
				bool CompressProjectStatus = EstRec.AssignmentName == "QR";
				return ProjInfoDoc.ProjectStatusString(EstRec.ProjectStatus, _isAsgn, false, CompressProjectStatus, EstRec.Collaborate, EstRec.ProgressLock);
			}
		}

		[NotNull]
		public string ProjectMask {
			get {
				if (!_isAsgn) {
					return ProjectUtils.GetProjCodeMask(false, Xm8State.IsAvailable(AvailableEnum.IPZUSENEWPROJMASK));
				} else {
					// Assigned projects get a fixed mask of 20 characters, "20X", instead of the
					// profile's project code mask.
					return 20.ToString() + "X";
				}
			}
		}

		//end bottom


		private void OnChange([CanBeNull] string propertyName) {
			Action<string> handler = PropertyChanged;
			
			if (handler != null) {
				handler(propertyName);
			}
		}

		private void SetDateTimes() {
			XWDateTime xwCreatedDate = EstRec.Created;
			
			if (!xwCreatedDate.IsEmpty) {
				DateTime createdDate = xwCreatedDate.DateTime;
				CreatedDateLabelText = createdDate.ToShortDateString();
				CreatedTimeLabelText = createdDate.ToShortTimeString();
			} else {
				CreatedDateLabelText = "";
				CreatedTimeLabelText = "";
			}

			XWDateTime xwModifiedDate = EstRec.Modified;
			
			if (!xwModifiedDate.IsEmpty) {
				DateTime modifiedDate = xwModifiedDate.DateTime;
				ModifiedDateLabelText = modifiedDate.ToShortDateString();
				ModifiedTimeLabelText = modifiedDate.ToShortTimeString();
			} else {
				ModifiedDateLabelText = "";
				ModifiedTimeLabelText = "";
			}
		}

		private void SetSatelliteImage() {
			SatelliteImage = EstRec.Image;
			if (SatelliteImage != null) {
				// Zero-length images are skipped, leaving PictureBoxSource unset; ImageVisible
				// also hides them.
				MemoryStream memImage = new MemoryStream(SatelliteImage);
				if (memImage.Length > 0) {
					BitmapImage bi = new BitmapImage();
					bi.BeginInit();
					// The bitmap reads from a copy of the bytes, so closing memImage afterwards
					// does not affect it.
					bi.StreamSource = new MemoryStream(memImage.ToArray());
					bi.CreateOptions = BitmapCreateOptions.None;
					bi.CacheOption = BitmapCacheOption.Default;
					bi.EndInit();
					memImage.Close();
					PictureBoxSource = bi;
				}
			}
		}

		private void SetPropertyAddress() {
			PropertyAddress = EstRec.PropertyAddress;
			Latitude = EstRec.Latitude;
			Longitude = EstRec.Longitude;
		}

		private void InitializeChildModels() {
			labelColorControlModel = new LabelColorControlModel();
		}

		private void GetUserIDs() {
			User = EstRec.User; //assigned users like "QR" don't show up, so the value would not be in list;

			UserIDs.Clear();
			_userTable = Xm8State.CoreTables.User;

			//Load the userIDs in a control (Combobox/popinListView)
			_userTable.GetSelectionItemsAsync(items => {
				if (items != null) {
					foreach (UserSelectionItem item in items.OrderBy(i => i.Code)) {
						UserIDs.Add(item.Code);
					}
				}
				
				// The project's user may be an assigned code such as "QR" that the user table does
				// not return; it is appended so the selection index can always point at the
				// current value.
				if (!UserIDs.Contains(User)) {   //in case an assigned  user "QR",  or someone who doesn show up in the list
					UserIDs.Add(User);
				}
				// Runs inside the async callback, after the list is filled; setting it earlier
				// would give -1 because the list is still empty.
				SelectedUserIDIndex = UserIDs.IndexOf(User);
				
			});
		}

		private Dictionary<string, string> _hashCompCodeToDesc;
		private string _profileCompanyDesc = null;

		private void GetProfileCompanies() {
			_hashCompCodeToDesc = new Dictionary<string, string>();


			IProfileLists proflistTable = Xm8State.CoreTables.ProfileLists;
			proflistTable.GetSelectionItemsAsync(Xm8State.ProfileCode, ProfileListType.ProfileCompany, true, items => {
				if (items != null) {
					foreach (ProfileListsSelectionItem item in items) {
						if (item.Code != null) {
							_hashCompCodeToDesc[item.Code] = item.Desc;
							ProfileCompanies.Add(item.Desc);
						}
					}
				}

				string profCompanyCode = EstRec.ProfileCompany;
				// Only codes found in the loaded list are resolved; a project company whose code
				// is absent leaves ProfileCompanyDesc unset, and saving then keeps the stored company.
				if (profCompanyCode != null && _hashCompCodeToDesc.ContainsKey(profCompanyCode)) {
					_profileCompanyDesc = _hashCompCodeToDesc[profCompanyCode];
				}
				
			});
		}

		private bool CanEditProject() {
			// By design, if the project was created by the current user, then the controls are disabled according to EDITESTOWNER;
			// otherwise the controls are disabled according to EDITESTNOTOWNER.

			if (WasProjectCreatedByCurrentUser) {
				if (Xm8State.IsAvailable(AvailableEnum.EDITESTOWNER)) {
					return true;
				}
			} else  {
				if (Xm8State.IsAvailable(AvailableEnum.EDITESTNOTOWNER)) {
					return true;
				}
			}
			
			return false;
		}

		private bool CanRenameProject() {
			// By design, if the project was created by the current user, then the project code is rename only if RENAMEONWER is on;
			// otherwise the project code is rename only if RENAMENOTOWNER is on.

			if (WasProjectCreatedByCurrentUser) {
				if (Xm8State.IsAvailable(AvailableEnum.RENAMEONWER)) {
					return true;
				}
			} else {
				if (Xm8State.IsAvailable(AvailableEnum.RENAMENOTOWNER)) {
					return true;
				}
			}
			return false;
		}

		private bool CanReassignUser() {
			// By design, if the project was created by the current user, then the user is reassigned only if CHGUSERONWER is on;
			// otherwise the user is reassigned only if CHGUSERNOTOWNER is on.

			if (WasProjectCreatedByCurrentUser) {
				if (Xm8State.IsAvailable(AvailableEnum.CHGUSERONWER)) {
					return true;
				}
			} else {
				if (Xm8State.IsAvailable(AvailableEnum.CHGUSERNOTOWNER)) {
					return true;
				}
			}
			return false;
		}

		private bool WasProjectCreatedByCurrentUser {
			get {
				string  currentUser = Xm8State.UserCode;
				string projUser = EstRec.User;
				// Comparison ignores case, so "ab" and "AB" count as the same owner; with no
				// current user code the project is treated as not owned.
				return currentUser != null && String.Compare(projUser, currentUser, StringComparison.InvariantCultureIgnoreCase) == 0;
			}
		}

		private void SaveCurrentDataToEstimateDoc() {
			if (!IsReadOnly) {
				EstRec.Latitude = Latitude;
				EstRec.Longitude = Longitude;
				if (Notes != null) {
					EstRec.Notes = Notes;
				}
				string projectCode = ProjectCode;
				// The code is normalised to the current name format before storing; the typed
				// ProjectCode itself is left unchanged for the recent-projects update.
				ValidProjData.SetProjNameCurrentFormat(ref projectCode, Xm8State);
				EstRec.Name = projectCode;

				// VERIFY IF THE USER HAS THE RIGHTS TO EDIT THE PROFILE COMPANY
				if (IsProfileCompaniesEnabled && ProfileCompanyDesc != null) {
					string compCode = GetProfCompCode(ProfileCompanyDesc);
					EstRec.ProfileCompany = compCode;
					EstRec.ProfileCompanyDescription = ProfileCompanyDesc;
				}

				//Original prg only changes if estimator is on, so users only change it if they had rights
				if (UserIDs != null && SelectedUserIDIndex >= 0 && UserIDs.Count > SelectedUserIDIndex) {
					EstRec.User = UserIDs[SelectedUserIDIndex];
				}

				EstRec.Modified = new XWDateTime(true);
				EstRec.IsTest = TestFlag;
			}

			//this can be edited by anyone with the project. You can change this color even during a quick report
			EstRec.LabelColor = ColorValue;
		}

		[NotNull]
		private string GetProfCompCode([NotNull]string compName) {
			foreach (string compCode in _hashCompCodeToDesc.Keys) {
				if (compCode != null && _hashCompCodeToDesc[compCode] == compName) {
					return compCode;
				}
			}

			// Falls back to the description itself when no code maps to it, so a typed or unlisted
			// company is stored with its name as code.
			return compName;
		}

		#region OnButtonEvents - Copy, Save, IsCodeValid, IsUserValid (changes)

		public void SaveChanges([NotNull] Action<bool> SaveComplete) {
			SaveCurrentDataToEstimateDoc();
			SavedProfileData(SaveComplete);
		}

		public void IsCodeValid([NotNull] Action<bool, string> onComplete) {

			string newProjCode = ProjectCode;

			ProjectNameValidation.ValidateProjectNameAsync(EstRec.ProjectType == ProjectType.Valuation, newProjCode,
				Xm8State.ProfileCode, Xm8State, (status, projCode, reason) => {
				if (onComplete != null) {
					// A missing connection is accepted so the dialog still works offline, and an
					// in-use result for the unchanged old code is accepted because the project is
					// only finding itself.
					if (status == ProjectNameStatusEnum.NO_CONNECTION || (status == ProjectNameStatusEnum.Duplicate && projCode == OldProjCode)) {
						onComplete(true, string.Empty);
					} else {
						onComplete(false, reason);
					}
				}
			});
		}

		public bool IsUserValid(out string reason) {
			string newUserID = User;
			
			reason = "";
			
			// An unchanged user is accepted without a lookup, so an assigned user missing from the
			// user table can be kept.
			if (newUserID != _oldUserID) {
				if (!Xm8State.CoreTables.User.Exists(newUserID)) {
					reason = RS.ESTINFO_USER_NOT_FOUND(newUserID);
					return false;
				}
			}
			return true;
		}

		public void GetProjectCopyWithNewNotesAsync(string notes, Action<bool, EstData> OnComplete) {
			if (Xm8State != null) {
				// Loads the stored project under the old code, then overlays the edited record
				// before cloning.
				EstData.SelectEstDataAsync(Xm8State, EstRec.Profile, OldProjCode, (result, estData, reason) => {
					if (result) {
						//get the items from the estimateSelectrionItem from DLL and assign to EstData
						EstRec.SaveToDoc(estData, estData.Xm8State);
						SysAction.RunAction<bool, EstData>(OnComplete, true, GetProjectCopyWithNewNotes(estData, notes));
					} else {
						SysAction.RunAction<bool, EstData>(OnComplete, false, null);
					}
				});
			}
		}

		[NotNull]
		public EstData  GetProjectCopyWithNewNotes(string notes) {
			if (Xm8State != null) {
				EstData estData = new EstData(Xm8State); //IPZ projects are a custom derived class
				string reason;
				if (Xm8State.Xm8Tables.Estimate.SelectDoc(EstRec.Profile, OldProjCode, estData, true, out reason)) {
					//get the items from the estimateSelectrionItem from DLL and assign to EstData
					EstRec.SaveToDoc(estData, Xm8State);
					return GetProjectCopyWithNewNotes(estData, notes);
				} else {
					Reason = reason;
				}
			}
			return null;
		}

		[CanBeNull]
		public static EstData GetProjectCopyWithNewNotes([NotNull] EstData estData, string notes) {
			if (notes != null) {
				string errMsg;
				EstData newEstData;
				if (!estData.Clone(out newEstData, out errMsg) || newEstData == null) {
					return null;
				}

				newEstData.Info.Notes = notes;

				TimeSpan zipUtcDiff = new TimeSpan();
				bool isSuccess = false;
				estData.GetZipGmtDiff(out zipUtcDiff, out isSuccess);
				newEstData.Adm.ZipUTCDiff = zipUtcDiff;
				return newEstData;
			}
			return null;
		}

		[NotNull]
		public PhotoObject GetSatellitePhotoObject() {
			if (Xm8State != null) {
				EstData estData = new EstData(Xm8State);//IPZ projects are a custom derived class
				string reason;
				if (Xm8State.Xm8Tables.Estimate.SelectDoc(EstRec.Profile, OldProjCode, estData, true, out reason)) {
					ProjImageDoc image = estData.Info.SatelliteImage;
					PhotoObject photoObj = new PhotoObject(image.Type,
															 image.Desc,
															 image.TakenBy,
															 image.DateTaken,
															 checked((uint)image.ID),
															   0);
					photoObj.Initialize(image.Image);
					return photoObj;
				}
			}
			// An empty photo object is returned when the project cannot be loaded.
			return new PhotoObject();
		}

		public void UpdateSatelliteImageUsageCount() {
			UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ViewSatelliteImg, Xm8State.ProfileCode);
		}
		
		[NotNull]
		public static string GetProjectNotesName([NotNull] string profileCode) {
			// Maps the profile code to the resource name used for the notes caption; unknown
			// profiles use the generic name.
			switch (profileCode) {
				case "70":
				case "AD":
				case "B5":
				case "B2":
				case "B3":
				case "B4":
				case "B7":
					return "PROJECT_NOTES_70";
				case "A1":
				case "8D":
				case "66":
				case "67":
				case "8G":
				case "8J":
					return "PROJECT_NOTES_CON";
				default:
					return "PROJECT_NOTES";
			}
		}

		private Action<bool> _saveComplete;

		//use IPZ_UPDATEPROJECT from IPZ_PROJECT.PRG
		private void SavedProfileData(Action<bool> SaveComplete) {
			_saveComplete = SaveComplete;

			if (Xm8State != null) {

				EstData estData = new EstData(Xm8State);
				Utils.EnableRecycleBin(Xm8State, _estimate);
				try {
					string reason;
					//ExtractToDoc saves the ProjInfoDoc, then the Adjuster,  then the ClaimInfo (this does the  prog module and claim numbers).
					//then prog, then cover, then building and all 3 structs (Sub, Content, other) then site, exposure, INT, model inspection, transproc and  expert comp.
					//So you lose some autonomy if you call each piece since it will save Claims numbers, etc.  The est with the new values.
					if (_estimate.SelectDoc(EstRec.Profile, OldProjCode, estData, true, out reason) ) {
						// This process does not go through the complete project elaboration. Therefore the project won't be recorded and transferred until it goes through the complete elaboration. 
						_estimate.UpdateRecordExAsync(estData.Xm8State, estData, EstRec.Profile, OldProjCode, EstRec, s => { TransactionalEstimateAdmin.UpdateTransactionsForEstimate(estData); OnSavedEstimateRecord(s); });
					} else {
						Reason = reason;
						OnSavedEstimateRecord(false);
					}
				} finally {
					Utils.DisableRecycleBin(_estimate);
				}
			}
		}

		/// <summary>
		/// The recent-projects list is renamed from the old to the new code only on success; the
		/// stored callback is cleared so it fires once per save.
		/// </summary>
		private void OnSavedEstimateRecord(bool saved) {
			if (saved) {
				Xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(EstRec.Profile, OldProjCode, ProjectCode);
			}
			_saveComplete(saved);
			_saveComplete = null;
		}

		#endregion

		bool _isReadOnly = false;
		bool _isAsgn = false;
		string _oldUserID;
		
		private IUser _userTable;
		private IEstimate _estimate;

		int _selectedUserIdIndex;

		double _latitude;
		double _longitude;

		string _notes;

		#region Rights

		private bool HasXnetID {
			get {
				return EstRec.XnID.Length > 0;
			}
		}

		#endregion
	}
}
