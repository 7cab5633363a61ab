/*
 * Drives the desktop preferences dialog on top of the shared preference dialog: it builds the page
 * tree from company type, workstation mode, profile and feature availability, loads desktop
 * settings into a DesktopPreferenceData snapshot, and writes them back after the base save
 * finishes. LoadDesktopPreferences records the starting values in _originalValues, and
 * SaveDesktopData compares against them so unchanged settings are not rewritten. Profile and
 * user-set switches first save the current data, then clear cached pages, rebuild the tree and
 * reload. Moving the recycle bin folder goes through a prompt and a progress form model handed to
 * ShowProgressFormAction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Model.UI;
using Core.MP.XactNet;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Low;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.ProjMan;

namespace Ixrerio.MP.Proj.Model.Preferences {
public class DesktopPreferenceDialogModel: PreferenceDialogModel {
	#region Constants
	/// <summary>
	/// Keys into _originalValues, shared by the load, save and apply-to-all steps.
	/// </summary>
	private const string REQUEST_SERVICE_PACKS = "RequestSPs";	
	private const string ECS_URL = "EcsUrl";
	private const string ECS_URL_ITEMS = "EcsUrlItems";
	private const string ALT_HELP_PATH = "AltHelp";
	private const string RECYCLE_BIN_PATH = "RecycleBin";
	private const string RECYCLE_KEEP_DAYS = "RecycleKeepDays";	
	private const string THIRD_PARTY_DOC = "ThirdPrtyDc";	
	#endregion
	#region Data
	/// <summary>
	/// Optional hook run by ResetDesktopData before reloading; when null nothing is cleared.
	/// </summary>
	internal Action ClearCachedPages;	
	bool _unitTestIncludeValuations;
	/// <summary>
	/// Values as loaded, keyed by the constants above; SaveDesktopData and ApplyToAllThirdParty
	/// compare the edited settings against them.
	/// </summary>
	Dictionary<string, object> _originalValues;	
	/// <summary>
	/// Set at the end of the constructor so profile and user-set handlers fired during construction
	/// neither save nor reload.
	/// </summary>
	bool _initialized;
	/// <summary>
	/// Recycle folder as last saved or moved during this dialog; while empty, SaveDesktopData takes
	/// the loaded path instead.
	/// </summary>
	string _currentRecycleFolder;
	CompanyTypeEnum _companyType;
	internal Action<ProgressFormModel> ShowProgressFormAction;	
	/// <summary>
	/// Pending folder move between the prompt and its answer; while non-null, SaveDesktopData shows
	/// no second prompt.
	/// </summary>
	MoveFilesProgressFormModel _moveFilesModel;
	bool _specificCompanyType;	
	#endregion
	#region Properties
	/// <summary>
	/// Rebuilt by each LoadDesktopPreferences call and written back by SaveDesktopData.
	/// </summary>
	internal DesktopPreferenceData DesktopPreferences {get; private set;}	
	#endregion
	//====================================================
	//================= Constructor ======================
	//====================================================
	public DesktopPreferenceDialogModel(
		bool startAsSystemSettings,
		[NotNull] Action<bool, string, Action<PreferenceData>> loadPreferences,
		PreferenceDialogModel.SavePreferenceDelegate savePreferences,
		Action<PreferenceDialogModel> onDataLoaded,		
		[NotNull] IXm8State xm8State,
		JalterelUIDoc uiDoc)		
		: base(startAsSystemSettings, loadPreferences, savePreferences, onDataLoaded, xm8State, uiDoc) {
		_isWorkstation = ApplicationData.IsWorkStation;
		_unitTestIncludeValuations = false;		
		InitializeOriginalValues();
		if(SketchPreferences == null) SketchPreferences = new UserPreferences();		
		LoadDesktopPreferences();
		InitializeDesktopTree();		
		_initialized = true;
		_moveFilesModel = null;
	}
	//####################################################
	void InitializeOriginalValues() {
		_originalValues = new Dictionary<string, object>();
		_originalValues[REQUEST_SERVICE_PACKS] = false;
		_originalValues[ECS_URL] = string.Empty;
		_originalValues[ECS_URL_ITEMS] = string.Empty;
		_originalValues[ALT_HELP_PATH] = string.Empty;
		_originalValues[RECYCLE_BIN_PATH] = string.Empty;
		_originalValues[RECYCLE_KEEP_DAYS] = 0;
		_originalValues[THIRD_PARTY_DOC] = new ThirdPartyDoc();		
	}
	//####################################################
	CompanyTypeEnum CompanyType {
		// Once a value has been assigned, it wins over the company type from Xm8State; until then
		// the state's value is read on every access.
		get {return _specificCompanyType ? _companyType : Xm8State.CompanyType;}
		set {_specificCompanyType = true; _companyType = value;}
	}
	//====================================================
	//=================== Methods ========================
	//====================================================
	protected void InitializeDesktopTree() {
		Pages.Clear();
		// A general-contractor system view on a non-workstation without AutoImport shows only the
		// remote-server page and skips the usual tree.
		if(IsSystem && CompanyType == CompanyTypeEnum.GeneralContractor && !IsWorkstation && !Xm8State.IsAvailable(AvailableEnum.AutoImport)) {			
			Pages.Add(new SetupShellPage(RcRemoteServer));
			return;
		}
		InitializeTree();
		// With no profile selected, at most one setup page is offered, and only when
		// AnythingVisible reports something: remote server for general contractors, automatic
		// uploads otherwise.
		if(SelectedProfileRecord == null) {
			if(AnythingVisible(Xm8State))
				Pages.Add(new SetupShellPage(CompanyType == CompanyTypeEnum.GeneralContractor ? RcRemoteServer: RcAutomaticUploads));
			return;
		}
		bool sketchFlooringPropertiesVisible = Xm8State.IsAvailable(AvailableEnum.SketchFlooringProperties);
		if(sketchFlooringPropertiesVisible) {
			// Valuation pages go straight after the flooring page in a fixed order, each one
			// advancing index; for example, with the flooring page at 4 and only commercial and
			// residential valuations, commercial lands at 5 and residential at 6.
			// _unitTestIncludeValuations forces all five.
			int index = Pages.IndexOf(RcSketchFlooringProperties) + 1;
			ProfileMethods profile = Xm8State.CoreTables.ProfileMethods;
			if(_unitTestIncludeValuations || profile.HasAgriculturalValuations) {
				Pages.Insert(index, new SetupShellPage(RcValuationAgricultural));
				++index;
			}
			if(_unitTestIncludeValuations || profile.HasCommercialValuations) {
				Pages.Insert(index, new SetupShellPage(RcValuationCommercial));
				++index;
			}
			if(_unitTestIncludeValuations || profile.HasCondoBWIValuations) {
				Pages.Insert(index, new SetupShellPage(RcValuationCondoBWI));
				++index;
			}
			if(_unitTestIncludeValuations || profile.HasManHomeValuations) {
				Pages.Insert(index, new SetupShellPage(RcValuationManufactured));
				++index;
			}
			if(_unitTestIncludeValuations || profile.HasResidentialValuations) {
				Pages.Insert(index, new SetupShellPage(RcValuationResidential));
			}
		}
		// The third-party page is appended last when QuickBooks or MS Project is detected or when
		// PSA export or XamEcs is available.
		if(DoesAppExist.QuickBooks() || DoesAppExist.MSProject() ||
			Xm8State.IsAvailable(AvailableEnum.PSAExport) ||Xm8State.IsAvailable(AvailableEnum.XamEcs))
			Pages.Add(new SetupShellPage(RcThirdPartySettings));
	}
	//####################################################
	protected override void ReinitializeTree() {
		// Remembers the selected page by header so the same page stays selected after the rebuild;
		// if that header is gone, the first page is selected.
		string currentHeader = Pages.Count > 0 ? Pages[CurrentPageIndex].Header : string.Empty;
		InitializeDesktopTree();
		CurrentPageIndex = Pages.Contains(currentHeader) ? Pages.IndexOf(currentHeader) : 0;
		OnTreeChanged();
	}
	//####################################################
	protected override void OnProfileSelectionChanged() {
		// Read-only state is reset even before initialization. After that the current edits are
		// saved first, and _changingProfile stays set until ProfileFinishedChanging, so user-set
		// events raised by the switch neither save nor reload in between.
		ResetReadOnly();
		if(!_initialized) return;
		SaveData(delegate {
			_changingProfile = true;
			ChangeProfile(ProfileFinishedChanging);
		});
	}
	//####################################################
	public override void OnSelectedUserSetWillChange(Action<bool> onCompleteTrueToCancel) {
		// Saves pending edits before the user set changes, then answers false so the change goes
		// ahead; during construction or a profile switch it answers at once without saving.
		if(_initialized && !_changingProfile) {
			SaveData(delegate {
				onCompleteTrueToCancel.RunAction(false);
			});
		} else {
			onCompleteTrueToCancel.RunAction(false);
		}
	}
	//####################################################
	protected override void OnSelectedUserSetChanged() {
		if(_initialized && !_changingProfile)
			ResetDesktopData();
	}
	//####################################################
	void ProfileFinishedChanging(string problem) {
		if(string.IsNullOrEmpty(problem)) {
			// On success the cached user record is dropped when a profile is selected, then
			// read-only state and desktop data are rebuilt for the new profile.
			if(SelectedProfileRecord != null) CurrentCoreState.ClearUserRecord();
			ProfileWasChanged();
			_changingProfile = false;
			ResetReadOnly();
			ResetDesktopData();
		} else {
			// A failed switch also ends the profile change, so later user-set changes save and
			// reload again.
			_changingProfile = false;
		}
		// Reached on both paths; the problem text is passed as is and is empty when the switch
		// succeeded.
		ShowWarning(problem);
	}
	//####################################################
	protected void ResetDesktopData() {
		// Copied to a local before the null check so the delegate cannot change between the test
		// and the call.
		var clearCachedPages = ClearCachedPages;
		if(clearCachedPages != null) clearCachedPages();
		// Page-change messages are suppressed only while data members, tree and desktop
		// preferences are rebuilt; the base preferences then reload through _loadPreferences with
		// PreferencesLoaded as the callback.
		PreventPageChangeMessage = true;
		SetDataMembers();
		ReinitializeTree();
		LoadDesktopPreferences();
		PreventPageChangeMessage = false;
		_loadPreferences(IsSystem, Xm8State.ProfileCode, PreferencesLoaded);
	}
	//####################################################
	public override void SaveData([NotNull] Action OnComplete) {
		// Empty fees are removed and profile rates merged before the base save so that save
		// includes them. Desktop settings are written only once the base save completes, and
		// PreferenceModifications is reset after SaveDesktopData because its apply-to-all steps
		// read it.
		FeesContainerModel.RemoveEmptyFees(PermitsDoc);
		MergeDesktopData();
		base.SaveData(delegate {
			SaveDesktopData();
			PreferenceModifications = new PreferenceChanges();
			FinishedSaving();
			OnComplete.RunAction();
		});
	}
	//####################################################
	void MergeDesktopData(){
		if(IsSystem && !string.IsNullOrEmpty(Xm8State.ProfileCode) && Xm8State.IsAvailable(AvailableEnum.Ing)) {
			// For a system profile with Ing available, the cash settlements document is set on
			// both the edited and the state profile defaults.
			ProfileProjDefaultsDoc.MideViaRates = Xm8State.ProfileProjDefaults.MideViaRates = CashSettlementsDoc;
		}
	}
	//####################################################
	void SaveDesktopData() {
		// Nothing is written until the preference data has been loaded.
		if(!_isDataLoaded) return;
		var xm8Tables = Xm8State.Xm8Tables;
		var coreTables = Xm8State.CoreTables;
		var instanceData = coreTables.InstanceData;
		var globalData = coreTables.GlobalData;
		#region {All}
		ProxyServer.Option = DesktopPreferences.ProxyServerOption;
		// System settings are rewritten only when the service-pack request flag differs from the
		// loaded value.
		if(DesktopPreferences.SysSettingsRec.RequestServicePacks != (bool)_originalValues[REQUEST_SERVICE_PACKS])
			xm8Tables.SysSettings.Update(DesktopPreferences.SysSettingsRec);		
		if(!string.IsNullOrEmpty(DesktopPreferences.ApplicationWebServiceURL)) {
			// The ini entry is removed whenever a web service URL is set, even if that URL then
			// fails to parse and is not stored.
			coreTables.IniFile.Delete("xcentral.ini", "User", "Last AltaBex License Count");
			UrlHelper urlHelper;
			if(UrlHelper.TryParse(DesktopPreferences.ApplicationWebServiceURL, out urlHelper))
				Core.Data.Urls.PutURL(UrlEnum.Jalterel_WebServices, DesktopPreferences.ApplicationWebServiceURL);
		}
		UrlHelper urlHelper2;
		if(!string.IsNullOrEmpty(DesktopPreferences.ApplicationWebServiceXidURL) && UrlHelper.TryParse(DesktopPreferences.ApplicationWebServiceXidURL, out urlHelper2)) {
			Core.Data.Urls.PutURL(UrlEnum.Xid, DesktopPreferences.ApplicationWebServiceXidURL);
		}
		var officePath = DesktopPreferences.OfficeDocPath;
		// Only a changed office path is stored; null, empty or the user's Personal folder are
		// saved as empty, and the cached office path is cleared afterwards.
		if(officePath != Paths.OfficeTemplateBasePath) {
			if(officePath == null || officePath == string.Empty || officePath == Environment.GetFolderPath(Environment.SpecialFolder.Personal)) {
				Paths.OfficeTemplateBasePath = string.Empty;
			} else {
				Paths.OfficeTemplateBasePath = officePath;
			}
			Paths.ClearOfficePath();
		}
		var alternateHelpPath = DesktopPreferences.AlternateHelpPath;
		if(!StringsSame((string)_originalValues[ALT_HELP_PATH], alternateHelpPath)) {
			// An empty help path is accepted and clears the setting; a non-empty one is stored
			// only if the folder exists, otherwise a warning is shown and the stored value is left
			// as it was.
			if(alternateHelpPath.Length == 0 || Directory.Exists(alternateHelpPath))
				instanceData.AddOrUpdate(null, InstanceDataType.AlternateHelpPath, string.Empty, alternateHelpPath, null);
			else
				ShowWarning(RS.SETUP_UI_SPECIFIED_PATH_DOES_NOT_EXIST + " " + RS.ALTERNATE_HELP_PATH_FAILURE(alternateHelpPath));
		}
		if(DesktopPreferences.RecycleBinDoc != null && Xm8State.IsAvailable(AvailableEnum.ProjectRecycleBin)) {
			var recycleBinDoc = DesktopPreferences.RecycleBinDoc;
			// The first save in the dialog falls back to the loaded recycle path.
			if(_currentRecycleFolder == null || _currentRecycleFolder == string.Empty) {
				_currentRecycleFolder = (string)_originalValues[RECYCLE_BIN_PATH];
			}			
			bool shouldSave = false;
			// A negative keep-days value never triggers a save on its own; if a path change
			// triggers one, the value is clamped to 0 at save time.
			if((int)_originalValues[RECYCLE_KEEP_DAYS] != recycleBinDoc.NumDays && recycleBinDoc.NumDays >= 0)
				shouldSave = true;
			var oldPath = _currentRecycleFolder;
			bool moveFiles = false;
			// Example: a folder loaded as A and edited to an existing folder B gives a save plus a
			// move prompt; a missing folder or an empty path puts A back into the document, with a
			// warning only when the folder is missing.
			if(!StringsSame(oldPath, recycleBinDoc.Path)) {
				var newPath = recycleBinDoc.Path;
				if(!string.IsNullOrEmpty(newPath)) {
					if(Directory.Exists(newPath)) {
						shouldSave = true;
						moveFiles = true;
					} else {
						recycleBinDoc.Path = oldPath;
						ShowWarning(RS.SETUP_UI_SPECIFIED_PATH_DOES_NOT_EXIST + " " + RS.RECYCLE_BIN_PATH_FAILURE(newPath));
					}
				} else {
					recycleBinDoc.Path = oldPath;
				}
			}
			if(shouldSave) {
				recycleBinDoc.NumDays = Math.Max(0, recycleBinDoc.NumDays);
				Utils.SetRecycleBinDoc(coreTables, recycleBinDoc);
				// The prompt appears only when no move is already pending; _currentRecycleFolder
				// takes the new full path right away so the next save compares against it.
				if(moveFiles && _moveFilesModel == null) {
					DirectoryInfo oldDirectory = string.IsNullOrEmpty(oldPath) ? null : new DirectoryInfo(oldPath);
					DirectoryInfo newDirectory = new DirectoryInfo(recycleBinDoc.Path);
					_currentRecycleFolder = newDirectory.FullName;
					_moveFilesModel = new MoveFilesProgressFormModel(oldDirectory, newDirectory, false, RS.RECYCLE_BIN_MOVE_NEW_LOCATION);
					ShowPrompt(RS.RECYCLE_BIN_MOVE_FILES, OnMoveRecyclebinFilesPromptClosed);
				}
			}
		}//if
		#endregion
		#region {Estimating Desktop}
		// Inspection settings are global and stored only when Sketch is available; instance
		// settings are stored on every save that gets this far.
		if(Xm8State.IsAvailable(AvailableEnum.Sketch)) {
			globalData.AddOrUpdate(null, GlobalDataType.InspectionSettings, DesktopPreferences.InspectionSettings);
			Xm8State.InspectionSettings = DesktopPreferences.InspectionSettings;
		}
		instanceData.AddOrUpdate(null, InstanceDataType.InstanceSettings, DesktopPreferences.InstanceSettings);
		#endregion Estimating Desktop
		#region {Profile}
		// Profile settings go to the profile table in system mode and to the current user's row
		// otherwise, where the live state is updated too.
		if(!string.IsNullOrEmpty(Xm8State.ProfileCode)) {
			var profileData = xm8Tables.ProfileData;
			var userProfileData = xm8Tables.UserProfileData;
			var gof = DesktopPreferences.EldaVioSettings;
			if(IsSystem) profileData.AddOrUpdate(null, ProfileDataTypes.EldaVioSettings, gof);
			else {
				Xm8State.XTSettings = gof;
				userProfileData.AddOrUpdate(null, Xm8State.UserCode, UserProfileDataType.EldaVioSettings, gof);
			}
			if(IsSystem) profileData.AddOrUpdate(null, ProfileDataTypes.ThirdPartySettings, DesktopPreferences.ThirdPartyDoc);
			else {
				Xm8State.Xm8Tables.UserProfileData.AddOrUpdate(null, Xm8State.UserCode, UserProfileDataType.ThirdPartySettings, DesktopPreferences.ThirdPartyDoc);
				Xm8State.ThirdParty = DesktopPreferences.ThirdPartyDoc;
			}
			if(IsSystem) {
				Xm8State.ProfileProjDefaults.IsProfileDefinedStatement = ProfileProjDefaultsDoc.IsProfileDefinedStatement;
			}
			// Changes made to the all-users set in system mode are also pushed to each user's own
			// copy.
			if(IsSystem && SettingsUserSet.AllUsers == SelectedUserSet) {
				if(PreferenceChanges.XTSettingsDocChanged(PreferenceModifications)) {
					ApplyToAllXTSettings();
				}
				if(PreferenceChanges.ThirdPartyDocModified(PreferenceModifications)) {
					ApplyToAllThirdParty();
				}
			}
		}
		#endregion Profile
	}
	//####################################################
	void ApplyToAllThirdParty() {
		var users = Xm8State.CoreTables.User.GetSelectionItems();
		bool userFound = false;
		var thirdPartyDoc = DesktopPreferences.ThirdPartyDoc;
		var changes = PreferenceModifications.ThirdPartyChanges;
		// Needs the loaded snapshot; without it no user is touched.
		var oldDoc = _originalValues[THIRD_PARTY_DOC] as ThirdPartyDoc;
		if(oldDoc == null) return;
		// Project path and crew size travel together, so a change to either one copies both.
		bool somethingChanged = changes.MSProjectPathChanged || changes.MSCrewSizeChanged;
		// Each user starts from their stored settings or a blank document, and only changed fields
		// are overwritten, so their other values survive.
		foreach(var user in users) {
			var newThirdPartyDoc = new ThirdPartyDoc();
			XactDoc gof;
			bool hasThirdPartyDoc = Xm8State.Xm8Tables.UserProfileData.Get(user.Code, UserProfileDataType.ThirdPartySettings, out gof);
			if(hasThirdPartyDoc) newThirdPartyDoc.Assign(gof);
			if(somethingChanged) {
				newThirdPartyDoc.MSPPath = thirdPartyDoc.MSPPath;
				newThirdPartyDoc.MSCrewSize = thirdPartyDoc.MSCrewSize;
			}
			if(changes.QBCompanyChanged)
				newThirdPartyDoc.QBCompany = thirdPartyDoc.QBCompany;
			if(changes.MasterBuilderCompanyChanged)
				newThirdPartyDoc.MBCompany = thirdPartyDoc.MBCompany;
			if(changes.PSAExportPathChanged)
				newThirdPartyDoc.PSAExportPath = thirdPartyDoc.PSAExportPath;
			if(changes.SketchExportPathChanged)
				newThirdPartyDoc.RIFExportPath = thirdPartyDoc.RIFExportPath;
			if(user.Code == Xm8State.UserCode) {
				Xm8State.ThirdParty = newThirdPartyDoc;
				userFound = true;
			}
			// The found flag from the lookup above is passed along with the merged document.
			Xm8State.Xm8Tables.UserProfileData.AddOrUpdate(hasThirdPartyDoc, user.Code, UserProfileDataType.ThirdPartySettings, newThirdPartyDoc);
		}
		// If the current user is not in the list, the live settings still receive the full edited
		// document.
		if(!userFound) Xm8State.ThirdParty.Assign(thirdPartyDoc);
	}
	//####################################################
	void ApplyToAllXTSettings() {
		var profileTable = Xm8State.Xm8Tables.ProfileData;
		XactDoc profileDoc;
		// Without a stored profile document nothing is applied.
		if(!profileTable.Get(ProfileDataTypes.EldaVioSettings, out profileDoc)) return;
		var eventSettingsDoc = new XTSettingsDoc();
		eventSettingsDoc.CloneReferenceFrom(profileDoc);
		Xm8State.XTSettings = eventSettingsDoc;
		var userTable = Xm8State.Xm8Tables.UserProfileData;
		// Only users that already have their own settings entry are updated, all with the same
		// document that also becomes the live state.
		var users = userTable.GetUsers(UserProfileDataType.EldaVioSettings);
		foreach(var user in users) {
			userTable.Update(user, UserProfileDataType.EldaVioSettings, eventSettingsDoc);
		}
	}
	//####################################################
	void LoadDesktopPreferences() {
		#region {Clear previous originalValues}
		// Cleared because the Add calls below would throw on keys left from construction or from
		// an earlier load.
		_originalValues.Clear();
		#endregion
		var doc = new DesktopPreferenceData();
		#region init shared variables
		var application = Xm8State.Application;
		var profileCode = Xm8State.ProfileCode;
		bool isProfile = !string.IsNullOrEmpty(profileCode);
		var xm8Tables = Xm8State.Xm8Tables; //ixrerio
		var coreTables = Xm8State.CoreTables;
		var instanceData = coreTables.InstanceData; //core
		var globalData = coreTables.GlobalData; //core
		var roles = coreTables.Role; //core
		var sysSettings = xm8Tables.SysSettings;
		#endregion init shared variables
		#region {All}
		doc.CompanyType = Xm8State.CompanyType;
		doc.AvailableSecurityRoles = roles.GetSelectionItems(application, new List<string>{"--"});
		//--------------------------------
		doc.ApplicationWebServiceURL = Core.Data.Urls.GetURL(UrlEnum.Jalterel_WebServices);
		doc.ApplicationWebServiceXidURL = Core.Data.Urls.GetURL(UrlEnum.Xid);
		doc.ProxyServerOption = Core.Sys.ProxyServer.Option;
		XactDoc docHelper;
		SysSettingsRecord sysSettingsRec;
		// A missing or null record is replaced by a new one so the reads below work on an object.
		if(!sysSettings.Get(out sysSettingsRec) || sysSettingsRec == null) 
			sysSettingsRec = new SysSettingsRecord();
		doc.SysSettingsRec = sysSettingsRec;
		_originalValues.Add(REQUEST_SERVICE_PACKS, sysSettingsRec.RequestServicePacks);
		doc.OfficeDocPath = Paths.OfficeTemplateBasePath;
		string alternativeHelpPath;
		if(!instanceData.Get(InstanceDataType.AlternateHelpPath, string.Empty, out alternativeHelpPath, out docHelper)) alternativeHelpPath = string.Empty;
		doc.AlternateHelpPath = alternativeHelpPath;
		_originalValues[ALT_HELP_PATH] = alternativeHelpPath;
		RecycleBinDoc recycleBinDoc;
		// The recycle document is null when the feature is unavailable or none is stored;
		// SaveDesktopData then skips the recycle section.
		if(!Xm8State.IsAvailable(AvailableEnum.ProjectRecycleBin) || !Utils.GetRecycleBinDoc(coreTables, out recycleBinDoc)) recycleBinDoc = null;	
		doc.RecycleBinDoc = recycleBinDoc;
		if(recycleBinDoc != null) {
			_originalValues.Add(RECYCLE_KEEP_DAYS, recycleBinDoc.NumDays);
			_originalValues.Add(RECYCLE_BIN_PATH, recycleBinDoc.Path);
		} else {
			// Int32.MinValue as the loaded keep-days value makes any later non-negative value
			// count as a change.
			_originalValues.Add(RECYCLE_KEEP_DAYS, Int32.MinValue);
			_originalValues.Add(RECYCLE_BIN_PATH, null);
		}
		#endregion {All}
		#region {Estimatiing Desktop}
		var inspectionSettingsDoc = new InspectionSettingsDoc();
		if(globalData.Get(GlobalDataType.InspectionSettings, out docHelper) && docHelper != null)
			inspectionSettingsDoc.CloneReferenceFrom(docHelper);
		doc.InspectionSettings = inspectionSettingsDoc;
		var instanceSettingsDoc = new InstanceSettingsDoc();
		if(instanceData.Get(InstanceDataType.InstanceSettings, out docHelper) && docHelper != null) {
			instanceSettingsDoc.CloneReferenceFrom(docHelper);
		}		
		doc.InstanceSettings = instanceSettingsDoc;
		#endregion Estimating Desktop
		#region {Profile}
		if(isProfile) {
			var profileData = xm8Tables.ProfileData;
			// Explorer shows profile code "00" instead of the state's code.
			doc.ProfileCode = ApplicationEnum.Explorer == application ? "00" : profileCode;
			XTSettingsDoc eventSettingsDoc;
			// System mode reads the profile's stored document and creates and stores defaults when
			// it is absent; user mode takes the state's current settings.
			if(IsSystem) {
				eventSettingsDoc = new XTSettingsDoc();
				if(profileData.Get(ProfileDataTypes.EldaVioSettings, out docHelper) && docHelper != null)
					eventSettingsDoc.CloneReferenceFrom(docHelper);
				else {
					eventSettingsDoc.SetDefaults(profileCode, Xm8State.SystemSettings.MaxDepreciationLimit);
					profileData.Add(ProfileDataTypes.EldaVioSettings, eventSettingsDoc);
				}
			} else eventSettingsDoc = Xm8State.XTSettings;
			doc.EldaVioSettings = eventSettingsDoc;
			var thirdPartyDoc = new ThirdPartyDoc();
			if(IsSystem) {
				if(profileData.Get(ProfileDataTypes.ThirdPartySettings, out docHelper) && docHelper != null)
					thirdPartyDoc.CloneReferenceFrom(docHelper);
			} else thirdPartyDoc = Xm8State.ThirdParty;
			doc.ThirdPartyDoc = thirdPartyDoc;
			// This snapshot is what ApplyToAllThirdParty compares against.
			_originalValues[THIRD_PARTY_DOC] = new ThirdPartyDoc(thirdPartyDoc);
		}
		#endregion Profile
		DesktopPreferences = doc;
	}
	//####################################################
	void OnMoveRecyclebinFilesPromptClosed(Result result, MessageBoxModel messageBoxModel) {
		// The move runs only on Yes; the pending model is dropped on every answer so a later save
		// can prompt again.
		if(result == Result.Yes && _moveFilesModel != null) {
			_currentRecycleFolder = _moveFilesModel.NewDirectory;
			_moveFilesModel.Start();
			ShowProgressForm(_moveFilesModel);
		}
		_moveFilesModel = null;
	}
	//####################################################
	void ShowProgressForm(ProgressFormModel model) {
		var showProgressFormAction = ShowProgressFormAction;
		if(showProgressFormAction != null) showProgressFormAction(model);
	}
	#region {Debug Aide}
	protected bool _isWorkstation;
	bool _debugIsWorkstation;
	/// <summary>
	/// Setting _debugIsWorkstation makes the stored _isWorkstation value win over the live
	/// application flag.
	/// </summary>
	bool IsWorkstation {get {return _debugIsWorkstation ? _isWorkstation : ApplicationData.IsWorkStation;}}	
	#endregion
}
}
