/*
 * Keeps the state of one signed-in session (its user, profile code, instance and translator) and
 * answers whether each application capability is available to it. A UserStateBase holds the
 * user-level data behind most properties. Two cache objects, fetched from GlobalBaseInstanceCaches
 * and GlobalInstanceCaches by identity and instance number, hold phase, currency, company-type
 * profile, instance settings and options documents, each loaded on first read. The first
 * constructor selects the caches directly; SetUserAndProfile, used by the copy constructor and
 * every ChangeUser or ChangeProfile call, stores the new codes and then reselects both caches.
 * IsAvailable turns each AvailableEnum value into an AvailableOverrides value when one is set, or
 * else into a rule over features, privileges, license key IDs, company type, product and build
 * mode, while Save, Reset, Serialize and Deserialize walk the user state and the two caches in a
 * fixed order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Core.Data;
using Core.Data.Enums;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;


namespace Core.Interface.ITables
{
	public class CoreStateBase : ICoreState, IBaseState
	{
		/// <summary>
		/// When false, HasFeature and IsProfileOwner first call CheckProfile, which records a
		/// violation folder for a null or empty profile code. The feature lookup runs either way,
		/// so setting this to true only suppresses the recording, not the answer.
		/// </summary>
		public bool AllowEmptyProfile { get; set; }

		/// <summary>
		/// Builds a fresh session. The user state comes first because SetCaches reads the instance
		/// numbers and core tables through it. The caches are then chosen with no user code, and
		/// the translator is created from the global data and switched to the process's current
		/// culture.
		/// </summary>
		public CoreStateBase(ICoreTables coreTables)
		{
			_userState = new UserStateBase(coreTables);
			SetCaches(null);

			Translator = new Translator(coreTables.GlobalData);
			Translator.SetCulture(Cultures.Current);
		}

		/// <summary>
		/// Copies a peer session by constructing a new UserStateBase and a new Translator from the
		/// peer's, then replaying the peer's user and profile codes through SetUserAndProfile,
		/// which also picks this copy's cache objects. A null peer returns early and leaves the
		/// user state and translator unassigned.
		/// </summary>
		public CoreStateBase([NotNull] CoreStateBase peer)
		{
			if (peer == null)
				return; // to keep code analysis tools happy
			_userState = peer._userState == null ? null : new UserStateBase(peer._userState);
			string reason;
			SetUserAndProfile(peer.UserCode, peer.ProfileCode, out reason);
			Translator = peer.Translator == null ? null : new Translator(peer.Translator);
		}

		/// <summary>
		/// Static, so every CoreStateBase in the process takes the same lock while it looks up its
		/// two cache objects, and two sessions never interleave those lookups.
		/// </summary>
		private static readonly object _syncRoot = new object();

		/// <summary>
		/// Refreshes the user state's caches for userCode first, because the base instance and
		/// instance numbers read inside the lock come from the user state. Only then does it fetch
		/// the matching base-instance and instance caches. Every later lazy load writes into
		/// whichever cache objects were chosen here.
		/// </summary>
		private void SetCaches(string userCode)
		{
			_userState.SetCaches(userCode);

			lock (_syncRoot) // when a view loads it could be setting the identity at the same time we're caching it
			{
				_baseInstanceCache = GlobalBaseInstanceCaches.Get(Identity, _userState.BaseInstance);
				_instanceCache = GlobalInstanceCaches.Get(Identity, _userState.Instance);
			}
		}

		/// <summary>
		/// Being virtual, this lets a subclass return a copy of its own type.
		/// ChangeProfileAsCopyAsync and ProfilesWithAvailable cast the result to ICoreState and
		/// change that copy's profile instead of this state's.
		/// </summary>
		public virtual IBaseState ConstructICopy()
		{
			return new CoreStateBase(this);
		}

		/// <summary>
		/// Holds the instance settings and XC options documents with their original copies. It is
		/// replaced whenever SetCaches, Deserialize or SetInstanceCacheDirect runs, so a reference
		/// read from it can belong to a cache this state no longer uses after a user or profile
		/// change.
		/// </summary>
		private InstanceCache _instanceCache;
		/// <summary>
		/// Holds the phase hash, currency info and company-type profiles, fetched by identity and
		/// base instance. The lazy properties below read and fill whatever object is current here.
		/// </summary>
		private BaseInstanceCache _baseInstanceCache;

		/// <summary>
		/// Assigned only by the constructors. The pass-through properties below and every save,
		/// reset and serialize call go through it.
		/// </summary>
		private readonly UserStateBase _userState;

		public ApplicationEnum Application { get { return _userState.Application; } }

		public bool IsRemote { get { return _userState.IsRemote; } set { _userState.IsRemote = value; } }
		public int Instance { get { return _userState.Instance; } }

		public void SetInstance(int instance)
		{
			_userState.SetInstance(instance);
		}

		public int BaseInstance { get { return _userState.BaseInstance; } }

		public void SetBaseInstance(int baseInstance)
		{
			_userState.SetBaseInstance(baseInstance);
		}

		public BuildProductEnum InstanceProduct { get { return _userState.InstanceProduct; } }

		public InstanceType InstanceType { get { return _userState.InstanceType; } }
		/// <summary>
		/// True only when the build is an online client or online server and the instance type is
		/// XCO. Any offline build gives false whatever the instance type.
		/// </summary>
		public bool IsXactContentsOnline => (BuildType.Online == BuildOnlineEnum.OnlineClient || BuildType.Online == BuildOnlineEnum.OnlineServer) && InstanceType == InstanceType.XCO;
		/// <summary>
		/// True for the base instance value -800 or for the Global product. IsLanguageAvailable
		/// uses it as the only test for the eight languages that have no approval feature, such as
		/// de-DE or pt-BR.
		/// </summary>
		public bool IsGlobalVersion => BaseInstance == -800 || BuildProductEnum.Global == InstanceProduct;

		public UserStateBase UserStateBase { get { return _userState; } }
		public string UserCode { get { return _userState.UserCode; } }

		public ICoreTables CoreTables => _userState.CoreTables;
		public virtual ITableManagerCollection TableManagerCollection => CoreTables.TableManagerCollection;

		/// <summary>
		/// Identity comes from the core tables and is the first half of every cache key used in
		/// SetCaches.
		/// </summary>
		public string Identity { get { return CoreTables.Identity; } }

		/// <summary>
		/// Stored on CoreTables rather than in this class, so SetUserAndProfile changes it by
		/// writing CoreTables.ProfileCode.
		/// </summary>
		public string ProfileCode { get { return CoreTables.ProfileCode; } }

		/// <summary>
		/// Root folder for profile-less violation records, chosen once per process. Null means not
		/// chosen yet, and a non-empty path is reused on every call. An empty string means no
		/// folder could be made, so later calls return without writing.
		/// </summary>
		private static string _profileLessPath;
		/// <summary>
		/// Created with the core tables on first read and then kept for this state's lifetime. A
		/// profile change does not replace it, and ClearFeatures only resets its features cache.
		/// </summary>
		public FeatureMethods FeatureMethods => _featureMethods ?? (_featureMethods = new FeatureMethods(CoreTables));

		private LanguageMethods _languageMethods;
		private FeatureMethods _featureMethods;

		#region BaseInstanceCache (DB interaction) and items that persist between changes to InstanceCache (when session instance changes) among a group of installs with the same instance id and base instance

		/// <summary>
		///  create, populate and cache a PhaseHash if necessary, and return the cached value
		/// </summary>
		public PhaseHash PhaseHash
		{
			get
			{
				// Loads on first read into the current base-instance cache. An empty phase list
				// still yields a non-null hash, so an empty load is not retried until that field
				// is null again.
				if (_baseInstanceCache._phaseHash == null)
					LoadPhaseHash();
				return _baseInstanceCache._phaseHash;
			}
			// Writes straight into the current base-instance cache, so the value stays with that
			// cache object when SetCaches picks another. Assigning null makes the next read call
			// LoadPhaseHash.
			set { _baseInstanceCache._phaseHash = value; }
		}

		/// <summary>
		/// Created on first read with a reference to this state and then reused, like
		/// FeatureMethods.
		/// </summary>
		public LanguageMethods LanguageMethods => _languageMethods ?? (_languageMethods = new LanguageMethods(this));

		public CompanyTypeEnum CompanyType { get { return _userState.CompanyType; } }

		public InstallTypeEnum InstallType { get { return _userState.InstallType; } }

		public TestablePrivileges<PrivilegeEnum> TestablePrivileges { get { return _userState.TestablePrivileges; } }

		public PostalTimeZonesDoc PostalTimeZones { get { return _userState.PostalTimeZones; } }

		public InappropriateWordsDoc InappropriateWords { get { return _userState.InappropriateWords; } }

		public ChangesEstimateTotalCollectionDoc ChangesEstimateTotalCollection { get { return _userState.ChangesEstimateTotalCollection; } }

		public SecurityMasterDoc SecurityMasterDoc { get { return _userState.SecurityMasterDoc; } }

		public UserRecord UserRecord { get { return _userState.UserRecord; } }
		public long UserXid => _userState.UserXid;

		public SmartListsDoc SmartListsDoc { get { return _userState.SmartListsDoc; } }

		public LastUsedProjectsDoc LastUsedProjectsDoc { get { return _userState.LastUsedProjectsDoc; } }

		public UserLastUsedDoc UserLastUsed { get { return _userState.UserLastUsedDoc; } }

		public XcoSmartListsDoc XcoCcSmartListsDoc { get { return _userState.XcoCcSmartListsDoc; } set { _userState.XcoCcSmartListsDoc = value; } }

		public XcoSmartListsDoc XcoEwSmartListsDoc { get { return _userState.XcoEwSmartListsDoc; } set { _userState.XcoEwSmartListsDoc = value; } }

		[NotNull]
		public XCSearchOptionsDoc XCSearchOptions { get { return _userState.XCSearchOptions; } }

		public DialogsDoc DialogsDoc { get { return _userState.DialogsDoc; } }

		public SL2sDoc SL2sDoc { get { return _userState.SL2sDoc; } }

		public UsageCounts UsageCounts { get { return _userState.UsageCounts; } }

		public InstanceSettingsDoc InstanceSettings
		{
			get
			{
				// A null document in the instance cache triggers LoadInstanceSettingsDoc. That
				// method hands CacheBase.LoadXactDoc a getter for the stored document and a
				// factory for an empty default.
				if (_instanceCache._instanceSettingsDoc == null)
					LoadInstanceSettingsDoc();
				return _instanceCache._instanceSettingsDoc;
			}
		}

		public XCOptionsDoc XCOptions
		{
			get
			{
				// Same lazy pattern as InstanceSettings, backed by the options document in the
				// instance cache and its own loader.
				if (_instanceCache._xcOptionsDoc == null)
					LoadXCOptionsDoc();
				return _instanceCache._xcOptionsDoc;
			}
		}

		public CompanyTypeProfiles CompanyTypeProfiles
		{
			get
			{
				// Loaded once per base-instance cache. The map is built even when no profile
				// records can be read, so OwnedProfiles and PreLoadCoreDocs see a non-null value
				// afterwards.
				if (_baseInstanceCache._companyTypeProfiles == null)
					LoadCompanyTypeProfiles();
				return _baseInstanceCache._companyTypeProfiles;
			}
		}

		public SysDictionary<string> OwnedProfiles
		{
			get
			{
				SysDictionary<string> profiles;
				// Looks up the profiles owned by this session's company type. A missing key or a
				// null entry both give a new empty dictionary; for example, a company type with no
				// owned profiles returns Count 0, which XferPublish tests. Items added to that
				// returned empty dictionary are not stored anywhere.
				return CompanyTypeProfiles.TryGetValue((int)(CompanyType), out profiles) ? (profiles ?? new SysDictionary<string>()) : new SysDictionary<string>();
			}
		}

		public CurrencyInfoDoc CurrencyInfo
		{
			get
			{
				// Loads when absent. LoadCurrencyInfo always stores a document before reading the
				// database, so this getter returns a document even when nothing is stored.
				if (_baseInstanceCache._currencyInfo == null)
					LoadCurrencyInfo();
				return _baseInstanceCache._currencyInfo;
			}
		}

		private static bool? _solveLioIsCanadianView;

		private static bool? _solveLioIsAdminView;

		/// <summary>
		/// Written after 243's CoreStateBase. Only the SolveLio company type is restricted: its view file
		/// shows all countries, its Canada file Canada, and without either it sees the US; every other company
		/// type sees all countries (None, no filter). The file checks run once per process.
		/// </summary>
		public Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum CountryFilterType
		{
			get
			{
				if (CompanyType == CompanyTypeEnum.SolveLio)
				{
					if (!_solveLioIsCanadianView.HasValue)
						_solveLioIsCanadianView = System.IO.File.Exists(@"C:\program files\quanedor_XW\Quanedor.txt");
					if (!_solveLioIsAdminView.HasValue)
						_solveLioIsAdminView = System.IO.File.Exists(@"C:\program files\quanedor_XW\viewall.txt");

					// The admin-view file is tested before the Canadian one, so with both files
					// present the result is None, not Canada.
					if (_solveLioIsAdminView.Value)
						return Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum.None;
					if (_solveLioIsCanadianView.Value)
						return Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum.Canada;
					return Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum.US;
				}
				return Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum.None;
			}
		}

		#endregion

		public string GenericMILText { get { return _userState.GenericMILText; } }

		public void GenericMILTextAsync(Action<string> OnComplete)
		{
			_userState.GenericMILTextAsync(OnComplete);
		}

		/// <summary>
		/// Remote-client-server mode lets AutoUpload turn on even for workstation or SolveLio
		/// installs; see the AutoUpload case.
		/// </summary>
		public bool IsRemoteClientServer => _userState.IsRemoteClientServer;

		/// <summary>
		/// indicates whether the Client Server is in a demo mode
		/// </summary>
		private bool IsDemo => OnKeyCode((int)Keys.IsDemo);

		/// <summary>
		/// indicates whether the login has valuations
		/// </summary>
		public bool HasValuations { get { return _userState.HasValuations; } }

		/// <summary>
		/// Decided by BuildType from the instance product. Many IsAvailable rules negate it, so
		/// remodeler builds lose most claim-related fields, while a few fields such as ClientName
		/// and Divisions appear only for it.
		/// </summary>
		private bool IsRemodelerProduct => BuildType.IsRemodeler(InstanceProduct);

		#region code to load and save Instance Settings Doc

		/// <summary>
		/// Returns the stored instance settings document, or null when InstanceData.Get reports
		/// failure. CacheBase.LoadXactDoc receives this method as its source.
		/// </summary>
		private XactDoc GetInstanceSettingsDoc()
		{
			XactDoc doc;
			if (CoreTables.InstanceData.Get(InstanceDataType.InstanceSettings, out doc))
				return doc;
			return null;
		}

		/// <summary>
		/// A fresh empty document, used by LoadXactDoc as the fallback when no document is stored.
		/// </summary>
		private static InstanceSettingsDoc GetDefaultInstanceSettingsDoc()
		{
			return new InstanceSettingsDoc();
		}

		/// <summary>
		/// Writes whatever document currently sits in the instance cache, not a parameter.
		/// SaveXactDoc receives this method as the delegate that performs the write.
		/// </summary>
		private bool AddOrUpdateInstanceSettingsDoc()
		{
			return CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.InstanceSettings, _instanceCache._instanceSettingsDoc);
		}

		/// <summary>
		/// Fills both the working document and its original copy by ref. SaveInstanceSettingsDoc
		/// later hands that original copy to SaveXactDoc, also by ref.
		/// </summary>
		private void LoadInstanceSettingsDoc()
		{
			CacheBase.LoadXactDoc(GetInstanceSettingsDoc, GetDefaultInstanceSettingsDoc, ref _instanceCache._instanceSettingsDoc, ref _instanceCache._origInstanceSettingsDoc);
		}

		/// <summary>
		/// Passes the working document, its original copy, the write delegate and a label naming
		/// the document to SaveXactDoc, and returns its result and reason.
		/// </summary>
		private bool SaveInstanceSettingsDoc(out string reason)
		{
			return CacheBase.SaveXactDoc(_instanceCache._instanceSettingsDoc, ref _instanceCache._origInstanceSettingsDoc, AddOrUpdateInstanceSettingsDoc, "Instance Settings Doc", out reason);
		}

		#endregion

		#region code to load and save XC Options Doc

		/// <summary>
		/// Same load and save pattern as the instance settings region, keyed by
		/// InstanceDataType.XactContentsOptions. Unlike that region, the save method here is public
		/// as well as being called from Save.
		/// </summary>
		private XactDoc GetXCOptionsDoc()
		{
			XactDoc doc;
			if (CoreTables.InstanceData.Get(InstanceDataType.XactContentsOptions, out doc))
				return doc;
			return null;
		}

		private static XCOptionsDoc GetDefaultXCOptionsDoc()
		{
			return new XCOptionsDoc();
		}

		private bool AddOrUpdateXCOptionsDoc()
		{
			return CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.XactContentsOptions, _instanceCache._xcOptionsDoc);
		}

		private void LoadXCOptionsDoc()
		{
			CacheBase.LoadXactDoc(GetXCOptionsDoc, GetDefaultXCOptionsDoc, ref _instanceCache._xcOptionsDoc, ref _instanceCache._origXCOptionsDoc);
		}

		public bool SaveXCOptionsDoc(out string reason)
		{
			return CacheBase.SaveXactDoc(_instanceCache._xcOptionsDoc, ref _instanceCache._origXCOptionsDoc, AddOrUpdateXCOptionsDoc, "XC Options Doc", out reason);
		}

		#endregion

		/// <summary>
		/// The XCO smart-list and search-option saves belong to the user state. This class only
		/// forwards them and returns the user state's result and reason.
		/// </summary>
		public bool SaveXcoCcSmartListsDoc(out string reason)
		{
			return _userState.SaveXcoCcSmartListsDoc(out reason);
		}

		public bool SaveXcoEwSmartListsDoc(out string reason)
		{
			return _userState.SaveXcoEwSmartListsDoc(out reason);
		}

		public bool SaveXCSearchOptionsDoc(out string reason)
		{
			return _userState.SaveXCSearchOptionsDoc(out reason);
		}

		[NotNull]
		public string GetXactNetAddress(out bool isTemporary)
		{
			// A null address from the ini record becomes an empty string, so callers can test
			// Length without a null check. isTemporary is whatever the ini record reports.
			return IniFileRecord.GetXactNetAddress(CoreTables, out isTemporary) ?? string.Empty;
		}

		public bool SaveUserRecord(out string reason)
		{
			return _userState.SaveUserRecord(out reason);
		}

		private static bool SaveFeatures(out string reason)
		{
			reason = null;
			return true;
		}

		/// <summary>
		/// Rebuilds the map from company type to the profile codes that list it as an owner, then
		/// replaces the cached map as a whole.
		/// </summary>
		protected void LoadCompanyTypeProfiles()
		{
			// key is Company Type, data is a list of Profiles that may be selected in the System Setup page
			var companyTypeProfiles = new CompanyTypeProfiles();
			List<ProfileRecord> recs;
			// Only Jalterel profile records are read. If GetRecs fails, the empty map is still
			// cached, so the lazy getter does not retry until that field is null again.
			if (CoreTables.Profile.GetRecs(ApplicationEnum.Jalterel, true, out recs))
			{
				foreach (var rec in recs)
				{
					// Records with no code or no profile document are skipped, so they never
					// appear as owned profiles.
					if ((rec.Code != null) && (rec.ProfileDoc != null))
					{
						// A profile listing several owner types is added under each one. For
						// example, code "7A" with owners 3 and 5 gives {3: [7A], 5: [7A]}.
						foreach (var companyType in rec.ProfileDoc.OwnerCompanyTypes)
						{
							SysDictionary<string> profiles;
							if (!companyTypeProfiles.TryGetValue(companyType, out profiles))
							{
								profiles = new SysDictionary<string>();
								companyTypeProfiles.Add(companyType, profiles);
							}
							// AddIfNotExists keeps each code once per company type, even if two
							// records carry the same code.
							profiles.AddIfNotExists(rec.Code);
						}
					}
				}
			}

			_baseInstanceCache._companyTypeProfiles = companyTypeProfiles;
		}

		protected void LoadCurrencyInfo()
		{
			// [2a base cache preloading]
			_baseInstanceCache._currencyInfo = new CurrencyInfoDoc(); // this way, we have a cached empty one even if the DB value was null
			XactDoc doc;

			// CloneReferenceFrom fills the cached document from the stored one. When the read
			// fails or the stored document is null, the empty document created above stays cached.
			if (CoreTables.GlobalData.Get(GlobalDataType.CurrencyInfo, out doc) && (doc != null))
				_baseInstanceCache._currencyInfo.CloneReferenceFrom(doc);
		}

		protected void LoadPhaseHash()
		{
			PhaseHash phaseHash = new PhaseHash();
			// A null list leaves an empty hash, which is still cached as loaded.
			List<PhaseSelectionItem> phaseSelections = CoreTables.Phase.GetSelectionItems(true, false);
			if (phaseSelections != null)
			{
				foreach (var rec in phaseSelections)
				{
					// The first selection item for a phase wins, and a later duplicate with
					// another description or predecessor list is ignored. For example, phase A
					// listed first as "Demo" and then as "Frame" keeps "Demo".
					if (!phaseHash.ContainsKey(rec.Phase))
						phaseHash.Add(rec.Phase, new PhaseItem(rec.Phase, rec.Description, rec.Predecessors));
				}
			}

			_baseInstanceCache._phaseHash = phaseHash;
		}

		#region caching for Save/Reset and Serialize/Deserialize

		/// <summary>
		/// Save, note: preloads BaseInstanceCache
		/// </summary>
		public virtual bool Save(out string reason)
		{
			// Saves user and profile data and leaves the caches loaded afterwards.
			return Save(true, true, false, out reason);
		}

		/// <summary>
		/// Save, note: preloads BaseInstanceCache
		/// </summary>
		public virtual bool Save(bool userData, bool profileData, bool clearAfterSave, out string reason)
		{
			// Passed by ref to each TrySave together with reason, and returned at the end as the
			// combined outcome of the instance-level saves.
			var allSaved = true;
			// A failing user save returns false at once, so the instance settings and XC options
			// are not saved and no reset happens.
			if (!_userState.Save(userData, clearAfterSave, out reason))
				return false;
			// The profile step is added only when profileData is set. The instance settings and XC
			// options saves run in every call that gets past the user save.
			if (profileData)
				UserStateBase.TrySave(SaveFeatures, ref allSaved, ref reason);
			UserStateBase.TrySave(SaveInstanceSettingsDoc, ref allSaved, ref reason);
			UserStateBase.TrySave(SaveXCOptionsDoc, ref allSaved, ref reason);
			// Reset runs only after all save attempts, so a clearing save resets the caches even
			// when one of the instance-level saves reported failure.
			if (clearAfterSave)
				Reset(userData, profileData);
			return allSaved;
		}

		public virtual void Reset(bool userData, bool profileData)
		{
			// Resets the base-instance cache, then the instance cache, then the user state with
			// userData. The lazy getters above load again on their next read if these resets leave
			// their fields null.
			_baseInstanceCache.Reset();
			_instanceCache.Reset();
			_userState.Reset(userData);
		}

		/// <summary>
		/// The user state's full reset runs before the cache resets. Reset(true, true) then also
		/// calls _userState.Reset(true) after ResetAll.
		/// </summary>
		public virtual void ResetAll()
		{
			_userState.ResetAll();
			Reset(true, true);
		}

		/// <summary>
		/// PreLoad things known to be cached a lot, typically because of CoreState SetState()
		/// </summary>
		private void PreLoadCoreDocs()
		{
			// these need to be loaded first - they are checked by IsAvailable()
			// HACK: if profile availability was up to date when it's used this would be a no-op
			if (_baseInstanceCache._companyTypeProfiles == null)
				LoadCompanyTypeProfiles();

			// Each loader runs only for a field that is still null, so calling this twice does not
			// reload anything already cached.
			if (_baseInstanceCache._currencyInfo == null)
				LoadCurrencyInfo();
			if (_baseInstanceCache._phaseHash == null)
				LoadPhaseHash();
			if (_instanceCache._instanceSettingsDoc == null)
				LoadInstanceSettingsDoc();
			if (_instanceCache._xcOptionsDoc == null)
				LoadXCOptionsDoc();
		}

		public virtual void Serialize(Dictionary<string, object> properties, SerializeFlags flags)
		{
			// With LoadAllData, every lazily loaded document is read first, so the caches hold all
			// of them when they are serialized below.
			if (SysMath.IsFlagOn((uint)flags, (uint)SerializeFlags.LoadAllData))
				PreLoadCoreDocs(); // preload as much as possible, before serializing

			// Writes the user state first, then the base-instance cache, then the instance cache
			// into the same dictionary. Deserialize reads them back in the same order.
			_userState.Serialize(properties, flags);
			_baseInstanceCache.Serialize(properties, flags);
			_instanceCache.Serialize(properties, flags);
		}

		public virtual void Deserialize(Dictionary<string, object> properties, DeserializeFlags flags)
		{
			// The user state is restored first. The cache keys are then read from the same
			// properties, not from the restored user state.
			_userState.Deserialize(properties, flags);
			// get the caches
			int baseInstance;
			string identity;
			// Each key is an identity plus an instance number. The cache objects are fetched by
			// that key before their contents are filled, so the state attaches to the caches named
			// in the data rather than those SetCaches would choose.
			BaseInstanceCache.DeserializeKey(properties, out identity, out baseInstance);
			_baseInstanceCache = GlobalBaseInstanceCaches.Get(identity, baseInstance);
			int instance;
			InstanceCache.DeserializeKey(properties, out identity, out instance);
			_instanceCache = GlobalInstanceCaches.Get(identity, instance);

			_baseInstanceCache.Deserialize(properties, flags);
			_instanceCache.Deserialize(properties, flags);
		}

		#endregion

		public bool SetUserAndProfile(string userCode, string profileCode, out string reason)
		{
			// A null user state skips the user change. The profile code is still stored, and
			// SetCaches then runs.
			if (_userState != null)
				_userState.SetUser(userCode);

			// Stored before SetCaches, so the user state's cache refresh and the cache lookup both
			// run after the new profile is in place.
			CoreTables.ProfileCode = profileCode;

			SetCaches(userCode);
			// Always reports success with a null reason. Unless a subclass overrides them,
			// ChangeUser, ChangeProfile and the profile loops below therefore treat every change
			// as accepted.
			reason = null;
			return true;
		}

		public bool SaveUsageCounts(out string reason)
		{
			return _userState.SaveUsageCounts(out reason);
		}

		// Saves the user's last-used document (the dashboard's preferences save the project list's name column).
		public bool SaveUserLastUsedDoc(out string reason)
		{
			return _userState.SaveUserLastUsedDoc(out reason);
		}

		public bool SaveInstanceSettings(out string reason)
		{
			// Public entry for the otherwise private instance settings save. It does not save the
			// XC options document.
			return SaveInstanceSettingsDoc(out reason);
		}

		public virtual bool ChangeProfile(string profileCode, out string reason)
		{
			// Keeps the current user code and swaps only the profile. Both caches are reselected
			// as part of the change.
			return SetUserAndProfile(UserCode, profileCode, out reason);
		}

		public virtual bool ChangeUser(string userCode, out string reason)
		{
			// Keeps the current profile code and swaps only the user, with the same cache
			// reselection.
			return SetUserAndProfile(userCode, ProfileCode, out reason);
		}

		/// <summary>
		/// Runs perfectly similar to ChangeProfile() except that the changed state
		/// will be passed in the parameter rather than affecting "this".
		/// </summary>
		public virtual void ChangeProfileAsCopyAsync(string profileCode, Action<ICoreState, string> OnComplete)
		{
			String reason;
			// The copy is made before the profile change, so the change is applied to the copy.
			// The callback runs on the calling thread before this method returns.
			var newState = ConstructICopy() as ICoreState; // HACK: should return ICoreState, maybe even ICoreState<T>
			newState.ChangeProfile(profileCode, out reason);
			if (OnComplete != null)
				OnComplete(newState, reason);
		}

		public virtual void ChangeProfileAsync(string profileCode, Action<string> OnComplete)
		{
			String reason;
			// Runs on the calling thread. The callback receives the reason from ChangeProfile,
			// which this class sets to null.
			ChangeProfile(profileCode, out reason); // this will invalidate caches
			if (OnComplete != null)
				OnComplete(reason);
		}

		public virtual void ChangeUserAsync(string userCode, Action<string> OnComplete)
		{
			String reason;
			// Same synchronous pattern as ChangeProfileAsync, but for a user change.
			ChangeUser(userCode, out reason); // this will invalidate caches
			if (OnComplete != null)
				OnComplete(reason);
		}

		/// <summary>
		/// List the Core and Profile-level Price List names IF there are conflicts
		/// </summary>
		/// <param name="OnComplete">List of duplicated Price List names complete handler</param>
		public void GetDuplicatePLProfileNamesAsync(Action<ObservableCollection<string>> OnComplete)
		{
		}

		public bool GetZipCodeRecord(CountryType country, string zipCode, out XEZipCodeRecord zipCodeRec)
		{
			return _userState.GetZipCodeRecord(country, zipCode, out zipCodeRec);
		}

		/// <summary>
		/// Runs the lookup synchronously and reports its result and record through the callback. A
		/// null callback still performs the lookup.
		/// </summary>
		public void GetZipCodeRecordAsync(CountryType country, string zipCode, Action<bool, XEZipCodeRecord> onComplete)
		{
			XEZipCodeRecord zipCodeRec;
			bool ok = GetZipCodeRecord(country, zipCode, out zipCodeRec);
			if (onComplete != null)
				onComplete(ok, zipCodeRec);
		}

		public XEZipCodeData GetCountryZipData(CountryType country)
		{
			return _userState.GetCountryZipData(country);
		}

		public void ClearUserRecord()
		{
			_userState.ClearUserRecord();
		}

		public virtual void ClearWindowPositions()
		{
			_userState.ClearWindowPositions();
		}

		public void ClearInstanceSettingsDoc()
		{
			_instanceCache.SetInstanceSettingsDoc(null);
		}

		public void ClearCompanyType()
		{
			_userState.ClearCompanyType();
		}

		public void ClearInstallType()
		{
			_userState.ClearInstallType();
		}

		public void ClearPostalTimeZones()
		{
			_userState.ClearPostalTimeZones();
		}

		public void ClearFeatures()
		{
			// Resets the features cache of the existing FeatureMethods object instead of replacing
			// that object.
			FeatureMethods.ResetFeaturesCache();
		}

		public void ClearXEZipCodes()
		{
			_userState.ClearXEZipCodes();
		}

		public bool MoveLicensesBetweenInstalls(string previousDataPath, string previousDataStoredVersion, bool toPrevious, bool replace, out string reason)
		{
			return _userState.MoveLicensesBetweenInstalls(previousDataPath, previousDataStoredVersion, toPrevious, replace, out reason);
		}

		/// <summary>
		/// Decided only by the company type, with no profile or privilege input. Many IsAvailable
		/// cases branch on it.
		/// </summary>
		private bool IsSolveLioStaff { get { return CompanyType == CompanyTypeEnum.SolveLio; } }
		private bool IsTorleZa
		{
			get
			{
				// True for either of the two TorleZa company types, or for profile code "8E"
				// compared case-insensitively under the current culture, so "8e" also counts.
				// IRMSInstalled uses this to skip its registry probe.
				return (CompanyType == CompanyTypeEnum.TorleZa__Berry_Corr_Home_Svcs) ||
						(CompanyType == CompanyTypeEnum.TorleZa__Berry_Contents_Clms_Service_Center) ||
						(string.Compare(ProfileCode, "8E", StringComparison.CurrentCultureIgnoreCase) == 0);
			}
		}

		#region Translation

		/// <summary>
		/// The setter is protected. The copy constructor leaves this null when the peer's
		/// translator is null.
		/// </summary>
		public Translator Translator { get; protected set; }

		public string CultureCode
		{
			get
			{
				return Translator.Culture;
			}
			set
			{
				// A null value or the current culture is ignored, so setting "fr-CA" twice calls
				// SetCulture only once.
				if (value != CultureCode && value != null)
					Translator.SetCulture(value);
			}
		}

		#endregion

		/// <summary>
		/// Returns true when the code is non-empty. Otherwise it records a violation named by
		/// subject and returns false. HasFeature and IsProfileOwner ignore the result and carry on,
		/// so for them the call only leaves a record.
		/// </summary>
		public static bool CheckProfile([CanBeNull] string profileCode, [NotNull] string subject)
		{
			var check = false; // ;A profileless App has no checks they have no profiles so they are not breaking any rules 

			var result = check || !string.IsNullOrEmpty(profileCode);
			if (!result)
				RecordProfileLessViolation(subject);

			return result;
		}

		/// <summary>
		/// In offline builds only, writes a marker tree under baseFolder for the current call path.
		/// The tree holds a folder per subject and stack CRC containing the call stack, then a
		/// folder per executable version, then an empty file per OS user. Online builds return
		/// without touching the file system.
		/// </summary>
		public static void RecordViolation(string baseFolder, string subject)
		{
			if (BuildType.Online == BuildOnlineEnum.NotOnline)
			{
				// The shared folder is used when it exists. Otherwise a folder under Paths.LogPath
				// is used and created if needed, and any failure there empties the path, which
				// ends the method.
				var initialFolder = @"\\fileserver.example\Common\" + baseFolder;
				if (!Directory.Exists(initialFolder))
				{
					try
					{
						initialFolder = Path.Combine(Paths.LogPath, baseFolder);
						if (!Directory.Exists(initialFolder))
							Directory.CreateDirectory(initialFolder);
					}
					catch
					{
						initialFolder = string.Empty;
					}
				}
				if (string.IsNullOrEmpty(initialFolder))
					return;

				try
				{
					// The CRC of the whole stack trace names the folder, so each distinct call
					// path gets its own folder. For example, subject "HasFeature(X)" with CRC 4711
					// becomes "HasFeature(X) [4711]".
					var callstack = new StackTrace().ToString();
					var crc = CRCClass.GetCRC(callstack, 0);
					var folder = string.Format("{0} [{1}]", subject, crc);

					// A folder of the same name under _Fixed_ marks that call path as handled, and
					// nothing more is written for it.
					var fixesFolder = Path.Combine(Path.Combine(initialFolder, "_Fixed_"), folder);
					if (Directory.Exists(fixesFolder))
						return;

					initialFolder = Path.Combine(initialFolder, folder);
					// The call stack file is written only when the folder is first created, so
					// repeats from the same path keep the first copy.
					if (!Directory.Exists(initialFolder))
					{
						Directory.CreateDirectory(initialFolder);
						File.WriteAllText(Path.Combine(initialFolder, "Call Stack.txt"), callstack);
					}

					// The version folder uses the file version of a fixed executable name in the
					// executing assembly's folder. If that file cannot be read, the catch below
					// ends the method quietly.
					var exePath = Path.Combine(Paths.ExecutingAssemblyPath, "x.exe");
					var versionInfo = FileVersionInfo.GetVersionInfo(exePath);
					var version = versionInfo.FileVersion;

					initialFolder = Path.Combine(initialFolder, version);
					SysFile.CreateDirectoryIfNotExist(initialFolder, true);

					var user = ApplicationData.OSUser;
					initialFolder = Path.Combine(initialFolder, user);
					// The last path element is an empty file named after the OS user, so each user
					// shows up once per version. The existence check keeps repeats from rewriting
					// it.
					if (!File.Exists(initialFolder))
						File.WriteAllText(initialFolder, string.Empty);
				}
				catch
				{
					// ignore callstack errors -- not every app environment has an exe file to scan...
				}
			}
		}

		/// <summary>
		/// Uses the same marker layout as RecordViolation under a fixed base folder,
		/// "ProfileLess\Trunk.A" on Windows. Unlike RecordViolation, it runs in every build mode,
		/// remembers its root in _profileLessPath, and uses a fixed folder name instead of a
		/// version when the executable is absent.
		/// </summary>
		private static void RecordProfileLessViolation([NotNull] string subject)
		{
			var baseFolder = Path.Combine("ProfileLess", "Trunk");
			baseFolder = baseFolder + ".A";
			if (_profileLessPath == null)
			{
				// The shared folder is taken only if it already exists. Any exception leaves the
				// path null, so the log folder is tried next.
				try
				{
					var initialFolder = @"\\fileserver.example\Common\" + baseFolder;
					if (Directory.Exists(initialFolder))
						_profileLessPath = initialFolder;
				}
				catch
				{
					_profileLessPath = null;
				}
			}
			if (_profileLessPath == null)
			{
				try
				{
					// The log folder is created if needed and reused on later calls. A failure
					// stores an empty string, which turns recording off for the rest of the
					// process.
					var initialFolder = Path.Combine(Paths.LogPath, baseFolder);
					if (!Directory.Exists(initialFolder))
						Directory.CreateDirectory(initialFolder);

					_profileLessPath = initialFolder;
				}
				catch
				{
					_profileLessPath = string.Empty;
				}
			}
			if (string.IsNullOrEmpty(_profileLessPath))
				return;

			try
			{
				var callstack = new StackTrace().ToString();
				var crc = CRCClass.GetCRC(callstack, 0);
				var folder = string.Format("{0} [{1}]", subject, crc);

				// As in RecordViolation, a matching folder under _Fixed_ stops recording for that
				// call path.
				var fixesFolder = Path.Combine(Path.Combine(_profileLessPath, "_Fixed_"), folder);
				if (Directory.Exists(fixesFolder))
					return;

				var initialFolder = Path.Combine(_profileLessPath, folder);
				if (!Directory.Exists(initialFolder))
				{
					Directory.CreateDirectory(initialFolder);
					File.WriteAllText(Path.Combine(initialFolder, "Call Stack.txt"), callstack);
				}

				var exePath = Path.Combine(Paths.ExecutingAssemblyPath, "x.exe");
				// When the executable file is missing, a fixed literal replaces the version as the
				// folder name, so the method still writes its marker.
				var version = File.Exists(exePath) ? FileVersionInfo.GetVersionInfo(exePath).FileVersion : "Silverlight";
				initialFolder = Path.Combine(initialFolder, version);
				SysFile.CreateDirectoryIfNotExist(initialFolder, true);

				var user = ApplicationData.OSUser;
				initialFolder = Path.Combine(initialFolder, user);
				if (!File.Exists(initialFolder))
					File.WriteAllText(initialFolder, string.Empty);
			}
			catch
			{
				// ignore callstack errors -- not every app environment has an exe file to scan...
			}
		}

		private bool HasFeature(Feature feature)
		{
			// The profile check only records a violation. The answer still comes from the feature
			// set below.
			if (!AllowEmptyProfile)
				CheckProfile(ProfileCode, string.Format("HasFeature({0})", feature));

			var testable = FeatureMethods.TestableFeatures;
			// A missing feature set counts as the feature being off.
			return (testable != null) && testable.FeatureOn(feature);
		}

		private bool FeatureSet(Feature currFeature)
		{
			// An empty or null profile code returns true without calling HasFeature, so no
			// violation is recorded on this path and the feature counts as set.
			return string.IsNullOrEmpty(ProfileCode) || HasFeature(currFeature); // nothing to check here, including IsAvailable(AvialEnum.ProfileLess) above
		}

		private bool OnKeyCode(int id)
		{
			// Keys values are cast to int. The answer comes from the profile methods' check of
			// allowed license key IDs.
			return CoreTables.ProfileMethods.IsIDAllowed(id);
		}

		private bool HasPrivilege(PrivilegeEnum privilege)
		{
			var testable = TestablePrivileges;
			// A missing privilege set counts as having no privilege.
			return (testable != null) && testable.HasPriv(privilege);
		}

		public bool IRMSInstalled()
		{
			// TorleZa states always report IRMS as installed, and the registry is not read.
			if (IsTorleZa)
			{
				// This is a returning client - TFS case 24222.
				// We replaced XactMgr with this LordeVex interface
				// so that we would not have to ship any extra software.
				// All other clients, XactMgr has gone away.
				return true; // since it does not install IRMS reg entries, we just return true - (any code that likes to look for IRMS should jsut be removed now)
			}

			// The first non-TorleZa call probes the registry, and either the classes-root value or
			// the ODBC data source key makes the result true. The result is cached in a static, so
			// later calls from any instance skip the registry, and a registry change takes effect
			// only in a new process.
			if (!_irmsInstalled.HasValue)
			{
				var expectedRegEntry = Registry.GetObject(RegistryRootEnum.ClassesRoot, @"SOFTWARE\PathTech\IRMS", "Feature Level");
				_irmsInstalled = expectedRegEntry != null || Registry.DoesPathExist(RegistryRootEnum.LocalMachine, @"SOFTWARE\ODBC\ODBC.INI\BMSIMS");
			}
			return _irmsInstalled.GetValueOrDefault();
		}

		private static bool SolveLioExtendedPriceListOptions
		{
			get
			{
				// The value must be exactly "1". Any other value, a missing value or a registry
				// error gives false, which is cached for the process. The price-list Visible cases
				// return this only for SolveLio staff or a true override.
				if (!_solveLioExtendedPriceListOptions.HasValue)
				{
					try
					{
						var val = Registry.GetRegistryValue(string.Empty, "ExtendedPriceListOptions");
						_solveLioExtendedPriceListOptions = !string.IsNullOrEmpty(val) && val == "1";
					}
					catch
					{
						// if no registry entry value or if any errors occurred accessing registry entries, just treat it like it's false
						_solveLioExtendedPriceListOptions = false;
					}
				}
				return _solveLioExtendedPriceListOptions.GetValueOrDefault();
			}
		}

		private static bool? _irmsInstalled;
		private static bool? _solveLioExtendedPriceListOptions;

		/// <summary>
		/// Determines if the embedded dictionaries are installed and licensed
		/// </summary>
		public bool IsLanguageAvailable(AvailableEnum avail, bool profileLess)
		{
			// Only es-MX and fr-CA, the two languages with approval features, honour an override
			// here. Each needs its language record and, unless profileLess is set, either the
			// approval feature or an empty profile code.
			switch (avail)
			{
				case AvailableEnum.LangAvailableEsMX:
					return AvailableOverrides.LangAvailableEsMX ??
							(LanguageMethods.RecExists("es-MX") &&
								ProfileOrFeatureIsSet(profileLess, Feature.LangApprovedEsMX));

				case AvailableEnum.LangAvailableFrCA:
					return AvailableOverrides.LangAvailableFrCA ??
							(LanguageMethods.RecExists("fr-CA") &&
								ProfileOrFeatureIsSet(profileLess, Feature.LangApprovedFrCA));

				case AvailableEnum.LangAvailableEnGB:
				case AvailableEnum.LangAvailableDeDE:
				case AvailableEnum.LangAvailableEnAU:
				case AvailableEnum.LangAvailableEnNZ:
				case AvailableEnum.LangAvailableEsES:
				case AvailableEnum.LangAvailableFrFR:
				case AvailableEnum.LangAvailableNlNL:
				case AvailableEnum.LangAvailablePtBR:
					// The eight other languages depend only on IsGlobalVersion, with no record,
					// feature or override check.
					return IsGlobalVersion;
			}
			// Any value that is not a language, for example AvailableEnum.AutoUpload, gives false.
			return false;
		}

		private bool ProfileOrFeatureIsSet(bool profileLess, Feature feature)
		{
			return profileLess || FeatureSet(feature);
		}


		public bool IsLanguageAvailable(string cultureCode, bool profileLess)
		{
			var allowedCultures = Language.GetSpecificCulturesAllowedInProduct(InstanceProduct);
			CultureItem cultureItem = null;

			// Culture keys are matched in upper case, so "en-gb" is looked up as "EN-GB". A null
			// code skips the lookup, leaves cultureItem null and ends in false. A code not allowed
			// in the product returns false at once.
			if (cultureCode != null)
			{
				if (allowedCultures == null || !allowedCultures.TryGetValue(cultureCode.ToUpper(), out cultureItem))
				{
					return false;
				}
			}
			if (cultureItem != null)
			{
				var baseCulture = cultureItem.BaseCulture;
				// US English as a base culture is always available.
				if (string.Compare(baseCulture, SysLang.CULTURE_ENGLISH_US, StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					return true;
				}
				// UK English is available when en-GB itself is; otherwise it is available only as
				// a fallback when no allowed culture with a different base is available. With
				// allowed {EN-GB, FR-FR} outside the Global version, fr-FR fails, so en-GB is
				// available. If EN-US is also allowed, its base passes the US check and en-GB is
				// not.
				if (string.Compare(baseCulture, SysLang.CULTURE_ENGLISH_UK, StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					if (IsLanguageAvailable(AvailableEnum.LangAvailableEnGB, profileLess))
					{
						return true;
					}
					return allowedCultures.Values.Where(otherItem =>
						string.Compare(otherItem.BaseCulture, baseCulture, StringComparison.InvariantCultureIgnoreCase) != 0)
						.All(otherItem => !IsLanguageAvailable(otherItem.BaseCulture, profileLess));
				}
				// Any other base culture is mapped to its AvailableEnum value, and a base with no
				// mapping gives false.
				var langEnumOption = GetLanguageEnumFromCultureCode(baseCulture);
				return langEnumOption != null && IsLanguageAvailable(langEnumOption.Value, profileLess);
			}
			return false;
		}

		/// <summary>
		/// Compares invariantly and case-insensitively against each SysLang constant in turn, and
		/// null or unmatched codes give null. US English has no entry here; IsLanguageAvailable
		/// answers it before reaching this call.
		/// </summary>
		public AvailableEnum? GetLanguageEnumFromCultureCode([CanBeNull] string cultureCode)
		{
			if (string.Compare(cultureCode, SysLang.CULTURE_ENGLISH_UK, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailableEnGB;
			}
			if (string.Compare(cultureCode, SysLang.CULTURE_ENGLISH_AU, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailableEnAU;
			}
			if (string.Compare(cultureCode, SysLang.CULTURE_ENGLISH_NZ, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailableEnNZ;
			}
			if (string.Compare(cultureCode, SysLang.CULTURE_FRENCH_CA, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailableFrCA;
			}
			if (string.Compare(cultureCode, SysLang.CULTURE_FRENCH_FR, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailableFrFR;
			}
			if (string.Compare(cultureCode, SysLang.CULTURE_SPANISH_ES, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailableEsES;
			}
			if (string.Compare(cultureCode, SysLang.CULTURE_SPANISH_MX, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailableEsMX;
			}
			if (string.Compare(cultureCode, SysLang.CULTURE_DUTCH_NL, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailableNlNL;
			}
			if (string.Compare(cultureCode, SysLang.CULTURE_GERMAN_DE, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailableDeDE;
			}
			if (string.Compare(cultureCode, SysLang.CULTURE_PORTUGUESE_BR, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return AvailableEnum.LangAvailablePtBR;
			}
			return null;
		}

		#region private helpers

		/// <summary>
		/// Indicates whether or not the aerial sketch should allow any image to be imported, or 
		/// only license key controlled images.
		/// NOTE: The default (if nothing in DB or the key is not in the include file is no images allowed
		/// </summary>
		private bool IsAerialSketchAllowAnyImage()
		{
			XactDoc doc;
			// Without a stored include/exclude document the answer is false, matching the default
			// in the summary above.
			if (CoreTables.InstanceData.Get(InstanceDataType.AerialSketchAllowAnyImage, out doc) && (doc != null))
			{
				// The stored document is copied into an IncludeExcludesDoc and asked whether the
				// CD key is included. A null CD key is replaced by an empty string before the
				// test.
				var rec = new IncludeExcludesDoc();
				rec.CloneReferenceFrom(doc);

				var cdKey = IniFileRecord.GetCDKey(CoreTables) ?? string.Empty;
				return rec.Include(cdKey, false);
			}
			return false;
		}

		/// <summary>
		/// By purchase, we mean have the profile w/ ID 104, which is the only way we track this
		/// </summary>
		private bool HasPurchasedXactContents()
		{
			// IDs are compared in their ToString form, so the lookup key is the string "104", not
			// a number.
			var result = GetPurchasedMILSuiteIDs(CoreTables).Contains("104");
			return result;
		}

		/// <summary>
		/// Each installed MultiIndustryLater profile record adds its ID as a string, so ID 104
		/// becomes "104", the form HasPurchasedXactContents looks up.
		/// </summary>
		public static SysDictionary<string> GetPurchasedMILSuiteIDs([NotNull] ICoreTables coreTables)
		{
			var ids = new SysDictionary<string>();
			var records = coreTables.GetInstalledProfileRecs(ApplicationEnum.MultiIndustryLater, false, true);
			foreach (var rec in records)
			{
				var id = rec.InstalledProfile.ID.ToString();
				ids.Add(id);
			}
			return ids;
		}

		public static void GetPurchasedMILSuiteIDsAsync([NotNull] ICoreTables coreTables, Action<SysDictionary<string>> onComplete)
		{
			// Builds the same set as GetPurchasedMILSuiteIDs, but inside the callback. Null
			// records give an empty set, and with a null onComplete the result is dropped.
			coreTables.GetInstalledProfileRecsAsync(ApplicationEnum.MultiIndustryLater, false, true, false, records =>
			{
				var ids = new SysDictionary<string>();
				if (records != null)
				{
					foreach (var id in records.Select(rec => rec.InstalledProfile.ID.ToString()))
					{
						ids.Add(id);
					}
				}
				if (onComplete != null)
					onComplete(ids);
			});
		}

		/// <summary>
		/// Returns the installed MultiIndustryLater profile codes as decimals; for example, code
		/// "12" becomes 12m. A null table set gives an empty list, and a code that is not a number
		/// makes Convert.ToDecimal throw.
		/// </summary>
		public static List<decimal> GetInstalledMIL(ICoreTables coreTables)
		{
			var ids = new List<decimal>();
			if (coreTables != null)
			{
				var records = coreTables.GetInstalledProfileRecs(ApplicationEnum.MultiIndustryLater, false, true);
				ids.AddRange(records.Select((rec) => Convert.ToDecimal(rec.Profile.Code)));
			}
			return ids;
		}

		public static void GetInstalledMILAsync(ICoreTables coreTables, Action<List<decimal>> OnComplete)
		{
			// The list is filled inside the records callback and passed to OnComplete there. Null
			// records leave it empty.
			var installedMIL = new List<decimal>();
			if (coreTables != null)
			{
				coreTables.GetInstalledProfileRecsAsync(ApplicationEnum.MultiIndustryLater, false, true,
					recs =>
					{
						if (recs != null)
						{
							installedMIL.AddRange(recs.Select(rec => Convert.ToDecimal(rec.Profile.Code)));
						}
						OnComplete(installedMIL);
					});
			}
		}

		/// <summary>
		/// True when this session's company type is one of the owner company types in the profile's
		/// testable features. For example, owners [3, 12] with company type 12 give true.
		/// </summary>
		internal bool IsProfileOwner()
		{
			if (!AllowEmptyProfile)
				CheckProfile(ProfileCode, string.Format("IsProfileOwner"));

			var testable = FeatureMethods.TestableFeatures;
			var companyTypes = testable.CompanyTypes;
			if (companyTypes == null || companyTypes.Length == 0) // should not happen; just preparing for the unlikely event that the profile doc disappeared
				return false;
			return companyTypes.Any(companyType => (companyType == (int)(CompanyType)));
		}

		/// <summary>
		/// Note: all the code that uses this returns exactly the same thing if the profile is empty as it would if it checked the feature.
		/// the profile check has been added to prove otherwise
		/// </summary>
		[NotNull]
		internal static List<MsrProviderDoc> GetRoofProviders([CanBeNull] ObservableCollection<InstanceDataSelectionItem> items,
				[CanBeNull] TestableFeatures installedFeatures, int companyType, [CanBeNull] SysDictionary<int> installedSuiteIDs,
				[CanBeNull] SysDictionary<string> installedProfiles, out MsrProviderDoc defaultProvider)
		{
			// Filters the stored provider documents down to those that pass every check and
			// returns them sorted by Order, reporting the primary one through defaultProvider.
			// Null items give an empty list and a null default.
			defaultProvider = null;
			var providerCodes = new List<MsrProviderDoc>();
			if (items == null)
				return providerCodes;

			foreach (var item in items)
			{
				MsrProviderDoc doc;
				// Null items, and items with no document, are skipped before any provider document
				// is built.
				if ((item != null) && (item.Doc != null))
				{
					doc = new MsrProviderDoc();
					// A provider is kept only if its document copies, has both a code and a name,
					// passes its CRC test, and matches the installed suite IDs, features, company
					// type and profiles. The checks short-circuit in that order.
					if (doc.CloneReferenceFrom(item.Doc) && !string.IsNullOrEmpty(doc.ProviderCode) && !string.IsNullOrEmpty(doc.ProviderName) &&
							doc.TestCRC() && doc.SuiteIDsMatch(installedSuiteIDs) && doc.FeatureFlagsMatch(installedFeatures) && doc.CompanyTypeMatches(companyType) &&
							doc.ProfilesMatch(installedProfiles))
					{
						// Each primary provider overwrites the previous one, so with two primaries
						// the later one in the input becomes the default, even if the sort below
						// moves it.
						if (doc.IsPrimary)
							defaultProvider = doc;
						providerCodes.Add(doc);
					}
				}
			}

			// List.Sort is not stable, so providers with equal Order values may come back in any
			// relative order.
			providerCodes.Sort((i, j) => i.Order.CompareTo(j.Order));
			return providerCodes;
		}

		public void GetRoofProviderCodesAsync(bool property, Action<List<MsrProviderDoc>, MsrProviderDoc> onComplete)
		{
			// Without a profile code, the callback gets an empty list and a null default at once,
			// and no data is requested.
			if (string.IsNullOrEmpty(ProfileCode))
			{
				onComplete.RunAction(new List<MsrProviderDoc>(), null);
				return;
			}

			//  not a data transfer request Warning TolMenuInstall needs to be changed when this changes
			CoreTables.InstanceData.GetSelectionItemsAsync(property ? InstanceDataType.MsrProviderListProperty : InstanceDataType.MsrProviderListLoss, true,
					items => CoreTables.GetInstalledProfileRecsAsync(ApplicationEnum.None, false, true,
						recs =>
						{
							// Runs after both requests complete: first the provider documents for
							// property or loss, then all installed profile records. Codes are
							// collected only for non-system Jalterel profiles, while suite IDs
							// come from every valid record.
							var profiles = new SysDictionary<string>();
							var suiteIDs = new SysDictionary<int>();
							if (recs != null)
							{
								foreach (var rec in recs.Where((rec) => rec.IsValid(true)))
								{
									if ((rec.Profile.Application == ApplicationEnum.Jalterel) && !rec.Profile.IsSystemProfile)
										profiles.AddIfNotExists(rec.Profile.Code);

									suiteIDs.AddIfNotExists(rec.Profile.ID);
								}
							}
							MsrProviderDoc defaultProvider;
							// Uses this session's features and company type as they are when the
							// callback runs, not when the request was made.
							var providerCodes = GetRoofProviders(items, FeatureMethods.TestableFeatures, (int)CompanyType, suiteIDs, profiles, out defaultProvider);
							onComplete.RunAction(providerCodes, defaultProvider);
						}));
		}

		public bool IsGaltavexCompanyType()
		{
			return CoreStateBase.IsGaltavexCompanyType(CompanyType, InstanceProduct);
		}

		public static bool IsGaltavexCompanyType(ICoreState coreState)
		{
			// A null state counts as not Galtavex.
			return coreState != null && IsGaltavexCompanyType(coreState.CompanyType, coreState.InstanceProduct);
		}

		public static bool IsGaltavexCompanyType(CompanyTypeEnum companyType, BuildProductEnum product)
		{
			// Company type 402 counts as Galtavex only outside the Global product. Galtavex_Group
			// counts everywhere.
			return companyType == CompanyTypeEnum.Galtavex || (((int)companyType == 402) && (product != BuildProductEnum.Global));
		}

		/// <summary>
		/// IsAvailable checks the Company Type and other criteria to determine if the passed AvailableItem is available.
		/// </summary>
		/// <param name="avail">Menu Item to check for availability.</param>
		/// <returns>True if available, false if not.</returns>
		/// <remarks>Use AvailableEnum.Error to enable debugging menus (testing).</remarks>
		public virtual bool IsAvailable(AvailableEnum avail)
		{
			// Almost every case returns "AvailableOverrides.X ?? rule", so a non-null override
			// wins outright. Because ?? binds more loosely than && and ||, an unparenthesized rule
			// such as "o ?? a && b || c" still means "o ?? ((a && b) || c)". Several rules call
			// IsAvailable for other values, so changing one case can change others.
			switch (avail)
			{
				case AvailableEnum.AccumRemovalWithCat:
					return AvailableOverrides.AccumRemovalWithCat ?? HasFeature(Feature.AccumRemovalWithCat);
				case AvailableEnum.ActivateDemo:
					// IsDemo reads the demo license key ID, not a profile feature, so the demo
					// option appears exactly when the key list marks the session as demo.
					return AvailableOverrides.ActivateDemo ?? IsDemo;
				case AvailableEnum.ActivityAutoUpload:
					return AvailableOverrides.ActivityAutoUpload ?? HasFeature(Feature.ActivityAutoUpload);
				case AvailableEnum.ActivityDaycard:
					// Follows the Galtavex company type test, which for company type 402 also
					// depends on the product.
					return AvailableOverrides.ActivityDaycard ?? IsGaltavexCompanyType();
				case AvailableEnum.ActivityReport:
					return AvailableOverrides.ActivityReport ??
							(!HasFeature(Feature.NoClaimManager) && !IsRemodelerProduct);
				case AvailableEnum.AddAndReturnLicenses:
					// Needs a non-SolveLio workstation install with the modify-security-groups
					// privilege, and all three must hold.
					return AvailableOverrides.AddAndReturnLicenses
							?? (!IsSolveLioStaff && ApplicationData.IsWorkStation &&
									HasPrivilege(PrivilegeEnum.ModifySecurityGroups));
				case AvailableEnum.AdditionalChargesTaxAs:
					return AvailableOverrides.AdditionalChargesTaxAs ??
							!HasFeature(Feature.DisableAdditionalChargesTaxAs);
				case AvailableEnum.AdditionalCoverages:
					// Depends on the Coverages case, so a remodeler build, which has no coverages
					// unless overridden, also loses additional coverages.
					return AvailableOverrides.AdditionalCoverages ??
							(IsAvailable(AvailableEnum.Coverages) && // which includes Remodeler
								!HasFeature(Feature.HideAdditionalCoverages));
				case AvailableEnum.AddPlCatsThruEst:
					return AvailableOverrides.AddPlCatsThruEst ?? HasFeature(Feature.AddPlCatsThruEst);
				case AvailableEnum.AddProfiles:
					// Every part must hold: the privilege, no demo, a non-remodeler product or the
					// debug switch, no SolveLio staff, and an offline build.
					return AvailableOverrides.AddProfiles ??
							(HasPrivilege(PrivilegeEnum.ModifySecurityGroups) && !IsDemo &&
								(!IsRemodelerProduct || DebugMode.AllowProfilesInXactRemodel) && !IsSolveLioStaff &&
								BuildType.Online == BuildOnlineEnum.NotOnline);
				case AvailableEnum.AddressEnabledForAsgn:
					return AvailableOverrides.AddressEnabledForAsgn ?? HasFeature(Feature.EnableAddressForAsgn);
				case AvailableEnum.AdjFileNumVisible:
					// Calls the UKClaimReports case, so a profile with that feature hides the
					// adjuster file number even outside the Global product.
					return AvailableOverrides.AdjFileNumVisible ?? (InstanceProduct != BuildProductEnum.Global &&
							!IsAvailable(AvailableEnum.UKClaimReports));

				case AvailableEnum.AdjusterIsSurveyor:
					return AvailableOverrides.AdjusterIsSurveyor ?? InstanceProduct == BuildProductEnum.Global;
				case AvailableEnum.AdjustingFieldOffice:
					return AvailableOverrides.AdjustingFieldOffice ?? HasFeature(Feature.AdjustingFieldOffice);

				case AvailableEnum.AdminReports:
					// The report template query runs before the override is consulted, so it runs
					// on every call for this value, while an override still decides the result.
					var items = CoreTables.ReportTemplate.GetSelectionItems(CompanyType, ProfileCode, new[] { TemplateTypeEnum.Admin });
					var adminRports = AvailableOverrides.AdminReports
							?? items != null && items.Count > 0;
					return adminRports;

				case AvailableEnum.AerialImageryLicenseAgreement:
					return AvailableOverrides.AerialImageryLicenseAgreement ?? OnKeyCode((int)Keys.AerialImagery);
				case AvailableEnum.AerialImageryTools:
					return AvailableOverrides.AerialImageryTools ??
							(OnKeyCode((int)Keys.AIPhotoConsult) && HasFeature(Feature.AerialImageryTools));
				case AvailableEnum.AerialSketchAllowAnyImage:
					return AvailableOverrides.AerialSketchAllowAnyImage ?? (IsAerialSketchAllowAnyImage());

				case AvailableEnum.AgentCode:
					return AvailableOverrides.AgentCode ??
							(HasFeature(Feature.AgentCode) && !IsRemodelerProduct);
				case AvailableEnum.AllFeeCalcTypes:
					// Parsed as "override ?? (feature || TimeAndMaterial)", so an override
					// replaces both parts. Without an override, either the feature or
					// time-and-material availability is enough.
					return AvailableOverrides.AllFeeCalcTypes ?? HasFeature(Feature.ShowAllFeeCalcTypes) || IsAvailable(AvailableEnum.TimeAndMaterial);
				case AvailableEnum.AllowAssignedBeforeEntered:
					return AvailableOverrides.AllowAssignedBeforeEntered ?? HasFeature(Feature.AllowAssignedBeforeEntered);
				case AvailableEnum.AllowCreationOfMacros:
					return AvailableOverrides.AllowCreationOfMacros ?? HasFeature(Feature.AllowCreationOfMacros);
				case AvailableEnum.AllowEditingSystemNarrativeSections:
					return AvailableOverrides.AllowEditingSystemNarrativeSections ??
							HasFeature(Feature.AllowEditingSystemNarrativeSections);
				case AvailableEnum.AllowMessages:
					return AvailableOverrides.AllowMessages ?? !IsSolveLioStaff;
				case AvailableEnum.AllowModifyMacros:
					return AvailableOverrides.AllowModifyMacros ?? HasPrivilege(PrivilegeEnum.AllowModifyMacros);
				case AvailableEnum.AllowModifyPolicyTypes:
					// Non-SolveLio sessions always get this, and SolveLio staff need the
					// property-claim-agreement privilege.
					return AvailableOverrides.AllowModifyPolicyTypes ??
							(!IsSolveLioStaff || HasPrivilege(PrivilegeEnum.ModifyPropertyClaimAgreement));
				case AvailableEnum.AllowRoofRequestNonAssignments:
					return AvailableOverrides.AllowRoofRequestNonAssignments ?? OnKeyCode((int)Keys.ROOF_I_CATALOG);

				case AvailableEnum.AlwaysDefaultToAdminScreen:
					return AvailableOverrides.AlwaysDefaultToAdminScreen ?? IsSolveLioStaff;
				case AvailableEnum.AlwaysShowExcludedInComponents:
					return AvailableOverrides.AlwaysShowExcludedInComponents ?? IsRemodelerProduct;
				case AvailableEnum.ApplyDefaultBundles:
					return AvailableOverrides.ApplyDefaultBundles ?? !HasFeature(Feature.NoDefaultBundles);
				case AvailableEnum.AppraisalForm:
					return AvailableOverrides.AppraisalForm ?? HasFeature(Feature.AppraisalForm);
				case AvailableEnum.AsgnedDateReceive:
					return AvailableOverrides.AsgnedDateReceive ?? HasFeature(Feature.AsgnedDateReceiveEnable);
				case AvailableEnum.AskIfUsingLANNERA:
					return AvailableOverrides.AskIfUsingLANNERA ?? HasFeature(Feature.AskIfUsingLANNERA);
				case AvailableEnum.AssemblyXperts:
					return AvailableOverrides.AssemblyXperts ?? (InstanceProduct != BuildProductEnum.Global);
				case AvailableEnum.AssignmentClaimNumberEnable:
					return AvailableOverrides.AssignmentClaimNumberEnable ?? HasFeature(Feature.AssignmentClaimNumberEnable);
				case AvailableEnum.AssignmentDateOfLoss:
					return AvailableOverrides.AssignmentDateOfLoss ?? HasFeature(Feature.AssignmentDateOfLossEnable);
				case AvailableEnum.AssignmentImport:
					// Off unless an override turns it on, like the other cases whose rule is the
					// literal false.
					return AvailableOverrides.AssignmentImport ?? false;
				case AvailableEnum.AssignmentPolicyNumberEnable:
					return AvailableOverrides.AssignmentPolicyNumberEnable ?? HasFeature(Feature.AssignmentPolicyNumberEnable);
				case AvailableEnum.AssignmentReferral:
					return AvailableOverrides.AssignmentReferral ?? IsGaltavexCompanyType();
				case AvailableEnum.AssignmentTransferAndRemove:
					return AvailableOverrides.AssignmentTransferAndRemove ??
							(HasFeature(Feature.AssignmentTransferAndRemove) && !IsSolveLioStaff && BuildType.Online == BuildOnlineEnum.NotOnline);

				case AvailableEnum.AutoAttachTemplateDocs:
					return AvailableOverrides.AutoAttachTemplateDocs ?? HasFeature(Feature.AutoAttachTemplateDocs);
				case AvailableEnum.AutoCreateProject:
					return AvailableOverrides.AutoCreateProject ?? false;
				case AvailableEnum.AutoCreateUser:
					return AvailableOverrides.AutoCreateUser ?? IsSolveLioStaff;
				case AvailableEnum.AutoFillTimeForAdminDate:
					// The offline test sits inside the fallback: "override ?? (feature && offline
					// build)".
					return AvailableOverrides.AutoFillTimeForAdminDate ?? HasFeature(Feature.AutoFillTimeForAdminDate) && BuildType.Online == BuildOnlineEnum.NotOnline;
				case AvailableEnum.AutoUpload:
					// Without an override, demo mode always blocks this. Otherwise a remote
					// client-server session allows it, and outside that mode only a non-SolveLio,
					// non-workstation install does. So a SolveLio workstation gets AutoUpload only
					// in remote client-server mode.
					return AvailableOverrides.AutoUpload ??
							(!IsDemo && (IsRemoteClientServer || (!IsSolveLioStaff && !ApplicationData.IsWorkStation)));

				case AvailableEnum.BranchFileNum:
					return AvailableOverrides.BranchFileNum ?? IsGaltavexCompanyType();
				case AvailableEnum.BreakEstimateLock:
					return AvailableOverrides.BreakEstimateLock ?? HasPrivilege(PrivilegeEnum.BreakEstimateLocks);
				case AvailableEnum.BSC:
					return AvailableOverrides.BSC ?? InstanceProduct != BuildProductEnum.Global;

				case AvailableEnum.CalculationXperts:
					return AvailableOverrides.CalculationXperts ?? InstanceProduct != BuildProductEnum.Global;
				case AvailableEnum.CatastropheCode:
					return AvailableOverrides.CatastropheCode ??
							(!IsRemodelerProduct && HasFeature(Feature.Catastrophe));
				case AvailableEnum.CatastropheCodeRequired:
					return AvailableOverrides.CatastropheCodeRequired ??
							(!HasFeature(Feature.NoCatRequired) && IsAvailable(AvailableEnum.CatastropheCode));
				case AvailableEnum.CatCodeAsClaimGroupCode:
					return AvailableOverrides.CatCodeAsClaimGroupCode ?? IsSolveLioStaff;
				case AvailableEnum.CatCodeForAsgn:
					return AvailableOverrides.CatCodeForAsgn ?? HasFeature(Feature.EnableCatCodeForAsgn);
				case AvailableEnum.CauseOfLossRequired:
					return AvailableOverrides.CauseOfLossRequired ?? HasFeature(Feature.CauseOfLossRequired);
				case AvailableEnum.ChangePassword:
					// Both SolveLio and company type 233 lose this option. The same pair is
					// excluded in ProjectNameAutofill and SecuritySetup.
					return AvailableOverrides.ChangePassword ??
							(CompanyType != CompanyTypeEnum.SolveLio && ((int)CompanyType != 233));
				case AvailableEnum.ChangeUsersSecurityGroups:
					// Parsed as "override ?? (privilege && not SolveLio)".
					return AvailableOverrides.ChangeUsersSecurityGroups ?? HasPrivilege(PrivilegeEnum.ChangeUsersSecurityGroups) &&
							(CompanyType != CompanyTypeEnum.SolveLio);
				// Our determination in 1105-Chkpts meeting is that clients without Fieldpro require the Inside Rep
				// portion in order to not break other environments/clients that rely on a broader option/environment.
				case AvailableEnum.ChecklistInsideClaimHandler:
					return AvailableOverrides.ChecklistInsideClaimHandler ?? HasFeature(Feature.ChecklistInsideClaimHandler);

				case AvailableEnum.ChecklistInsideRep:
					// Requires both the general checklist-required feature and the inside-rep
					// feature.
					return AvailableOverrides.ChecklistInsideRep ?? (HasFeature(Feature.ChecklistRequired) && (HasFeature(Feature.ChecklistInsideRep)));

				case AvailableEnum.ChecklistRequired:
					// Chains through UnderwritingChecklist, which is the Checklist feature, and is
					// always off on an online server build.
					return AvailableOverrides.ChecklistRequired ??
							(HasFeature(Feature.ChecklistRequired) && IsAvailable(AvailableEnum.UnderwritingChecklist) && BuildType.Online != BuildOnlineEnum.OnlineServer);
				case AvailableEnum.CheckpointPlMatching:
					return AvailableOverrides.CheckpointPlMatching ?? HasFeature(Feature.CheckpointPlMatching) && !IsSolveLioStaff;
				case AvailableEnum.CheckpointPriceList:
					return AvailableOverrides.CheckpointPriceList ?? (!IsRemodelerProduct);
				case AvailableEnum.CheckpointPriceListEnabled:
					return AvailableOverrides.CheckpointPriceListEnabled ?? !IsSolveLioStaff;
				case AvailableEnum.CheckValidCatastrophe:
					return AvailableOverrides.CheckValidCatastrophe ?? (!IsRemodelerProduct);
				case AvailableEnum.CheckValidClaimNum:
					return AvailableOverrides.CheckValidClaimNum ?? (!IsRemodelerProduct);
				case AvailableEnum.CheckValidPolicyNum:
					return AvailableOverrides.CheckValidPolicyNum ?? (!IsRemodelerProduct);
				case AvailableEnum.CheckValidWaterLoss:
					return AvailableOverrides.CheckValidWaterLoss ?? (!IsRemodelerProduct);
				case AvailableEnum.Claimant:
					return AvailableOverrides.Claimant ?? (!HasFeature(Feature.NoClaimantContact) && !IsRemodelerProduct);
				case AvailableEnum.ClaimManager:
					return AvailableOverrides.ClaimManager ?? (!HasFeature(Feature.NoClaimManager) && !IsRemodelerProduct);

				case AvailableEnum.ClaimNumberRequiredOnAssignment:
					// Requires Coverages, and then either the claim-and-policy-numbers feature or
					// a type-of-estimate profile whose type of loss is not modifiable. For
					// example, TypeOfEst on and TolModifiable off give true even without the
					// feature.
					return AvailableOverrides.ClaimNumberRequiredOnAssignment ??
							(IsAvailable(AvailableEnum.Coverages) && // which includes Remodeler
								(HasFeature(Feature.ClaimAndPolicyNumbersRequired) ||
									(!IsAvailable(AvailableEnum.TolModifiable) &&
										IsAvailable(AvailableEnum.TypeOfEst))));
				case AvailableEnum.ClaimNumberRequiredOnNonAssignment:
					// With the constant false term, the result reduces to Coverages, and not
					// TypeOfEst, and a profile code other than "8H".
					return AvailableOverrides.ClaimNumberRequiredOnNonAssignment ??
							(IsAvailable(AvailableEnum.Coverages) && // which includes Remodeler
								(false // just leaves or Toggles AND clauses to be kept in same on/off relationship with conditions
									|| ((!IsAvailable(AvailableEnum.TypeOfEst) && (ProfileCode != "8H"))))
							);

				case AvailableEnum.ClaimNumInEldavio:
					return AvailableOverrides.ClaimNumInEldavio ?? HasFeature(Feature.ClaimNumInEldavio) && BuildType.Online == BuildOnlineEnum.NotOnline;
				case AvailableEnum.ClaimRep:
					return AvailableOverrides.ClaimRep ??
							(HasFeature(Feature.ClaimRep) && !IsRemodelerProduct);
				case AvailableEnum.ClaimReports:
					// Also needs the process culture to be US English, so switching culture can
					// hide claim reports.
					return AvailableOverrides.ClaimReports ??
							(!HasFeature(Feature.NoClaimManager) && InstanceProduct != BuildProductEnum.Global &&
								!IsRemodelerProduct && Cultures.IsEnglishUS);

				case AvailableEnum.ClaimStatusDropDown:
					return AvailableOverrides.ClaimStatusDropDown ??
							(InstanceProduct == BuildProductEnum.Global && !IsRemodelerProduct);
				case AvailableEnum.ClientInfoInsteadOfInsuredInfo:
					return AvailableOverrides.ClientInfoInsteadOfInsuredInfo ?? IsRemodelerProduct;
				case AvailableEnum.ClientName:
					return AvailableOverrides.ClientName ?? IsRemodelerProduct;
				case AvailableEnum.ClosingStatement:
					return AvailableOverrides.ClosingStatement ?? !HasFeature(Feature.NoClosingStatement);

				case AvailableEnum.CollaborateAsgn:
					return AvailableOverrides.CollaborateAsgn ?? HasFeature(Feature.CollaborateAsgn);

				case AvailableEnum.CompareMergePriceLists:
					// Follows EditPriceLists, which in turn follows IsLimitedAccess.
					return AvailableOverrides.CompareMergePriceLists ?? IsAvailable(AvailableEnum.EditPriceLists);
				case AvailableEnum.CompareMergePriceListsVisible:
					// Here the override replaces the SolveLio test, not the result. True selects
					// the registry option and false selects EditPriceLists.
					return !(AvailableOverrides.CompareMergePriceListsVisible ?? IsSolveLioStaff) ?
							IsAvailable(AvailableEnum.EditPriceLists) : SolveLioExtendedPriceListOptions;

				case AvailableEnum.ComponentsTabInEstimate:
					return AvailableOverrides.ComponentsTabInEstimate ?? true;
				case AvailableEnum.ConstructionDesignManagement:
					return AvailableOverrides.ConstructionDesignManagement ?? HasFeature(Feature.ConstructionDesignMgmt) && IsGlobalVersion;
				case AvailableEnum.ContactInspectTimeRequired:
					// Either the feature or a Galtavex company type is enough.
					return AvailableOverrides.ContactInspectTimeRequired ?? (HasFeature(Feature.ContactInspectTimeRequired) || this.IsGaltavexCompanyType());
				case AvailableEnum.ContactLastFirstName:
					return AvailableOverrides.ContactLastFirstName ?? HasFeature(Feature.ContactLastFirstName);

				case AvailableEnum.Contractor:
					return AvailableOverrides.Contractor ?? (HasFeature(Feature.Contractor) && !IsRemodelerProduct);

				case AvailableEnum.CopyEstimatesAll:
					// The copy privileges, for all estimates and for the user's own, are both
					// withheld in limited-access mode, whatever the privilege set says.
					return AvailableOverrides.CopyEstimatesAll ??
							(HasPrivilege(PrivilegeEnum.CopyEstimatesAll) && !IsAvailable(AvailableEnum.IsLimitedAccess));
				case AvailableEnum.CopyEstimatesUser:
					return AvailableOverrides.CopyEstimatesUser ??
							(HasPrivilege(PrivilegeEnum.CopyEstimatesUser) && !IsAvailable(AvailableEnum.IsLimitedAccess));
				case AvailableEnum.CopyPriceLists:
					return AvailableOverrides.CopyPriceLists ?? IsAvailable(AvailableEnum.EditPriceLists);
				case AvailableEnum.CopyPriceListsVisible:
					// Same pattern as CompareMergePriceListsVisible. The CreatePriceListsVisible
					// and FactorPriceListsVisible cases repeat it.
					return !(AvailableOverrides.CopyPriceListsVisible ?? IsSolveLioStaff) ?
							IsAvailable(AvailableEnum.EditPriceLists) :
							SolveLioExtendedPriceListOptions;

				case AvailableEnum.CoverageApplyTo:
					return AvailableOverrides.CoverageApplyTo ?? (!IsSolveLioStaff);
				case AvailableEnum.CoverageCoinsITVEnable:
					return AvailableOverrides.CoverageCoinsITVEnable ?? (!IsSolveLioStaff);
				case AvailableEnum.CoverageCoinsITVShow:
					return AvailableOverrides.CoverageCoinsITVShow ?? (InstanceProduct != BuildProductEnum.Global);
				case AvailableEnum.CoverageFactor:
					return AvailableOverrides.CoverageFactor ?? HasFeature(Feature.CoverageFactor);
				case AvailableEnum.CoverageLimitOverageCheck:
					return AvailableOverrides.CoverageLimitOverageCheck ?? (HasFeature(Feature.CoverageLimitOverageCheck) && BuildType.Online == BuildOnlineEnum.NotOnline);
				case AvailableEnum.CoverageRemovalForAssignments:
					return AvailableOverrides.CoverageRemovalForAssignments ??
							(IsSolveLioStaff || !HasFeature(Feature.NoCoverageRemovalForAssignments));
				case AvailableEnum.CoverageReplacedWithLimits:
					return AvailableOverrides.CoverageReplacedWithLimits ?? false; // until we have some "mode"
				case AvailableEnum.CoverageReserve:
					return AvailableOverrides.CoverageReserve ?? (!IsSolveLioStaff);
				case AvailableEnum.Coverages:
					// Parsed as "override ?? ((no NoCoverageType feature && not remodeler) ||
					// CoverageReplacedWithLimits)". That last case is false unless overridden, so
					// a remodeler build normally has no coverages.
					return AvailableOverrides.Coverages ?? (!HasFeature(Feature.NoCoverageType) && !IsRemodelerProduct) ||
							IsAvailable(AvailableEnum.CoverageReplacedWithLimits);

				case AvailableEnum.GaltavexClaimReports:
					return AvailableOverrides.GaltavexClaimReports ?? (IsGaltavexCompanyType());
				case AvailableEnum.GaltavexMenu:
					return AvailableOverrides.GaltavexMenu ?? (IsGaltavexCompanyType());

				case AvailableEnum.CreateEstimatesUser:
					return AvailableOverrides.CreateEstimatesUser ??
							(HasPrivilege(PrivilegeEnum.CreateEstimatesUser) && !IsAvailable(AvailableEnum.IsLimitedAccess));
				case AvailableEnum.CreatePriceLists:
					return AvailableOverrides.CreatePriceLists ?? IsAvailable(AvailableEnum.EditPriceLists);
				case AvailableEnum.CreatePriceListsVisible:
					return !(AvailableOverrides.CreatePriceListsVisible ?? IsSolveLioStaff) ?
							IsAvailable(AvailableEnum.EditPriceLists) : SolveLioExtendedPriceListOptions;

				case AvailableEnum.CreditItem:
					return AvailableOverrides.CreditItem ?? HasFeature(Feature.CreditItem);

				case AvailableEnum.CustomColumnHeaders:
					return AvailableOverrides.CustomColumnHeaders ?? (IsAvailable(AvailableEnum.ShowLineItemTags) ||
							HasFeature(Feature.CustomColumnHeaders));
				case AvailableEnum.CustomDocs:
					return AvailableOverrides.CustomDocs ?? !HasFeature(Feature.HideCustomDocs);
				case AvailableEnum.DataTransfer:
					// Any one of the send, receive or delete privileges is enough, but demo mode
					// and limited access each block it.
					return AvailableOverrides.DataTransfer ??
							((HasPrivilege(PrivilegeEnum.XferSend) || HasPrivilege(PrivilegeEnum.XferRecv) ||
								HasPrivilege(PrivilegeEnum.XferDelete)) && !IsDemo &&
									!IsAvailable(AvailableEnum.IsLimitedAccess));
				case AvailableEnum.DataTransferBackupRestore:
					return AvailableOverrides.DataTransferBackupRestore ??
							(!IsSolveLioStaff && !IsDemo && !IsAvailable(AvailableEnum.IsLimitedAccess));

				case AvailableEnum.DateComparisons:
					return AvailableOverrides.DateComparisons ?? !IsRemodelerProduct;
				case AvailableEnum.DateContacted:
					return AvailableOverrides.DateContacted ?? (HasFeature(Feature.AlwaysShowDateContacted) && !IsRemodelerProduct);
				case AvailableEnum.DateContentsCompleted:
					return AvailableOverrides.DateContentsCompleted ?? HasFeature(Feature.DateContentsCompleted);
				case AvailableEnum.DateEntered:
					// Parsed as "override ?? (profile not "8H" && (no DateOfLoss || no
					// DateJobCompleted))". For example, a non-remodeler profile with both the
					// DateOfLoss and DateJobCompleted features hides DateEntered.
					return AvailableOverrides.DateEntered ??
							(ProfileCode != "8H") && (!IsAvailable(AvailableEnum.DateOfLoss) ||
									!IsAvailable(AvailableEnum.DateJobCompleted));
				case AvailableEnum.DateEstAssigned:
					return AvailableOverrides.DateEstAssigned ?? (HasFeature(Feature.DateEstAssigned) && !IsRemodelerProduct);
				case AvailableEnum.DateEstCompleted:
					return AvailableOverrides.DateEstCompleted ?? (HasFeature(Feature.DateEstCompleted) && !IsRemodelerProduct);
				case AvailableEnum.DateInspected:
					// For a remodeler product without overrides, DateEstCompleted is false, so
					// DateJobBegan is true and DateInspected is false. For other products,
					// DateJobBegan is false and DateInspected shows exactly when DateEstCompleted
					// does not.
					return AvailableOverrides.DateInspected ?? (!IsAvailable(AvailableEnum.DateEstCompleted) &&
							!IsAvailable(AvailableEnum.DateJobBegan));
				case AvailableEnum.DateJobBegan:
					return AvailableOverrides.DateJobBegan ?? (!IsAvailable(AvailableEnum.DateEstCompleted) && IsRemodelerProduct);
				case AvailableEnum.DateJobCompleted:
					return AvailableOverrides.DateJobCompleted ?? (HasFeature(Feature.DateJobCompleted) || IsRemodelerProduct);
				case AvailableEnum.DateJobContracted:
					return AvailableOverrides.DateJobContracted ?? (!IsAvailable(AvailableEnum.DateEstAssigned) && IsRemodelerProduct);
				case AvailableEnum.DateOfLoss:
					return AvailableOverrides.DateOfLoss ?? (HasFeature(Feature.DateOfLoss) && !IsRemodelerProduct);
				case AvailableEnum.DateOfLossIfEmptyOnAsgn:
					return AvailableOverrides.DateOfLossIfEmptyOnAsgn ?? HasFeature(Feature.EnableDateOfLossIfEmptyOnAsgn);
				case AvailableEnum.DateProjectedComplete:
					return AvailableOverrides.DateProjectedComplete ?? HasFeature(Feature.DateProjectedComplete);
				case AvailableEnum.DateProjectedStart:
					return AvailableOverrides.DateProjectedStart ?? HasFeature(Feature.DateProjectedStart);
				case AvailableEnum.DateReceived:
					// For a remodeler product, DateEstAssigned is false, so DateJobContracted is
					// true and DateReceived is false. Elsewhere, DateReceived shows exactly when
					// DateEstAssigned is off.
					return AvailableOverrides.DateReceived ??
							(!IsAvailable(AvailableEnum.DateEstAssigned) && !IsAvailable(AvailableEnum.DateJobContracted));
				case AvailableEnum.DateReceiveIfEmptyOnAsgn:
					return AvailableOverrides.DateReceiveIfEmptyOnAsgn ?? HasFeature(Feature.EnableDateReceiveIfEmptyOnAsgn);

				case AvailableEnum.Decks:
					return AvailableOverrides.Decks ?? (InstanceProduct != BuildProductEnum.Global);

				case AvailableEnum.Deductible:
					return AvailableOverrides.Deductible ?? !IsRemodelerProduct;
				case AvailableEnum.DeductibleChangesForAssignments:
					return AvailableOverrides.DeductibleChangesForAssignments ??
							(IsSolveLioStaff || !HasFeature(Feature.NoDeductibleChangesForAssignments));
				case AvailableEnum.DeductibleCheckBeforeComplete:
					// @ 3.3.2015 build 18454 enabling this approach world-wide causes issues with some overridden
					// old function definitions for IsAvailable; additional work required to accommodate this.
					return AvailableOverrides.DeductibleCheckBeforeComplete ?? (ProfileCode == "72");
				case AvailableEnum.DeductibleCheckBeforePT:
					// @ 3.3.2015 build 18451 enabling this approach world-wide causes issues with some overridden
					// old function definitions for IsAvailable; additional work required to accommodate this.
					return AvailableOverrides.DeductibleCheckBeforePT ?? (ProfileCode == "72");
				case AvailableEnum.DefaultEstimatorFromClaimRep:
					return AvailableOverrides.DefaultEstimatorFromClaimRep ?? (InstanceProduct != BuildProductEnum.Global);

				case AvailableEnum.DefaultPriceList:
					return AvailableOverrides.DefaultPriceList ??
							!HasFeature(Feature.NoDefaultPriceList);
				case AvailableEnum.DefaultSearchPadToDiv:
					return AvailableOverrides.DefaultSearchPadToDiv ?? IsRemodelerProduct;
				case AvailableEnum.DefaultUpgradeItemsToPwi:
					return AvailableOverrides.DefaultUpgradeItemsToPwi ?? !HasFeature(Feature.DoNotDefaultUpgradeItemsToPwi);
				case AvailableEnum.Degrees:
					return AvailableOverrides.Degrees ?? (InstanceProduct == BuildProductEnum.Global);

				case AvailableEnum.DeleteActivityReportEntries:
					return AvailableOverrides.DeleteActivityReportEntries ??
							HasPrivilege(PrivilegeEnum.DeleteActivityReportEntries);

				case AvailableEnum.DeleteAsgn:
					return AvailableOverrides.DeleteAsgn ?? (!HasFeature(Feature.NoDeleteAsgn));
				case AvailableEnum.DeleteContacts:
					return AvailableOverrides.DeleteContacts ?? HasPrivilege(PrivilegeEnum.DeleteContacts);
				case AvailableEnum.DeleteEstimatesAll:
					return AvailableOverrides.DeleteEstimatesAll ?? HasPrivilege(PrivilegeEnum.DeleteEstimatesAll);
				case AvailableEnum.DeleteEstimatesUser:
					return AvailableOverrides.DeleteEstimatesUser ?? HasPrivilege(PrivilegeEnum.DeleteEstimatesUser);
				case AvailableEnum.DeleteOutboxObjects:
					return AvailableOverrides.DeletePriceLists ?? HasPrivilege(PrivilegeEnum.DeleteOutboxObjects);
				case AvailableEnum.DeletePriceLists:
					return AvailableOverrides.DeletePriceLists ?? true;
				case AvailableEnum.Denial:
					// NOTE: If this is removed from the feature at some point we MUST remove it from the Toolbar menu as well.
					return AvailableOverrides.Denial ?? HasFeature(Feature.Denial);

				case AvailableEnum.DepAddonsIsChecked:
					return AvailableOverrides.DepAddonsIsChecked ?? HasFeature(Feature.DepAddonsIsChecked);
				case AvailableEnum.DepMatIsChecked:
					return AvailableOverrides.DepMatIsChecked ?? HasFeature(Feature.DepMatIsChecked);
				case AvailableEnum.DepNonMatIsChecked:
					return AvailableOverrides.DepMatIsChecked ?? HasFeature(Feature.DepNonMatIsChecked);
				case AvailableEnum.DepreciateAddonsEnabled:
					// The depreciation-enable cases in this group each require the Depreciation
					// case first, so the NoDepreciation feature or a remodeler build turns all of
					// them off.
					return AvailableOverrides.DepreciateAddonsEnabled ??
							(IsAvailable(AvailableEnum.Depreciation) && HasFeature(Feature.DepAddonsIsEnabled));
				case AvailableEnum.DepreciateLaborMinimums:
					return AvailableOverrides.DepreciateLaborMinimums ??
							(IsAvailable(AvailableEnum.Depreciation) && HasFeature(Feature.DepreciateLaborMinimums));
				case AvailableEnum.DepreciateMatEnabled:
					return AvailableOverrides.DepreciateMatEnabled ??
							(IsAvailable(AvailableEnum.Depreciation) && HasFeature(Feature.DepMatIsEnabled));
				case AvailableEnum.DepreciateNonMatEnabled:
					return AvailableOverrides.DepreciateNonMatEnabled ??
							(IsAvailable(AvailableEnum.Depreciation) && HasFeature(Feature.DepNonMatIsEnabled));
				case AvailableEnum.DepreciateRemovalEnabled:
					return AvailableOverrides.DepreciateRemovalEnabled ??
							(IsAvailable(AvailableEnum.Depreciation) && HasFeature(Feature.DepRemovalIsEnabled));
				case AvailableEnum.DepreciateTaxesEnabled:
					return AvailableOverrides.DepreciateTaxesEnabled ??
							(IsAvailable(AvailableEnum.Depreciation) && HasFeature(Feature.DepTaxesIsEnabled));
				case AvailableEnum.Depreciation:
					return AvailableOverrides.Depreciation ?? (!IsRemodelerProduct && !HasFeature(Feature.NoDepreciation));
				case AvailableEnum.DepreciationInGlobalChangesWizard:
					// Repeats the Depreciation rule inline and adds the price-list filter
					// privilege. An override of Depreciation therefore does not reach this case.
					return AvailableOverrides.DepreciationInGlobalChangesWizard ??
							(!IsRemodelerProduct && !HasFeature(Feature.NoDepreciation) && HasPrivilege(PrivilegeEnum.ModifyPriceListFilters));

				case AvailableEnum.DepreciationOptions:
					return AvailableOverrides.DepreciationOptions ?? (IsAvailable(AvailableEnum.Depreciation));
				case AvailableEnum.DepRemovalIsChecked:
					return AvailableOverrides.DepRemovalIsChecked ?? HasFeature(Feature.DepRemovalIsChecked);

				case AvailableEnum.DepTaxesIsChecked:
					return AvailableOverrides.DepTaxesIsChecked ?? HasFeature(Feature.DepTaxesIsChecked);
				case AvailableEnum.DisableContentsCatSelReviewAutoSuggest:
					return AvailableOverrides.DisableContentsCatSelReviewAutoSuggest ?? HasFeature(Feature.DisableContentsCatSelReviewAutoSuggest);

				case AvailableEnum.DistributeMarketConditionsCB:
					return AvailableOverrides.DistributeMarketConditionsCb ?? !HasFeature(Feature.DisableDistributeMarketConditionsCB);
				case AvailableEnum.Divisions:
					return AvailableOverrides.Divisions ?? (IsRemodelerProduct);

				case AvailableEnum.DMOBSCZeroHours:
					return AvailableOverrides.DMOBSCZeroHours ?? !HasFeature(Feature.HideDMOBSCZeroHours);

				case AvailableEnum.EBRCB:
					return AvailableOverrides.EBRCB ?? IsSolveLioStaff;

				case AvailableEnum.EditEstimatesAll:
					return AvailableOverrides.EditEstimatesAll ?? HasPrivilege(PrivilegeEnum.EditEstimatesAll);
				case AvailableEnum.EditEstimatesUser:
					return AvailableOverrides.EditEstimatesUser ?? HasPrivilege(PrivilegeEnum.EditEstimatesUser);
				case AvailableEnum.EditPolicyNumber:
					return AvailableOverrides.EditPolicyNumber ?? !HasFeature(Feature.PolicyNumberNotEditable);
				case AvailableEnum.EditPriceLists:
					// The copy, create, compare-merge, factor and rename price-list cases call
					// this one, so limited-access mode turns them all off unless each is
					// overridden.
					return AvailableOverrides.EditPriceLists ?? !IsAvailable(AvailableEnum.IsLimitedAccess);
				case AvailableEnum.EditReports:
					return AvailableOverrides.EditReports ?? HasPrivilege(PrivilegeEnum.EditReports);
				case AvailableEnum.EmailVendorItemLinks:
					return AvailableOverrides.EmailVendorItemLinks ??
							!IsRemodelerProduct;
				case AvailableEnum.EstimatedOnsiteCheckbox:
					return AvailableOverrides.EstimatedOnsiteCheckbox ?? HasFeature(Feature.UseEstimatedOnsiteOption);
				case AvailableEnum.Estimator:
					return AvailableOverrides.Estimator ?? HasFeature(Feature.Estimator);
				case AvailableEnum.ExcelItemExport:
					return AvailableOverrides.ExcelItemExport ?? HasFeature(Feature.ExcelItemExport);
				case AvailableEnum.ExcludeLineItemNotesInPaymentTrackerReport:
					return AvailableOverrides.ExcludeLineItemNotesInPaymentTrackerReport ?? HasFeature(Feature.HideIncludeLineItemNotesPrintOptionInPaymentTracker);
				case AvailableEnum.ExcludeRecDepr:
					return AvailableOverrides.ExcludeRecDepr ??
							HasFeature(Feature.ExcludeRecDepr);
				case AvailableEnum.ExistingProposed:
					// Parsed as "override ?? (no NoExistingProposed feature && offline build)".
					return AvailableOverrides.ExistingProposed ?? !HasFeature(Feature.NoExistingProposed) && BuildType.Online == BuildOnlineEnum.NotOnline;

				case AvailableEnum.FactorEstimates:
					return AvailableOverrides.FactorEstimates ?? HasPrivilege(PrivilegeEnum.FactorEstimatesAll);
				case AvailableEnum.FactorPriceLists:
					return AvailableOverrides.FactorPriceLists ?? IsAvailable(AvailableEnum.EditPriceLists);
				case AvailableEnum.FactorPriceListsVisible:
					return !(AvailableOverrides.FactorPriceListsVisible ?? IsSolveLioStaff) ?
							IsAvailable(AvailableEnum.EditPriceLists) :
							SolveLioExtendedPriceListOptions;

				case AvailableEnum.FeedbackOption:
					// Needs the feedback privilege, a non-SolveLio session and no demo mode.
					return AvailableOverrides.FeedbackOption ??
							(HasPrivilege(PrivilegeEnum.PerformFeedbackProcess) && !IsSolveLioStaff && !IsDemo);
				case AvailableEnum.FieldEstimate:
					return AvailableOverrides.FieldEstimate ?? HasFeature(Feature.FieldEstimate) && !this.IsGaltavexCompanyType();
				case AvailableEnum.FieldValuation:
					return AvailableOverrides.FieldValuation ?? HasFeature(Feature.FieldValuation) && !this.IsGaltavexCompanyType();

				case AvailableEnum.FileNumber:
					// Never set for Galtavex company types. Otherwise, either the TypeOfEst
					// feature or a remodeler product is enough.
					return AvailableOverrides.FileNumber ??
							(!this.IsGaltavexCompanyType() && (HasFeature(Feature.TypeOfEst) || IsRemodelerProduct));

				case AvailableEnum.FillBlankCalcFromSketchDefault:
					return AvailableOverrides.FillBlankCalcFromSketchDefault ??
							!(this.CompanyType == CompanyTypeEnum.SolveLio);

				case AvailableEnum.FilterToFlooring:
					return AvailableOverrides.FilterToFlooring ?? OnKeyCode((int)Keys.FILTER_TO_FLOORING);
				case AvailableEnum.FemaFloodProjectType:
					return AvailableOverrides.FemaFloodProjectType ?? OnKeyCode((int)Keys.FemaFloodProjectType);
				case AvailableEnum.FormatPhoneAreaCodeWithDashOnReports:
					return AvailableOverrides.FormatPhoneAreaCodeWithDashOnReports ??
							HasFeature(Feature.FormatPhoneAreaCodeWithDashOnReports); // defaults to disabled
				case AvailableEnum.FormattedProjectNames:
					return AvailableOverrides.FormattedProjectNames ??
							HasFeature(Feature.Formatted);
				case AvailableEnum.FormNumbers:
					return AvailableOverrides.FormNumbers ?? (InstanceProduct != BuildProductEnum.Global);
				case AvailableEnum.FreeFormPhoneFormat:
					return AvailableOverrides.FreeFormPhoneFormat ?? (InstanceProduct == BuildProductEnum.Global);
				case AvailableEnum.FrequentlyUsedPLItemsReport:
					return AvailableOverrides.FrequentlyUsedPLItemsReport ?? (HasFeature(Feature.AllowFreqUsedPLItemsreport));

				case AvailableEnum.GeneralContractorOandP:
					return AvailableOverrides.GeneralContractorOandP ?? HasFeature(Feature.GeneralContractorOandP);
				case AvailableEnum.GrossLivingArea:
					return AvailableOverrides.GrossLivingArea ?? false;

				case AvailableEnum.HasArcScheduler:
					return AvailableOverrides.HasArcScheduler ?? CompanyType == CompanyTypeEnum.SolveLio;
				case AvailableEnum.HasPurchasedXactContents:
					return AvailableOverrides.HasPurchasedXactContents ??
							HasPurchasedXactContents();
				case AvailableEnum.HomeownerItem:
					return AvailableOverrides.HomeownerItem ?? !IsRemodelerProduct && !HasFeature(Feature.NoHomeowner);

				case AvailableEnum.IgnoreItemDeprUnder:
					return AvailableOverrides.IgnoreItemDeprUnder ?? HasFeature(Feature.IgnoreItemDeprUnder);
				case AvailableEnum.ImportExportAPI:
					return AvailableOverrides.ImportExportAPI ?? OnKeyCode((int)Keys.ImportExportAPI);
				case AvailableEnum.ImportExportClient:
					return AvailableOverrides.ImportExportClient ?? HasFeature(Feature.ImportExportClient);
				case AvailableEnum.IncludbrimeRelInCompletionPackageEstimateReports:
					return AvailableOverrides.IncludbrimeRelInCompletionPackageEstimateReports ?? HasFeature(Feature.IncludbrimeRelInCompletionPackageEstimateReports) && BuildType.Online == BuildOnlineEnum.NotOnline;
				case AvailableEnum.IncludbrimeRelInCompletionPackageFinalDraft:
					return AvailableOverrides.IncludbrimeRelInCompletionPackageFinalDraft ?? HasFeature(Feature.IncludbrimeRelInCompletionPackageFinalDraft) || IsAvailable(AvailableEnum.IncludbrimeRelInCompletionPackageEstimateReports);
				case AvailableEnum.MideVia:
					return AvailableOverrides.MideVia ?? HasFeature(Feature.MideVia);
				case AvailableEnum.InspectionNotPerformedCB:
					return AvailableOverrides.InspectionNotPerformedCB ??
							(!HasFeature(Feature.HideInspectionNotPerformedCB) && !IsRemodelerProduct);
				case AvailableEnum.InspectThreshold:
					return AvailableOverrides.InspectThreshold ?? HasFeature(Feature.InspectThreshold);
				case AvailableEnum.IntegratedSearchAmazon:
					return AvailableOverrides.IntegratedSearchAmazon ?? !HasFeature(Feature.IntegratedSearchAmazonNotAllowed);
				case AvailableEnum.IntegratedSearchEbay:
					return AvailableOverrides.IntegratedSearchEbay ?? !HasFeature(Feature.IntegratedSearchEbayNotAllowed);
				case AvailableEnum.IntegratedSearchNexTag:
					return AvailableOverrides.IntegratedSearchNexTag ?? !HasFeature(Feature.IntegratedSearchNexTagNotAllowed);
				case AvailableEnum.InternalNote:
					return AvailableOverrides.InternalNote ?? !HasFeature(Feature.HideInternalNote);
				case AvailableEnum.IsLimitedAccess:
					// Can be true only in an online build, since an offline build fails the first
					// test before the key lookup runs.
					return AvailableOverrides.IsLimitedAccess ?? BuildType.Online != BuildOnlineEnum.NotOnline && OnKeyCode((int)Keys.XactContentsIsLimitedAccess);
				case AvailableEnum.IsSolveLioStaff:
					return AvailableOverrides.IsSolveLioStaff ?? IsSolveLioStaff;
				case AvailableEnum.IsXCO:
					return AvailableOverrides.IsXCO ?? InstanceType == InstanceType.XCO;
				case AvailableEnum.LanneraReturnToServer:
					return AvailableOverrides.LanneraReturnToServer ?? !IsSolveLioStaff;
				case AvailableEnum.LANNERASubmitForm:
					return AvailableOverrides.LANNERASubmitForm ??
							(HasFeature(Feature.LANNERASubmitForm) && OnKeyCode((int)Keys.ITELSUBMIT));
				case AvailableEnum.ItemAge:
					return AvailableOverrides.ItemAge ?? !IsRemodelerProduct;
				case AvailableEnum.JobViewExport:
					return AvailableOverrides.JobViewExport ?? OnKeyCode((int)Keys.JOBVIEWEXPORT);

				case AvailableEnum.LaborHoursInSummary:
					return AvailableOverrides.LaborHoursInSummary ?? (!IsRemodelerProduct);
				case AvailableEnum.LaborSummary:
					return AvailableOverrides.LaborSummary ?? (!IsRemodelerProduct);
				case AvailableEnum.LangAvailableDeDE:
				case AvailableEnum.LangAvailableEnAU:
				case AvailableEnum.LangAvailableEnGB:
				case AvailableEnum.LangAvailableEnNZ:
				case AvailableEnum.LangAvailableEsES:
				case AvailableEnum.LangAvailableEsMX:
				case AvailableEnum.LangAvailableFrCA:
				case AvailableEnum.LangAvailableFrFR:
				case AvailableEnum.LangAvailableNlNL:
				case AvailableEnum.LangAvailablePtBR:
					// These language cases read no override here. IsLanguageAvailable consults
					// overrides only for es-MX and fr-CA, and with profileLess false those two
					// also need their approval feature or an empty profile code.
					return IsLanguageAvailable(avail, false);
				case AvailableEnum.LimitTo3Coverages:
					return AvailableOverrides.LimitTo3Coverages ?? !IsSolveLioStaff && HasFeature(Feature.LimitTo3Coverages);
				case AvailableEnum.LimitUserIDTo8:
					return AvailableOverrides.LimitUserIDTo8 ?? !IsSolveLioStaff;
				case AvailableEnum.LineItemReplacement:
					return AvailableOverrides.LineItemReplacement ?? true;
				case AvailableEnum.LoanNumber:
					return AvailableOverrides.LoanNumber ?? !IsAvailable(AvailableEnum.TypeOfEst) && !IsRemodelerProduct;
				case AvailableEnum.LockMaxDepreciation:
					return AvailableOverrides.LockMaxDepreciation ?? HasFeature(Feature.LockMaxDepreciation);
				case AvailableEnum.ModifyWasteInspectionSettings:
					return AvailableOverrides.ModifyWasteInspectionSettings ?? !HasFeature(Feature.LockDownWasteInspectionSettings);
				case AvailableEnum.LockLineDescriptionAndUnitType:
					return AvailableOverrides.LockLineDescriptionAndUnitType ?? HasFeature(Feature.LockLineDescriptionAndUnitType);
				case AvailableEnum.LoginUserIDDefaultToSystem:
					return AvailableOverrides.LoginUserIDDefaultToSystem ?? IsSolveLioStaff;
				case AvailableEnum.LossRecap:
					// Also needs Depreciation, so a profile with NoDepreciation loses the loss
					// recap.
					return AvailableOverrides.LossRecap ?? !HasFeature(Feature.NoClaimManager) && !IsRemodelerProduct && IsAvailable(AvailableEnum.Depreciation);

				case AvailableEnum.LossReportingFullFencingReplacement:
					return AvailableOverrides.LossReportingFullFencingReplacement ?? HasFeature(Feature.LossReportingFullFencingReplacement);
				case AvailableEnum.LossReportingFullHVACComponentReplacement:
					return AvailableOverrides.LossReportingFullHVACComponentReplacement ?? HasFeature(Feature.LossReportingFullHVACComponentReplacement);
				case AvailableEnum.LossReportingFullRoofReplacement:
					return AvailableOverrides.LossReportingFullRoofReplacement ?? HasFeature(Feature.LossReportingFullRoofReplacement);
				case AvailableEnum.LossReportingFullSidingReplacement:
					return AvailableOverrides.LossReportingFullSidingReplacement ?? HasFeature(Feature.LossReportingFullSidingReplacement);
				case AvailableEnum.LossReportingFullWoodFlooringReplacement:
					return AvailableOverrides.LossReportingFullWoodFlooringReplacement ?? HasFeature(Feature.LossReportingFullWoodFlooringReplacement);
				case AvailableEnum.LossReportingPaidBillOnly:
					return AvailableOverrides.LossReportingPaidBillOnly ?? HasFeature(Feature.LossReportingPaidBillOnly);
				case AvailableEnum.LossReportingWaiver:
					return AvailableOverrides.LossReportingWaiver ?? HasFeature(Feature.LossReportingWaiver);

				case AvailableEnum.LossSetupPage:
					return AvailableOverrides.LossSetupPage ?? !IsRemodelerProduct;
				case AvailableEnum.ManagementInformationReview:
					return AvailableOverrides.ManagementInformationReview ?? HasFeature(Feature.ManagementInformationReview);
				case AvailableEnum.ManageProfiles:
					// Every listed condition must hold, so an online build always loses profile
					// management.
					return AvailableOverrides.ManageProfiles ?? (!IsSolveLioStaff && HasPrivilege(PrivilegeEnum.ModifySecurityGroups) && !IsDemo && !IsRemodelerProduct && BuildType.Online == BuildOnlineEnum.NotOnline);
				case AvailableEnum.MandatoryLANNERAAreaOfLoss:
					return AvailableOverrides.MandatoryLANNERAAreaOfLoss ?? HasFeature(Feature.MandatoryLANNERAAreaOfLoss);
				case AvailableEnum.MarginAndMarkup:
					return AvailableOverrides.MarginAndMarkup ?? (IsRemodelerProduct);
				case AvailableEnum.MergeCompletedProject:
					return AvailableOverrides.MergeCompletedProject ?? !IsSolveLioStaff;
				case AvailableEnum.MetricUnits:
					return AvailableOverrides.MetricUnits ?? InstanceProduct == BuildProductEnum.Global;
				case AvailableEnum.ModifyActivityReportEntries:
					return AvailableOverrides.ModifyActivityReportEntries ??
							HasPrivilege(PrivilegeEnum.ModifyActivityReportEntries);
				case AvailableEnum.ModifyAddressGroups:
					return AvailableOverrides.ModifyAddressGroups ?? HasPrivilege(PrivilegeEnum.ModifyAddressGroups);
				case AvailableEnum.ModifyAddressGroupsAll:
					return AvailableOverrides.ModifyAddressGroupsAll ?? HasPrivilege(PrivilegeEnum.ModifyAddressGroupsAll);
				case AvailableEnum.ModifyCompanyHeader:
					// The lock feature is bypassed for the profile owner. Short-circuit evaluation
					// means IsProfileOwner runs only when the lock feature is on.
					return AvailableOverrides.ModifyCompanyHeader ??
							(HasPrivilege(PrivilegeEnum.ModifyCompanyHeader) && (!HasFeature(Feature.LockCompanyHeaders) || this.IsProfileOwner()));
				case AvailableEnum.ModifyConvertedCoverages:
					return AvailableOverrides.ModifyConvertedCoverages ?? ProfileCode != "72";
				case AvailableEnum.ModifyGlobalOfficeTemplates:
					// An empty profile code fails first, so IsProfileOwner and its profile check
					// never run for it.
					return AvailableOverrides.ModifyGlobalOfficeTemplates ??
							!string.IsNullOrEmpty(ProfileCode) && this.IsProfileOwner() && HasPrivilege(PrivilegeEnum.XferPublish);
				case AvailableEnum.ModifyEnvironmentSettings:
					return AvailableOverrides.ModifyEnvironmentSettings ?? HasPrivilege(PrivilegeEnum.ModifySystemSetup);
				case AvailableEnum.ModifyInspectionXpertSettings:
					return AvailableOverrides.ModifyInspectionXpertSettings ?? false;
				case AvailableEnum.ModifyModelOpeningStatement:
					return AvailableOverrides.ModifyModelOpeningStatement ??
							(HasPrivilege(PrivilegeEnum.ModifyModelOpeningStatement) && (!HasFeature(Feature.LockModelOpeningStatements) || this.IsProfileOwner()));
				case AvailableEnum.ModifyModelOpeningStatementInEstimate:
					return AvailableOverrides.ModifyModelOpeningStatementInEstimate ?? !IsSolveLioStaff;
				case AvailableEnum.ModifyNotesOnAssignment:
					return AvailableOverrides.ModifyNotesOnAssignment ?? HasFeature(Feature.ModifyNotesOnAssignment);
				case AvailableEnum.ModifyPasswords:
					return AvailableOverrides.ModifyPasswords ?? HasPrivilege(PrivilegeEnum.ModifyPasswords);
				case AvailableEnum.ModifyPropertyClaimAgreement:
					return AvailableOverrides.ModifyPropertyClaimAgreement ??
							(HasPrivilege(PrivilegeEnum.ModifyPropertyClaimAgreement) && (!HasFeature(Feature.LockPropertyClaimAgreements) || this.IsProfileOwner()));
				case AvailableEnum.ModifySecurityGroups:
					return AvailableOverrides.ModifySecurityGroups ?? HasPrivilege(PrivilegeEnum.ModifySecurityGroups);
				case AvailableEnum.ModifySystemSetup:
					return AvailableOverrides.ModifySystemSetup ??
							(HasPrivilege(PrivilegeEnum.ModifySystemSetup) && (!HasFeature(Feature.LockSystemSettings) || this.IsProfileOwner()));
				case AvailableEnum.ModifyTaxes:
					return AvailableOverrides.ModifyTaxes ?? HasFeature(Feature.AllowModifyTaxes);
				case AvailableEnum.ModifyUserInformation:
					return AvailableOverrides.ModifyUserInformation ?? HasPrivilege(PrivilegeEnum.ModifyUserInformation);
				case AvailableEnum.ModifyUserInformationAll:
					return AvailableOverrides.ModifyUserInformationAll ?? HasPrivilege(PrivilegeEnum.ModifyUserInformationAll);
				case AvailableEnum.ModifyUserLicenses:
					return AvailableOverrides.ModifyUserLicenses ?? HasPrivilege(PrivilegeEnum.ModifyUserInformationAll);
				case AvailableEnum.Mortgagee:
					return AvailableOverrides.Mortgagee ??
							(!IsAvailable(AvailableEnum.TypeOfEst) && !IsRemodelerProduct &&
							!HasFeature(Feature.HideMortgageeField));
				//GRT1556220 - Per Client: Different situations can be handled individually:
				case AvailableEnum.NameEnabledForAsgn:
					return AvailableOverrides.NameEnabledForAsgn ?? HasFeature(Feature.EnableNameForAsgn);
				case AvailableEnum.NameEnabledIfEmptyOnAsgn:
					return AvailableOverrides.NameEnabledIfEmptyOnAsgn ?? HasFeature(Feature.EnableNameIfEmptyOnAsgn) && BuildType.Online == BuildOnlineEnum.NotOnline;

				case AvailableEnum.NFIP:
					// Parsed as "override ?? (not Global && not UKClaimReports)", the same test as
					// AdjFileNumVisible.
					return AvailableOverrides.NFIP ?? (InstanceProduct != BuildProductEnum.Global) &&
							 !IsAvailable(AvailableEnum.UKClaimReports);

				case AvailableEnum.NonPlItemInEst:
					return AvailableOverrides.NonPlItemInEst ?? HasFeature(Feature.NonPlItemInEst);

				case AvailableEnum.NumRoomsAffected:
					return AvailableOverrides.NumRoomsAffected ?? HasFeature(Feature.NumRoomsAffected);
				case AvailableEnum.OfficeTemplateEditor:
					return AvailableOverrides.OfficeTemplateEditor ?? HasPrivilege(PrivilegeEnum.OfficeTemplateEditor);
				case AvailableEnum.OnlyAllowProfileSpecificPriceLists:
					return AvailableOverrides.OnlyAllowProfileSpecificPriceLists ?? HasFeature(Feature.OnlyAllowProfileSpecificPriceLists);
				case AvailableEnum.OnsiteCheckbox:
					return AvailableOverrides.OnsiteCheckbox ?? HasFeature(Feature.UseOnsiteCheckbox);
				case AvailableEnum.OPDefault:
					return AvailableOverrides.OPDefault ?? !HasFeature(Feature.DisableOPDefault);
				case AvailableEnum.OPDefaultModification:
					return AvailableOverrides.OPDefaultModification ?? !HasFeature(Feature.DisableOPDefaultModification);
				case AvailableEnum.OpeningStmnt12PntFont:
					// These are exact, case-sensitive comparisons, so "8k" does not match "8K".
					return AvailableOverrides.OpeningStmnt12PntFont ??
							(ProfileCode == "72" || ProfileCode == "8K" || ProfileCode == "75" || ProfileCode == "8X" || ProfileCode == "92" || ProfileCode == "5M");
				case AvailableEnum.OverheadAndProfit:
					return AvailableOverrides.OverheadAndProfit ?? !IsRemodelerProduct && !HasFeature(Feature.NoOverheadAndProfit);

				case AvailableEnum.OwnSupport:
					return AvailableOverrides.OwnSupport ?? CompanyType == CompanyTypeEnum.SolveLio;

				case AvailableEnum.PaidIfIncurred:
					return AvailableOverrides.PaidIfIncurred ?? HasFeature(Feature.PaidIfIncurred);

				case AvailableEnum.PasswordNotUsedOpt:
					return AvailableOverrides.PasswordNotUsedOpt ?? !HasFeature(Feature.NoPasswordNotUsedOpt) && BuildType.Online == BuildOnlineEnum.NotOnline;
				case AvailableEnum.PayActualRepCost:
					return AvailableOverrides.PayActualRepCost ?? HasFeature(Feature.PayActRepCost);

				case AvailableEnum.PaymentTracker:
					return AvailableOverrides.PaymentTracker ??
							(HasFeature(Feature.PaymentTracker) && !IsRemodelerProduct);
				case AvailableEnum.PaymentTrackerExcelExportImport:
					return AvailableOverrides.PaymentTrackerExcelExportImport ?? HasFeature(Feature.PaymentTrackerExcelExportImport);
				case AvailableEnum.PendingStatus:
					return AvailableOverrides.PendingStatus ?? HasFeature(Feature.EstPending);
				case AvailableEnum.PerformFeedbackProcess:
					return AvailableOverrides.PerformFeedbackProcess ?? HasPrivilege(PrivilegeEnum.PerformFeedbackProcess);
				case AvailableEnum.Permit:
					return AvailableOverrides.Permit ?? !HasFeature(Feature.PermitAsLineItem);
				case AvailableEnum.PhoneEnabledForAssignments:
					return AvailableOverrides.PhoneEnabledForAssignments ?? HasFeature(Feature.PhoneControlEnabledForAssignments);
				case AvailableEnum.PLAllowChangesFromEst:
					return AvailableOverrides.PLAllowChangesFromEst ?? true;
				case AvailableEnum.PLFilterByPhase:
					return AvailableOverrides.PLFilterByPhase ?? !IsRemodelerProduct;
				case AvailableEnum.PolicyNumberRequiredOnAssignment:
					return AvailableOverrides.PolicyNumberRequiredOnAssignment ??
							(IsAvailable(AvailableEnum.Coverages) && // which includes Remodeler
								(HasFeature(Feature.ClaimAndPolicyNumbersRequired) ||
									(!IsAvailable(AvailableEnum.TolModifiable) &&
										IsAvailable(AvailableEnum.TypeOfEst))));
				case AvailableEnum.PolicyNumberRequiredOnNonAssignment:
					return AvailableOverrides.PolicyNumberRequiredOnNonAssignment ??
							(IsAvailable(AvailableEnum.Coverages) && // which includes Remodeler
								(false // just leaves or Toggles AND clauses to be kept in same on/off relationship with conditions
									|| ((!IsAvailable(AvailableEnum.TypeOfEst) && (ProfileCode != "8H"))))
							);
				//GRT1556220 - Per Client: Different situations can be handled individually:
				case AvailableEnum.PolicyNumIfEmptyOnAsgn:
					return AvailableOverrides.PolicyNumIfEmptyOnAsgn ?? HasFeature(Feature.EnablePolicyNumIfEmptyOnAsgn);
				case AvailableEnum.PolicyType:
					return AvailableOverrides.PolicyType ?? !HasFeature(Feature.HidePolicyTypeField);
				case AvailableEnum.PreserveItemDescriptionWhenReplacingCB:
					return AvailableOverrides.PreserveItemDescriptionWhenReplacingCb ?? !HasFeature(Feature.DisablePreserveItemDescriptionWhenReplacingCB);

				case AvailableEnum.PrintEnWithNonEnCulture:
					return AvailableOverrides.PrintEnWithNonEnCulture ?? HasFeature(Feature.PrintEnglishWithCulture) && BuildType.Online == BuildOnlineEnum.NotOnline;

				case AvailableEnum.PrintUIAttachToEmail:
					return AvailableOverrides.PrintUIAttachToEmail ?? !HasFeature(Feature.HidePrintUIAttachToEmail);
				case AvailableEnum.PrintUILineItemDetail:
					return AvailableOverrides.PrintUILineItemDetail ?? !HasFeature(Feature.HidePrintUILIDTab);

				// Not used by Fusion - only Xps docs
				case AvailableEnum.PrintUnattachedNotesInPTReports:
					return AvailableOverrides.PrintUnattachedNotesInPTReports ?? (ProfileCode == "72");
				case AvailableEnum.PrivilegeExportReport:
					// Any one of the seven feature-and-key pairs, or IRMSInstalled, is enough, and
					// demo mode always blocks the result.
					return AvailableOverrides.PrivilegeExportReport ??
							(((HasFeature(Feature.ProjectXmlExportHeaderAllowed) && OnKeyCode((int)Keys.ExportHeader)) ||
							(HasFeature(Feature.ProjectXmlExportCoversheetAllowed) && OnKeyCode((int)Keys.ExportCoversheet)) ||
							(HasFeature(Feature.ProjectXmlExportCoveragesAllowed) && OnKeyCode((int)Keys.ExportCoverages)) ||
							(HasFeature(Feature.ProjectXmlExportLineItemsAllowed) && OnKeyCode((int)Keys.ExportLineItems)) ||
							(HasFeature(Feature.ProjectXmlExportRecapByCategoryAllowed) && OnKeyCode((int)Keys.ExportRecapByCategory)) ||
							(HasFeature(Feature.ProjectXmlExportRecapByRoomAllowed) && OnKeyCode((int)Keys.ExportRecapByRoom)) ||
							(HasFeature(Feature.ProjectXmlExportReportTotalsAllowed) && OnKeyCode((int)Keys.ExportReportTotals)) || IRMSInstalled())
							&& !IsDemo);

				case AvailableEnum.ProductKeyVisible:
					return AvailableOverrides.ProductKeyVisible ?? true;
				case AvailableEnum.ProfileCompanies:
					return AvailableOverrides.ProfileCompanies ?? HasFeature(Feature.UseProfileCompanies);
				case AvailableEnum.ProfileInStatusBar:
					return AvailableOverrides.ProfileInStatusBar ??
							(!IsRemodelerProduct || DebugMode.AllowProfilesInXactRemodel);
				case AvailableEnum.ProfileOwner:
					return AvailableOverrides.ProfileOwner ?? IsProfileOwner();
				case AvailableEnum.ProjectFilterShowsByDefault:
					return AvailableOverrides.ProjectFilterShowsByDefault ?? IsSolveLioStaff;
				case AvailableEnum.ProjectInfoInsteadOfClaimInfo:
					return AvailableOverrides.ProjectInfoInsteadOfClaimInfo ?? IsRemodelerProduct;
				case AvailableEnum.ProjectManagement:
					return AvailableOverrides.ProjectManagement ?? OnKeyCode((int)Keys.ProjectManagement);
				case AvailableEnum.ProjectNameAutofill:
					return AvailableOverrides.ProjectNameAutofill ?? (CompanyType != CompanyTypeEnum.SolveLio && ((int)CompanyType != 233));
				case AvailableEnum.ProjectRecycleBin:
					return AvailableOverrides.ProjectRecycleBin ?? InstanceProduct != BuildProductEnum.LordeVex;
				case AvailableEnum.ProjectType:
					return AvailableOverrides.ProjectType ?? !IsRemodelerProduct;
				case AvailableEnum.ProjectXmlExport:
					// Has no override of its own. It is true when any of the seven listed export
					// cases is true, and each of those applies its own override.
					return (IsAvailable(AvailableEnum.ProjectXmlExportHeader) || IsAvailable(AvailableEnum.ProjectXmlExportCoversheet) ||
							IsAvailable(AvailableEnum.ProjectXmlExportCoverages) || IsAvailable(AvailableEnum.ProjectXmlExportLineItems) ||
							IsAvailable(AvailableEnum.ProjectXmlExportRecapByRoom) || IsAvailable(AvailableEnum.ProjectXmlExportRecapByCategory) ||
							IsAvailable(AvailableEnum.ProjectXmlExportReportTotals));
				case AvailableEnum.ProjectXmlExportCoverages:
					// Grouping is "((feature && key) || IRMSInstalled) && not demo". For example,
					// without the feature but with IRMS installed, the export is allowed outside
					// demo mode. The export cases below follow the same shape.
					return AvailableOverrides.ProjectXmlExportCoverages ??
							((HasFeature(Feature.ProjectXmlExportCoveragesAllowed) && OnKeyCode((int)Keys.ExportCoverages) || IRMSInstalled()) && !IsDemo);
				case AvailableEnum.ProjectXmlExportCoversheet:
					return AvailableOverrides.ProjectXmlExportCoversheet ??
							((HasFeature(Feature.ProjectXmlExportCoversheetAllowed) && OnKeyCode((int)Keys.ExportCoversheet) || IRMSInstalled()) && !IsDemo);
				case AvailableEnum.ProjectXmlExportHeader:
					return AvailableOverrides.ProjectXmlExportHeader ??
							((HasFeature(Feature.ProjectXmlExportHeaderAllowed) && OnKeyCode((int)Keys.ExportHeader) || IRMSInstalled()) && !IsDemo);
				case AvailableEnum.ProjectXmlExportLineItemBreakdown:
					return AvailableOverrides.ProjectXmlExportLineItemBreakdown ??
							((HasFeature(Feature.ProjectXmlExportLineItemBreakdownAllowed) && OnKeyCode((int)Keys.ExportLineBreakdown) || IRMSInstalled()) && !IsDemo);
				case AvailableEnum.ProjectXmlExportLineItems:
					return AvailableOverrides.ProjectXmlExportLineItems ??
							((HasFeature(Feature.ProjectXmlExportLineItemsAllowed) && OnKeyCode((int)Keys.ExportLineItems) || IRMSInstalled()) && !IsDemo);
				case AvailableEnum.ProjectXmlExportRecapByCategory:
					return AvailableOverrides.ProjectXmlExportRecapByCategory ??
							((HasFeature(Feature.ProjectXmlExportRecapByCategoryAllowed) && OnKeyCode((int)Keys.ExportRecapByCategory) || IRMSInstalled()) && !IsDemo);
				case AvailableEnum.ProjectXmlExportRecapByRoom:
					return AvailableOverrides.ProjectXmlExportRecapByRoom ??
							((HasFeature(Feature.ProjectXmlExportRecapByRoomAllowed) && OnKeyCode((int)Keys.ExportRecapByRoom) || IRMSInstalled()) && !IsDemo);
				case AvailableEnum.ProjectXmlExportReportTotals:
					return AvailableOverrides.ProjectXmlExportReportTotals ??
							((HasFeature(Feature.ProjectXmlExportReportTotalsAllowed) && OnKeyCode((int)Keys.ExportReportTotals) || IRMSInstalled()) && !IsDemo);
				case AvailableEnum.PSAExport:
					return AvailableOverrides.PSAExport ?? OnKeyCode((int)Keys.PSAEXPORT);
				case AvailableEnum.PSPWarrantyInSFRoughDraftXML:
					return AvailableOverrides.PSPWarrantyInSFRoughDraftXML ?? !IsSolveLioStaff;
				case AvailableEnum.PTBenefitsWithinCoverage:
					return AvailableOverrides.PTBenefitsWithinCoverage ?? HasFeature(Feature.PTBenefitsWithinCoverage);
				case AvailableEnum.QRACVError:
					return AvailableOverrides.QRACVError ?? !HasFeature(Feature.QRACVErrorNoShow);
				case AvailableEnum.QuickEntry:
					return AvailableOverrides.QuickEntry ?? true;
				case AvailableEnum.QuickEntryCalcCol:
					return AvailableOverrides.QuickEntryCalcCol ?? IsSolveLioStaff;

				case AvailableEnum.ReassignEstimatesAll:
					return AvailableOverrides.ReassignEstimatesAll ?? HasPrivilege(PrivilegeEnum.ReassignEstimatesAll);
				case AvailableEnum.ReassignEstimatesUser:
					return AvailableOverrides.ReassignEstimatesUser ?? HasPrivilege(PrivilegeEnum.ReassignEstimatesUser);

				case AvailableEnum.ReceiptARCIncludesAllACV:
					return AvailableOverrides.ReceiptARCIncludesAllACV ?? HasFeature(Feature.ReceiptARCIncludesAllACV);

				case AvailableEnum.ReceiptARCNoModify:
					return AvailableOverrides.ReceiptARCNoModify ?? HasFeature(Feature.ReceiptARCNoModify);

				case AvailableEnum.RecordOnly:
					// Exact match on profile code "2T". UploadDiscountedItems, SFPaidIfIncurred
					// and TxtReport test the same code.
					return AvailableOverrides.RecordOnly ?? ProfileCode == "2T";

				#region agent domain

				case AvailableEnum.Reference:
					return AvailableOverrides.Reference ?? HasFeature(Feature.Reference);
				case AvailableEnum.ReferenceIsInsurer:
					return AvailableOverrides.ReferenceIsInsurer ?? HasFeature(Feature.ReferenceIsInsurer) && InstanceProduct == BuildProductEnum.Global;

				#endregion

				case AvailableEnum.RegionalSketchDefaults:
					return AvailableOverrides.RegionalSketchDefaults ??
							(InstanceProduct != BuildProductEnum.Global);
				case AvailableEnum.RegisterWithXactNet:
					return AvailableOverrides.RegisterWithXactNet ??
							(HasPrivilege(PrivilegeEnum.XferRecv) && !IsDemo);
				case AvailableEnum.Remodeler:
					return AvailableOverrides.Remodeler ?? IsRemodelerProduct;

				case AvailableEnum.RemoveAfterUpload:
					// Offline builds only. After that, either a SolveLio non-workstation install
					// or the RemoveAfterUpload feature is enough.
					return AvailableOverrides.RemoveAfterUpload ??
							(BuildType.Online == BuildOnlineEnum.NotOnline && (IsSolveLioStaff && !ApplicationData.IsWorkStation || HasFeature(Feature.RemoveAfterUpload)));

				case AvailableEnum.RenameEstimatesAll:
					return AvailableOverrides.RenameEstimatesAll ?? HasPrivilege(PrivilegeEnum.RenameEstimatesAll);
				case AvailableEnum.RenameEstimatesUser:
					return AvailableOverrides.RenameEstimatesUser ?? HasPrivilege(PrivilegeEnum.RenameEstimatesUser);
				case AvailableEnum.RenamePriceLists:
					return AvailableOverrides.RenamePriceLists ?? IsAvailable(AvailableEnum.EditPriceLists);
				case AvailableEnum.RepairedBy:
					return AvailableOverrides.RepairedBy ?? (!IsRemodelerProduct);
				case AvailableEnum.RepairedByPreferenceDefault:
					// Parsed as "override ?? (Global && RepairedBy && HomeownerItem)", so a
					// remodeler build, which loses RepairedBy, never gets this default without an
					// override.
					return AvailableOverrides.RepairedByPreferenceDefault ??
							(InstanceProduct == BuildProductEnum.Global) && IsAvailable(AvailableEnum.RepairedBy) && IsAvailable(AvailableEnum.HomeownerItem);
				case AvailableEnum.ReportDemoWatermark:
					return AvailableOverrides.ReportDemoWatermark ?? IsDemo;

				case AvailableEnum.ReportedCostAndReplColVisible:
					return AvailableOverrides.ReportedCostAndReplColVisible ?? !IsRemodelerProduct;

				case AvailableEnum.ReportEditor:
					return AvailableOverrides.ReportEditor ??
							(HasPrivilege(PrivilegeEnum.EditReports) && !HasFeature(Feature.NoReportEditor) && BuildType.Online == BuildOnlineEnum.NotOnline);
				case AvailableEnum.RepriceEstimatesAll:
					return AvailableOverrides.RepriceEstimatesAll ?? HasPrivilege(PrivilegeEnum.RepriceEstimatesAll);
				case AvailableEnum.RepriceEstimatesUser:
					return AvailableOverrides.RepriceEstimatesUser ?? HasPrivilege(PrivilegeEnum.RepriceEstimatesUser);

				case AvailableEnum.RequestAssignment:
					return AvailableOverrides.RequestAssignment ?? (!IsRemodelerProduct);
				case AvailableEnum.RequestDataFromXNet:
					return AvailableOverrides.RequestDataFromXNet ??
							(HasPrivilege(PrivilegeEnum.XferRequPL) && !IsDemo);
				case AvailableEnum.RequireOverrideReason:
					return AvailableOverrides.RequireOverrideReason ?? !HasFeature(Feature.DoNotRequireOverrideReason);
				case AvailableEnum.ResetQualityReviewAvailable:
					return AvailableOverrides.ResetQualityReviewAvailable ?? !IsSolveLioStaff;
				case AvailableEnum.ResetStatusOnAsgn:
					return AvailableOverrides.ResetStatusOnAsgn ?? !HasFeature(Feature.DontResetStatusOnAsgn); // note this will be a default on, and is an exception for a toggled feature
				case AvailableEnum.RestoreArchivedPriceList:
					return AvailableOverrides.RestoreArchivedPriceList ?? true;
				case AvailableEnum.RFTEditorHelp:
					return AvailableOverrides.RFTEditorHelp ?? !IsSolveLioStaff;
				case AvailableEnum.RoofingReplacementInfo:
					return AvailableOverrides.RoofingReplacementInfo ?? HasFeature(Feature.RoofingReplacementInfo);
				case AvailableEnum.RoofingSquaresVariable:
					return AvailableOverrides.RoofingSquaresVariable ?? (InstanceProduct != BuildProductEnum.Global);
				case AvailableEnum.RoofTypeAndAge:
					return AvailableOverrides.RoofTypeAndAge ?? HasFeature(Feature.RoofTypeAndAge);
				case AvailableEnum.RoofTypeAndAgeEditable:
					return AvailableOverrides.RoofTypeAndAgeEditable ?? HasFeature(Feature.RoofTypeAndAgeEditable);
				case AvailableEnum.RequestDataFromEagleView:
					return AvailableOverrides.RequestDataFromEagleView ??
							OnKeyCode((int)Keys.EagleView) && InstanceProduct != BuildProductEnum.Global;
				case AvailableEnum.RequestDataFromGeoEstimator:
					return AvailableOverrides.RequestDataFromGeoEstimator ??
							HasFeature(Feature.GeoEstimatorRequest) && OnKeyCode((int)Keys.ROOF_GEOESTIMATOR_TAB) && InstanceProduct != BuildProductEnum.Global;
				case AvailableEnum.RunServerScheduler:
					return AvailableOverrides.RunServerScheduler ?? HasPrivilege(PrivilegeEnum.RunServerScheduler);
				case AvailableEnum.Salvage:
					return AvailableOverrides.Salvage ?? !IsRemodelerProduct;
				case AvailableEnum.SalvageRetentionPerItem:
					return AvailableOverrides.SalvageRetentionPerItem ?? HasFeature(Feature.SalvRetPerItem);
				case AvailableEnum.SampleEstRpt:
					return AvailableOverrides.SampleEstRpt ?? ProfileCode == "72";
				case AvailableEnum.SaveIterationInEst:
					return AvailableOverrides.SaveIterationInEst ?? DebugMode.SaveIteration;
				case AvailableEnum.Scheduler:
					// All of the fallback is one expression: no demo mode, no data path override,
					// and the XactNet or send privilege.
					return AvailableOverrides.Scheduler ??
							!IsDemo && Paths.DataPathOverride.Length == 0 && // always disable the scheduler when attempting to run a msregistered xact application. It will either screw up your production db, or access the temp db.
									(HasPrivilege(PrivilegeEnum.XactNet) || HasPrivilege(PrivilegeEnum.XferSend));

				case AvailableEnum.SecuritySetup:
					// Parsed as "override ?? (not SolveLio && not 233 && (view or modify
					// privilege))".
					return AvailableOverrides.SecuritySetup ?? CompanyType != CompanyTypeEnum.SolveLio && (int)CompanyType != 233 &&
							(HasPrivilege(PrivilegeEnum.ViewSecurityGroups) || HasPrivilege(PrivilegeEnum.ModifySecurityGroups));

				case AvailableEnum.SendEnglishReports:
					return AvailableOverrides.SendEnglishReports ?? !HasFeature(Feature.DoNotSendEnglishReports);

				case AvailableEnum.SendOnCompleteOption:
					return AvailableOverrides.SendOnCompleteOption ?? CompanyType == CompanyTypeEnum.SolveLio;

				case AvailableEnum.SevenLineCompanyHeader:
					return AvailableOverrides.SevenLineCompanyHeader ?? (InstanceProduct == BuildProductEnum.Global);
				case AvailableEnum.SFCoverageOptions:
					return AvailableOverrides.SFCoverageOptions ?? IsSolveLioStaff;
				case AvailableEnum.SFHelps:
					return AvailableOverrides.SFHelps ?? IsSolveLioStaff;
				case AvailableEnum.SFPaidIfIncurred:
					return AvailableOverrides.SFPaidIfIncurred ?? (ProfileCode == "2T" && HasFeature(Feature.PaidIfIncurred));
				case AvailableEnum.SFSupport:
					return AvailableOverrides.SFSupport ?? IsSolveLioStaff;
				case AvailableEnum.ShowApplyAllButtonInInspectionUI:
					return AvailableOverrides.ShowApplyAllButtonInInspectionUI ?? true;
				case AvailableEnum.ShowExtendMySubscriptionLink:
					return AvailableOverrides.ShowExtendMySubscriptionLink ?? !IsSolveLioStaff;

				case AvailableEnum.ShowGreenItems:
					return AvailableOverrides.ShowGreenItems ??
							(InstanceProduct != BuildProductEnum.Global);
				case AvailableEnum.ShowGreenItemsInQuickEntry:
					return AvailableOverrides.ShowGreenItemsInQuickEntry ?? (InstanceProduct != BuildProductEnum.Global && !IsSolveLioStaff);
				case AvailableEnum.ShowLineItemTags:
					return AvailableOverrides.ShowLineItemTags ?? !IsSolveLioStaff;
				case AvailableEnum.ShowProjectPreview:
					return AvailableOverrides.ShowProjectPreview ?? !IsSolveLioStaff;
				case AvailableEnum.ShowUsersButtonInControlCenterToolStrip:
					return AvailableOverrides.ShowUsersButtonInControlCenterToolStrip ?? IsSolveLioStaff;

				case AvailableEnum.SignatureCapture:
					return AvailableOverrides.SignatureCapture ?? HasFeature(Feature.SignatureCapture);
				case AvailableEnum.SketchFineTuneByFeature:
					return AvailableOverrides.SketchFineTuneByFeature ?? (InstanceProduct != BuildProductEnum.Global);

				case AvailableEnum.SketchHVACWizard:
					return AvailableOverrides.SketchHVACWizard ??
							(InstanceProduct != BuildProductEnum.Global);
				case AvailableEnum.SketchOnlineTemplate:
					return AvailableOverrides.SketchOnlineTemplate ?? (!IsRemodelerProduct);
				case AvailableEnum.SketchProperties:
					return AvailableOverrides.SketchProperties ?? true;

				case AvailableEnum.SketchRoofExport:
					return AvailableOverrides.SketchRoofExport ?? OnKeyCode((int)Keys.ROOF_SKETCH_EXPORT);

				case AvailableEnum.SketchSymbolsList:
					return AvailableOverrides.SketchSymbolsList ?? !HasFeature(Feature.HidbrimeRelSymbolsList);

				case AvailableEnum.SketchUploadToGallery:
					return AvailableOverrides.SketchUploadToGallery ?? HasFeature(Feature.SketchGallery);
				case AvailableEnum.SpeechRecognitionAllowed:
					return AvailableOverrides.SpeechRecognitionAllowed ?? BuildType.Online == BuildOnlineEnum.NotOnline;
				case AvailableEnum.SpellChecker:
					// Compares the process culture, not this session's CultureCode, so changing
					// the translator's culture does not change this result.
					return AvailableOverrides.SpellChecker ?? Cultures.Current != SysLang.CULTURE_DUTCH_NL;
				case AvailableEnum.SquareYardsVariable:
					return AvailableOverrides.SquareYardsVariable ?? (InstanceProduct != BuildProductEnum.Global);
				case AvailableEnum.StatusCardInAdmin:
					return AvailableOverrides.StatusCardInAdmin ?? (IsRemodelerProduct);

				case AvailableEnum.SubcontractorItem:
					return AvailableOverrides.SubcontractorItem ?? (IsRemodelerProduct);
				case AvailableEnum.SupportingEventsTabInEstimate:
					return AvailableOverrides.SupportingEventsTabInEstimate ?? true;
				case AvailableEnum.SystemDateTimeValidation:
					return AvailableOverrides.SystemDateTimeValidation ?? true;
				case AvailableEnum.SystemHolidays:
					return AvailableOverrides.SystemHolidays ?? (InstanceProduct != BuildProductEnum.Global);

				case AvailableEnum.TagsInPL:
					return AvailableOverrides.TagsInPL ?? InstanceProduct == BuildProductEnum.Global;
				case AvailableEnum.TemplateEditButton:
					return AvailableOverrides.TemplateEditButton ?? !HasFeature(Feature.HideEditButtonInTemplateDocumentSection);
				case AvailableEnum.TemplatePath:
					return AvailableOverrides.TemplatePath ?? !HasFeature(Feature.HideEditButtonInTemplateDocumentSection);
				case AvailableEnum.TempProjectName:
					return AvailableOverrides.TempProjectName ??
							InstanceProduct != BuildProductEnum.Global && !IsAvailable(AvailableEnum.FormattedProjectNames);

				case AvailableEnum.ThirdPartyCommunicate:
					return AvailableOverrides.ThirdPartyCommunicate ?? HasFeature(Feature.ThirdPartyCommunicate);
				case AvailableEnum.TimeAndMaterial:
					// The feature is required, and then either the time-and-material key or a
					// remodeler product.
					return AvailableOverrides.TimeAndMaterial ?? HasFeature(Feature.TimeAndMaterial) && (OnKeyCode((int)Keys.TIME_N_MATERIAL) || IsRemodelerProduct);

				case AvailableEnum.TOLIfEmptyOnAsgn:
					return AvailableOverrides.TOLIfEmptyOnAsgn ?? HasFeature(Feature.EnableTOLIfEmptyOnAsgn) && BuildType.Online == BuildOnlineEnum.NotOnline;
				case AvailableEnum.TolListSelectOnly:
					// Parsed as "override ?? (feature || SolveLio)".
					return AvailableOverrides.TolListSelectOnly ?? HasFeature(Feature.TolListSelectOnly) || CompanyType == CompanyTypeEnum.SolveLio;
				case AvailableEnum.TolModifiable:
					return AvailableOverrides.TolModifiable ?? HasFeature(Feature.TolModifiable);

				case AvailableEnum.TotalLoss:
					return AvailableOverrides.TotalLoss ?? HasFeature(Feature.ShowTotalLoss);

				case AvailableEnum.TrackSupplementCorrection:
					return AvailableOverrides.TrackSupplementCorrection ?? HasFeature(Feature.TrackSupplementCorrection);
				case AvailableEnum.TxtReport:
					return AvailableOverrides.TxtReport ??
							(ProfileCode != "2T" && InstanceProduct != BuildProductEnum.Global);
				case AvailableEnum.TypeOfEst:
					return AvailableOverrides.TypeOfEst ?? HasFeature(Feature.TypeOfEst);

				case AvailableEnum.EstTitle:
					return AvailableOverrides.EstTitle ?? (IsRemodelerProduct);

				case AvailableEnum.TypeOfLossRequired:
					return AvailableOverrides.TypeOfLossRequired ??
							(!IsRemodelerProduct && IsAvailable(AvailableEnum.Coverages) && // which includes Remodeler
								!IsAvailable(AvailableEnum.TypeOfEst));
				case AvailableEnum.UKAddressFormat:
					return AvailableOverrides.UKAddressFormat ?? InstanceProduct == BuildProductEnum.Global;
				case AvailableEnum.UKClaimReports:
					return AvailableOverrides.UKClaimReports ?? HasFeature(Feature.UKClaimReports);
				case AvailableEnum.UKCountries:
					return AvailableOverrides.UKCountries ?? InstanceProduct == BuildProductEnum.Global;
				case AvailableEnum.UKDateFormat:
					return AvailableOverrides.UKDateFormat ?? InstanceProduct == BuildProductEnum.Global;
				case AvailableEnum.UKTimeZone:
					return AvailableOverrides.UKTimeZone ?? InstanceProduct == BuildProductEnum.Global;
				case AvailableEnum.UnderwritingChecklist:
					return AvailableOverrides.UnderwritingChecklist ?? HasFeature(Feature.Checklist);

				case AvailableEnum.UploadDiscountedItems:
					return AvailableOverrides.UploadDiscountedItems ?? ProfileCode == "2T";
				case AvailableEnum.UploadInProgressProj:
					return AvailableOverrides.UploadInProgressProj ?? HasFeature(Feature.UploadInProgressProj);
				case AvailableEnum.UploadPriceList:
					return AvailableOverrides.UploadPriceList ?? (!IsDemo);
				case AvailableEnum.UploadProjects:
					// UploadProjects and UploadProjectsOnCCToolBar split AutoUpload by SolveLio
					// staff: the first covers other sessions, and the second covers SolveLio.
					return AvailableOverrides.UploadProjects ?? IsAvailable(AvailableEnum.AutoUpload) && !IsSolveLioStaff;
				case AvailableEnum.UploadProjectsOnCCToolBar:
					return AvailableOverrides.UploadProjectsOnCCToolBar ?? (IsSolveLioStaff && IsAvailable(AvailableEnum.AutoUpload));

				case AvailableEnum.UserSignatureCapture:
					// Always true, and no override is consulted.
					return true;
				case AvailableEnum.UsersOption:
					// Parsed as "override ?? (any of the four privileges)".
					return AvailableOverrides.UsersOption ?? HasPrivilege(PrivilegeEnum.ViewUserSetup) ||
							HasPrivilege(PrivilegeEnum.ViewUserSetupAll) || HasPrivilege(PrivilegeEnum.ModifyUserInformationAll) || HasPrivilege(PrivilegeEnum.ModifyUserInformation);
				case AvailableEnum.UsersOptionIncludesAdminUsers:
					return AvailableOverrides.UsersOptionIncludesAdminUsers ?? !IsSolveLioStaff;
				case AvailableEnum.UsersOptionOnCCToolBar:
					return AvailableOverrides.UsersOptionOnCCToolBar ?? (IsSolveLioStaff && IsAvailable(AvailableEnum.UsersOption));
				//Case 20888: Instance Settings > Options page needs panel for selecting valid tax jurisdiction selection when printing multiple locations on the same estimate...
				case AvailableEnum.ValidTaxJurisdictionToPrint:
					return AvailableOverrides.ValidTaxJurisdictionToPrint ?? (IsSolveLioStaff || HasFeature(Feature.ValidTaxJurisdictionToPrint));
				case AvailableEnum.ValuationModules:
					// Needs an offline build, while Valuation360 below needs an online one. Both
					// also need valuations, a non-Global and non-remodeler product, and the
					// SoldeFen privilege.
					return AvailableOverrides.ValuationModules ?? (HasValuations && InstanceProduct != BuildProductEnum.Global && HasPrivilege(PrivilegeEnum.SoldeFen) && !IsRemodelerProduct && BuildType.Online == BuildOnlineEnum.NotOnline);

				case AvailableEnum.VendorInvoices:
					return AvailableOverrides.VendorInvoices ?? HasFeature(Feature.VendorInvoices);

				case AvailableEnum.ViewEstimatesAll:
					return AvailableOverrides.ViewEstimatesAll ?? HasPrivilege(PrivilegeEnum.ViewEstimatesAll);
				case AvailableEnum.SeeEstimatesAll:
					return AvailableOverrides.SeeEstimatesAll ?? IsAvailable(AvailableEnum.ViewEstimatesAll) || HasPrivilege(PrivilegeEnum.SeeEstimatesAll);
				case AvailableEnum.ViewPriceLists:
					return AvailableOverrides.ViewPriceLists ?? true;
				case AvailableEnum.ViewSecurityGroups:
					return AvailableOverrides.ViewSecurityGroups ?? HasPrivilege(PrivilegeEnum.ViewSecurityGroups);
				case AvailableEnum.ViewSmartObjectsAll:
					return AvailableOverrides.ViewSmartObjectsAll ?? HasPrivilege(PrivilegeEnum.ViewAllSmartObjects);
				case AvailableEnum.ViewSystemSetup:
					return AvailableOverrides.ViewSystemSetup ?? HasPrivilege(PrivilegeEnum.ViewSystemSetup);
				case AvailableEnum.ViewUserSetup:
					return AvailableOverrides.ViewUserSetup ?? HasPrivilege(PrivilegeEnum.ViewUserSetup);
				case AvailableEnum.ViewUserSetupAll:
					return AvailableOverrides.ViewUserSetupAll ?? HasPrivilege(PrivilegeEnum.ViewUserSetupAll);
				case AvailableEnum.WaterLossCategories:
					return AvailableOverrides.WaterLossCategories ?? HasFeature(Feature.WaterLossCategories) || IsSolveLioStaff;
				case AvailableEnum.WorkDoneByLabel:
					return AvailableOverrides.WorkDoneByLabel ?? IsRemodelerProduct;
				case AvailableEnum.WorkOrder:
					return AvailableOverrides.WorkOrder ?? HasFeature(Feature.WorkOrder);

				case AvailableEnum.XactContentsCollaboration:
					return AvailableOverrides.XactContentsCollaboration ?? !HasFeature(Feature.DisableXactContentsCollaboration);
				case AvailableEnum.XactInfo:
					return AvailableOverrides.XactInfo ??
							(HasFeature(Feature.XactInfoCollaboration) && !IsRemodelerProduct && BuildType.Online == BuildOnlineEnum.NotOnline);
				case AvailableEnum.XactNet:
					return AvailableOverrides.XactNet ?? HasPrivilege(PrivilegeEnum.XactNet);
				case AvailableEnum.XactNetHelp:
					return AvailableOverrides.XactNetHelp ?? (!IsRemodelerProduct);
				case AvailableEnum.AltaBex:
					return AvailableOverrides.AltaBex ?? OnKeyCode((int)Keys.ROOF_ALTABEX_LOOKUP) || OnKeyCode((int)Keys.AltaBexLookup);
				case AvailableEnum.SoldeFen:
					return AvailableOverrides.SoldeFen ?? HasPrivilege(PrivilegeEnum.SoldeFen);
				case AvailableEnum.SoldefenModule:
					return AvailableOverrides.SoldefenModule ?? !HasFeature(Feature.NoSoldefenModule);

				//  "XCC" + object you are suppressing, access the appropriate UI for that object

				case AvailableEnum.XCCHideAdjusterEmail:
					return AvailableOverrides.XCCHideAdjusterEmail ?? HasFeature(Feature.XCCHideAdjusterEmail);
				case AvailableEnum.XCCHideEmailText:
					return AvailableOverrides.XCCHideEmailText ?? HasFeature(Feature.XCCHideEmailText);
				case AvailableEnum.XCCInsuredEmail:
					return AvailableOverrides.XCCInsuredEmail ?? !HasFeature(Feature.XCCHideInsuredEmail);

				case AvailableEnum.XferDelete:
					return AvailableOverrides.XferDelete ?? HasPrivilege(PrivilegeEnum.XferDelete);
				case AvailableEnum.XferPublish:
					// Needs the publish privilege, at least one owned profile for the company
					// type, and a build that is not offline.
					return AvailableOverrides.XferPublish ?? HasPrivilege(PrivilegeEnum.XferPublish) && OwnedProfiles.Count != 0 && !(BuildType.Online == BuildOnlineEnum.NotOnline);
				case AvailableEnum.XferRecv:
					return AvailableOverrides.XferRecv ?? HasPrivilege(PrivilegeEnum.XferRecv);
				case AvailableEnum.XferRequPL:
					return AvailableOverrides.XferRequPL ?? HasPrivilege(PrivilegeEnum.XferRequPL) && !IsDemo && !IsAvailable(AvailableEnum.IsLimitedAccess);
				case AvailableEnum.XferSend:
					return AvailableOverrides.XferSend ?? HasPrivilege(PrivilegeEnum.XferSend) && !IsDemo;

				case AvailableEnum.XMLContentsImport:
					return AvailableOverrides.XMLContentsImport ?? HasFeature(Feature.XMLContentsImport);
				case AvailableEnum.XVEmptyDataWarning:
					return AvailableOverrides.XVEmptyDataWarning ?? IsSolveLioStaff;
				case AvailableEnum.ZipcodeEnabledForAsgn:
					return AvailableOverrides.ZipcodeEnabledForAsgn ?? HasFeature(Feature.EnableZipcodeForAsgn);

				case AvailableEnum.Valuation360:
					return AvailableOverrides.Valuation360 ?? OnKeyCode((int)Keys.VALUATION360) && HasValuations && InstanceProduct != BuildProductEnum.Global && !IsRemodelerProduct &&
							BuildType.Online != BuildOnlineEnum.NotOnline && HasPrivilege(PrivilegeEnum.SoldeFen);

				// The field app's drawer sections (Photos and the members added for 275): shown unless the profile's
				// feature that hides the section is on, as InternalNote is decided (001's Hide features stand in the
				// order of Jalterel's Show flags of the same sections: ShowListView/HideListView, ShowAdminInfo/HideAdminInfo,
				// ...). The other added members (ViewSketch, TypeOfEstimate, LostDate, the personnel contacts,
				// FemaFloodDefAffil, SketchToListView) have no such feature: they fall to the default below.
				case AvailableEnum.ItemPriceList:
					// These section cases consult no AvailableOverrides entry.
					return !HasFeature(Feature.HideListView);
				case AvailableEnum.Insured:
					return !HasFeature(Feature.HideAdminInfo);
				case AvailableEnum.Dates:
					return !HasFeature(Feature.HideDates);
				case AvailableEnum.Personnel:
					return !HasFeature(Feature.HidePersonnel);
				case AvailableEnum.Notes:
					return !HasFeature(Feature.HideNotes);
				case AvailableEnum.Pricing:
					return !HasFeature(Feature.HidePricing);
				case AvailableEnum.LaborMinimums:
					return !HasFeature(Feature.HideLaborMinimums);
				case AvailableEnum.AddOns:
					return !HasFeature(Feature.HideAddOns);
				case AvailableEnum.ReportText:
					return !HasFeature(Feature.HideReportText);
				case AvailableEnum.Photos:
					return !HasFeature(Feature.HidePhotos);
				case AvailableEnum.Reports:
					return !HasFeature(Feature.HideReports);
				case AvailableEnum.Forms:
					return !HasFeature(Feature.HideForms);
				case AvailableEnum.Attachments:
					return !HasFeature(Feature.HideAttachments);

				default:
					// Any value without a case, including those named in the comment above,
					// reports unavailable.
					return false;
			}
		}

		public List<string> GetProfilesWithAvailable(AvailableEnum avail)
		{
			// Price-list values take a path that works on a copy of this state and applies the
			// profile-specific rule. Every other value switches this state's own profile.
			if (IsPriceListAvailableEnumValue(avail))
				return ProfilesWithAvailable(avail);

			// brute-force approach used for everything else for now
			var list = new List<string>();

			// Each ChangeProfile swaps this state's caches, and the finally block restores the
			// original profile even if IsAvailable throws.
			var oldProfileCode = ProfileCode;
			try
			{
				// Only profiles that ChangeProfile accepts are tested, and the list keeps the
				// GetValidProfiles order.
				foreach (var profileCode in CoreTables.GetValidProfiles())
				{
					string reason;
					if (ChangeProfile(profileCode, out reason))
					{
						if (IsAvailable(avail))
							list.Add(profileCode);
					}
				}
			}
			finally
			{
				string reason;
				ChangeProfile(oldProfileCode, out reason); // leave it how we found it - HACK - if there is a failure the state is unknown, but this function would not change it...
			}
			return list;
		}

		/// <summary>
		/// These twelve values are decided per profile in ProfilesWithAvailable, where
		/// profile-specific price-list restrictions change the result.
		/// </summary>
		public static bool IsPriceListAvailableEnumValue(AvailableEnum avail)
		{
			switch (avail)
			{
				case AvailableEnum.CompareMergePriceLists:
				case AvailableEnum.CopyPriceLists:
				case AvailableEnum.CreatePriceLists:
				case AvailableEnum.DeletePriceLists:
				case AvailableEnum.EditPriceLists:
				case AvailableEnum.FactorPriceLists:
				case AvailableEnum.FrequentlyUsedPLItemsReport:
				case AvailableEnum.RenamePriceLists:
				case AvailableEnum.RestoreArchivedPriceList:
				case AvailableEnum.UploadPriceList:
				case AvailableEnum.ViewPriceLists:
				case AvailableEnum.XferRequPL:
					return true;

				default:
					return false;
			}
		}

		[NotNull]
		private List<string> ProfilesWithAvailable(AvailableEnum available)
		{
			var profilesWithAvailable = new List<string>();
			// The copy takes the profile changes, leaving this state's profile as it was. A copy
			// that is not an ICoreState gives an empty list.
			var newCoreState = ConstructICopy() as ICoreState;
			if (newCoreState == null)
				return profilesWithAvailable;

			var profiles = new ProfilesAvailableList();
			foreach (var profile in newCoreState.CoreTables.GetValidProfileRecs())
			{
				string reason;
				if (newCoreState.ChangeProfile(profile.Profile.Code, out reason))
				{
					// For each profile that accepts the change, records whether it is restricted
					// to profile-specific price lists and whether avail holds for it.
					var profileAvailable = new ProfileAvailable(newCoreState.IsAvailable(AvailableEnum.OnlyAllowProfileSpecificPriceLists));
					profiles.Add(profile.Profile.Code, profileAvailable);
					if (newCoreState.IsAvailable(available))
						profileAvailable.Avaiable.Add(available);
				}
			}
			return ProfilesWithAvailable(profiles, available);
		}

		[NotNull]
		internal static List<string> ProfilesWithAvailable([NotNull] ProfilesAvailableList profiles, AvailableEnum available)
		{
			// A profile with avail is listed when it is profile-specific, or when it is not but
			// the value is visible. Every non-specific profile with avail is also counted in
			// empty.
			var org = new List<string>();
			var empty = 0;
			foreach (var profile in profiles)
			{
				var visible = false;
				if (profile.Value.Avaiable.Contains(available))
				{
					// XferRequPL leaves visible false, so non-specific profiles are counted but
					// never listed for it.
					switch (available)
					{
						case AvailableEnum.CopyPriceLists:
						case AvailableEnum.DeletePriceLists:
						case AvailableEnum.RestoreArchivedPriceList:
						case AvailableEnum.ViewPriceLists:
							visible = true;
							break;
						case AvailableEnum.CompareMergePriceLists:
						case AvailableEnum.CreatePriceLists:
						case AvailableEnum.EditPriceLists:
						case AvailableEnum.FactorPriceLists:
						case AvailableEnum.FrequentlyUsedPLItemsReport:
						case AvailableEnum.RenamePriceLists:
						case AvailableEnum.UploadPriceList:
							visible = true;
							break;
						case AvailableEnum.XferRequPL:
							break;
					}
					var profileSpecific = profile.Value.ProfileSpecific;
					if (profileSpecific)
						org.Add(profile.Key);
					else
					{
						if (visible)
							org.Add(profile.Key);
						empty++;
					}
				}
			}
			// When any non-specific profile had avail, an empty string goes first. For example, A
			// (specific) and B (not specific), iterated in that order and both with
			// ViewPriceLists, give ["", "A", "B"]; for XferRequPL they give ["", "A"].
			if (empty > 0) org.Insert(0, "");
			return org;
		}

		public void GetProfilesWithAvailableAsync(AvailableEnum avail, Action<List<string>> OnComplete)
		{
			// Runs synchronously, and the callback gets the list before this method returns.
			if (OnComplete != null)
				OnComplete(GetProfilesWithAvailable(avail));
		}

		/// <summary>
		/// Checks this method against ALL profiles AND User Profiles
		/// </summary>
		public bool AnyProfilesWithAvailable(AvailableEnum avail)
		{
			// Stops at the first profile where avail holds and, like GetProfilesWithAvailable,
			// restores the original profile in finally.
			var result = false;

			// brute-force approach for now

			var oldProfileCode = ProfileCode;
			try
			{
				foreach (var profileCode in CoreTables.GetValidProfiles())
				{
					string reason;
					if (ChangeProfile(profileCode, out reason))
					{
						if (IsAvailable(avail))
						{
							result = true;
							break;
						}
					}
				}
			}
			finally
			{
				string reason;
				ChangeProfile(oldProfileCode, out reason); // leave it how we found it 
			}
			return result;
		}

		public void AnyProfilesWithAvailableAsync(AvailableEnum avail, Action<bool> OnComplete)
		{
			if (OnComplete != null)
				OnComplete(AnyProfilesWithAvailable(avail));
		}

		public virtual void IsAvailableAsync(AvailableEnum avail, Action<bool> OnComplete)
		{
			// Runs synchronously, computing the result on the calling thread.
			if (OnComplete != null)
				OnComplete(IsAvailable(avail));
		}

		public List<string> GetPriceListProfiles(bool forEstimateSelection)
		{
			// Passes this state, so the restrictions are computed for its current user and
			// profile.
			return CoreTables.ProfileMethods.GetPriceListProfileRestrictions(forEstimateSelection, this);
		}

		public virtual void GetPriceListProfilesAsync(bool forEstimateSelection, Action<IEnumerable<String>> onGetProfilesComplete)
		{
			// Runs synchronously like the other Async wrappers in this class.
			onGetProfilesComplete(CoreTables.ProfileMethods.GetPriceListProfileRestrictions(forEstimateSelection, this));
		}

		public void AddInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler)
		{
			// The handler lists live on the user state, and this class only forwards registration
			// and removal.
			_userState.AddInstanceChangingHandler(handler);
		}

		public void RemoveInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler)
		{
			_userState.RemoveInstanceChangingHandler(handler);
		}

		public void AddUserChangingHandler(CoreStateDelegates.UserChangingHandler handler)
		{
			_userState.AddUserChangingHandler(handler);
		}

		public void RemoveUserChangingHandler(CoreStateDelegates.UserChangingHandler handler)
		{
			_userState.RemoveUserChangingHandler(handler);
		}

		public void AddProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler)
		{
			_userState.AddProfileChangingHandler(handler);
		}

		public void RemoveProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler)
		{
			_userState.RemoveProfileChangingHandler(handler);
		}

		public BaseInstanceCache GetBaseInstanceCacheDirect()
		{
			return _baseInstanceCache;
		}

		public void SetBaseInstanceCacheDirect(BaseInstanceCache baseInstanceCache)
		{
			// Replaces the cache without the identity lookup that SetCaches performs. The next
			// SetUserAndProfile or Deserialize replaces it again.
			_baseInstanceCache = baseInstanceCache;
		}

		public InstanceCache GetInstanceCacheDirect()
		{
			return _instanceCache;
		}

		public void SetInstanceCacheDirect(InstanceCache instanceCache)
		{
			// Works like the base-instance setter, but for the instance cache.
			_instanceCache = instanceCache;
		}

		public UserCache GetUserCacheDirect()
		{
			// The user cache stays owned by the user state; this getter and the setter below only
			// forward.
			return _userState.GetUserCacheDirect();
		}

		public void SetUserCacheDirect(UserCache userCache)
		{
			_userState.SetUserCacheDirect(userCache);
		}

		#endregion
	}
}
