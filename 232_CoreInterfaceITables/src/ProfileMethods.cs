/*
 * Answers profile questions for the current core tables: lookups between profile code, name and
 * folder, which valuation types are installed, which suite IDs the licensed product may use, and
 * the version and maintenance profile IDs. Lookup tables live in a static map shared by every
 * instance and keyed by lowercased profile identity. Each table set is built lazily on first use,
 * either synchronously under its own lock or through InitializeCachesAsync, which swaps finished
 * tables in. Load fills suite IDs, lookup tables and valuation flags. ToProfileMethodsData copies
 * that state out, and FromProfileMethodsData copies it back into a ProfileMethods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Core.Interface.ITables
{
	[Serializable]
	public class ProfileMethods
	{
		/// <summary>
		/// Profile code for price lists that belong to no profile; GetPriceListProfileRestrictions
		/// appends it to the restriction list.
		/// </summary>
		public const string ProfileLessProfileCode = "";

		private readonly ICoreTables _coreTables;

		/// <summary>
		/// Indexed by ValuationTypes; stays null until GetInstalledValuationTypes or
		/// FromProfileMethodsData fills it.
		/// </summary>
		private bool[] _installedValuationTypes;
		/// <summary>
		/// The trailing count member gives the flag array its length, so any new type must be added
		/// before it.
		/// </summary>
		private enum ValuationTypes
		{
			Residential, Commercial, Agricultural, CondoBWI, CondoAB, ManHome, count
		}

		/// <summary>
		/// Maps profile ID to application, built lazily by SetAllowedSuiteIDs; null means it has
		/// not been built yet.
		/// </summary>
		private Dictionary<int, Data.ApplicationEnum> _allSuiteIDs;

		/// <summary>
		/// Fills suite IDs only if they are not yet built, builds the lookup tables for the current
		/// identity through GetAllProfiles (its returned dictionary is discarded), and rebuilds the
		/// valuation flags on every call. Returns true whenever it finishes.
		/// </summary>
		public bool Load()
		{
			SetAllowedSuiteIDs();

			GetAllProfiles();

			GetInstalledValuationTypes();

			return true;
		}

		/// <summary>
		/// Calls Load first so every field is filled, then copies. The dictionaries are new but
		/// hold the same ProfileMethodCacheLists objects, while the valuation array is a fresh
		/// copy. Reading HistoricalSuiteID may query the profile table.
		/// </summary>
		public ProfileMethodsData ToProfileMethodsData()
		{
			Load();

			var data = new ProfileMethodsData();

			data.AllSuiteIds = new Dictionary<int, Data.ApplicationEnum>(_allSuiteIDs);
			data.Caches = new Dictionary<string, ProfileMethodCacheLists>(_caches);

			data.InstalledValuationTypes = new bool[_installedValuationTypes.Length];
			_installedValuationTypes.CopyTo(data.InstalledValuationTypes, 0);

			data.HistoricalId = HistoricalSuiteID;

			return data;
		}

		public void FromProfileMethodsData(ProfileMethodsData data)
		{
			// Taken because the map is shared by all instances. Incoming entries replace those
			// with the same identity key, and entries for other identities stay.
			lock (_syncRoot)
			{
				foreach (KeyValuePair<string, ProfileMethodCacheLists> entry in data.Caches)
				{
					_caches[entry.Key] = entry.Value;
				}
			}

			// Suite IDs, valuation flags and the historical ID replace this instance's values
			// instead of merging with them.
			_allSuiteIDs = new Dictionary<int, Data.ApplicationEnum>();
			foreach (KeyValuePair<int, Data.ApplicationEnum> entry in data.AllSuiteIds)
			{
				_allSuiteIDs.Add(entry.Key, entry.Value);
			}

			_installedValuationTypes = new bool[data.InstalledValuationTypes.Length];
			data.InstalledValuationTypes.CopyTo(_installedValuationTypes, 0);

			_historicalSuiteID = data.HistoricalId;
		}

		public ProfileMethods(ICoreTables coreTables)
		{
			_coreTables = coreTables;
		}

		/// <summary>
		/// Lazily builds all three tables for the current identity under that identity's lock; the
		/// name and folder getters follow the same pattern, so whichever getter is read first
		/// builds the whole set.
		/// </summary>
		private Dictionary<string, ProfileMethodCacheItem> CodeCache
		{
			get
			{
				ProfileMethodCacheLists lists = IdentityCache;
				lock (lists)
				{
					if (lists.ByCode == null)
					{
						InitializeCaches(lists);
					}
					return lists.ByCode;
				}
			}
		}

		private Dictionary<string, ProfileMethodCacheItem> NameCache
		{
			get
			{
				ProfileMethodCacheLists lists = IdentityCache;
				lock (lists)
				{
					if (lists.ByName == null)
					{
						InitializeCaches(lists);
					}
					return lists.ByName;
				}
			}
		}
		
		private Dictionary<string, ProfileMethodCacheItem> FolderCache
		{
			get
			{
				ProfileMethodCacheLists lists = IdentityCache;
				lock (lists)
				{
					if (lists.ByFolder == null)
					{
						InitializeCaches(lists);
					}
					return lists.ByFolder;
				}
			}
		}

		/// <summary>
		/// Shared across all instances and threads. _syncRoot guards the map itself, while each
		/// ProfileMethodCacheLists is locked separately while its tables are built.
		/// </summary>
		private static readonly Dictionary<string, ProfileMethodCacheLists> _caches = new Dictionary<string, ProfileMethodCacheLists>();
		private static readonly object _syncRoot = new object();

		/// <summary>
		/// Finds or creates the table set for the lowercased profile identity under _syncRoot. The
		/// lock on the set itself is taken later by callers, so _syncRoot is not held while the
		/// tables are being built.
		/// </summary>
		private ProfileMethodCacheLists IdentityCache
		{
			get
			{
				string key = _coreTables.Profile.Identity.ToLower();
				ProfileMethodCacheLists lists;
				lock (_syncRoot)
				{
					if (!_caches.TryGetValue(key, out lists))
					{
						lists = new ProfileMethodCacheLists();
						_caches.Add(key, lists);
					}
				}
				return lists;
			}
		}

		/// <summary>
		/// all installed valuation types
		/// </summary>
		private bool[] InstalledValuationTypes
		{
			get
			{
				// Built on first read; Load rebuilds it on every call regardless.
				if (_installedValuationTypes == null)
				{
					GetInstalledValuationTypes();
				}
				return _installedValuationTypes;
			}
		}

		public bool HasResidentialValuations
		{
			get
			{
				return InstalledValuationTypes[(int)ValuationTypes.Residential];
			}
		}

		public bool HasCommercialValuations
		{
			get
			{
				return InstalledValuationTypes[(int)ValuationTypes.Commercial];
			}
		}

		public bool HasAgriculturalValuations
		{
			get
			{
				return InstalledValuationTypes[(int)ValuationTypes.Agricultural];
			}
		}

		public bool HasCondoBWIValuations
		{
			get
			{
				return InstalledValuationTypes[(int)ValuationTypes.CondoBWI];
			}
		}

		public bool HasCondoABValuations
		{
			get
			{
				return InstalledValuationTypes[(int)ValuationTypes.CondoAB];
			}
		}

		public bool HasManHomeValuations
		{
			get
			{
				return InstalledValuationTypes[(int)ValuationTypes.ManHome];
			}
		}

		public bool HasAnyValuations
		{
			get
			{
				// True when at least one of the six flags is set.
				bool[] its = InstalledValuationTypes;
				return its[(int)ValuationTypes.Residential]
					|| its[(int)ValuationTypes.Commercial]
					|| its[(int)ValuationTypes.Agricultural]
					|| its[(int)ValuationTypes.CondoBWI]
					|| its[(int)ValuationTypes.CondoAB]
					|| its[(int)ValuationTypes.ManHome];
			}
		}

		/// <summary>
		/// Starts with every flag false and sets a flag for each installed profile whose ID matches
		/// one of the listed IDs. ID 130 sets both condo flags, and any other ID is skipped, so the
		/// result depends only on which IDs are present.
		/// </summary>
		private void GetInstalledValuationTypes()
		{
			_installedValuationTypes = new bool[(int)ValuationTypes.count];
			IEnumerable<JoinedProfileRecord> recs = _coreTables.GetInstalledProfileRecs(Data.ApplicationEnum.XactNet, false, true);

			foreach (JoinedProfileRecord rec in recs)
			{
				// hard coding IDs
				if (rec.Profile.ID == 113)
				{
					_installedValuationTypes[(int)ValuationTypes.Residential] = true;
				}
				else if (rec.Profile.ID == 114)
				{
					_installedValuationTypes[(int)ValuationTypes.Commercial] = true;
				}
				else if (rec.Profile.ID == 129)
				{
					_installedValuationTypes[(int)ValuationTypes.Agricultural] = true;
				}
				else if (rec.Profile.ID == 130)
				{
					_installedValuationTypes[(int)ValuationTypes.CondoBWI] = true;
					_installedValuationTypes[(int)ValuationTypes.CondoAB] = true;
				}
				else if (rec.Profile.ID == 131)
				{
					_installedValuationTypes[(int)ValuationTypes.ManHome] = true;
				}
				// else ignore unknown profiles
			}
		}

		/// <summary>
		/// Maps the build's major and minor version to a version profile ID. Historical builds need
		/// an exact minor-version case, while other builds pick by licensed product only, whatever
		/// the minor version. Unmatched versions return -1 with a reason: major 28, minor 1,
		/// historical gives -1 and a reason naming 28.1 Historical.
		/// </summary>
		private int GetVersionProfileID(bool isHistorical, out string reason)
		{
			reason = null;
			string profile;
			switch (Data.BuildNo.MAJOR_VERSION)
			{
				case "27":
					if (isHistorical)
					{
						switch (Data.BuildNo.MINOR_VERSION)
						{
							case "0": return (int)Data.ProfileEnum._270_HISTORICAL;
							case "1": return (int)Data.ProfileEnum._271_HISTORICAL;
							case "2": return (int)Data.ProfileEnum._272_HISTORICAL;
							case "3": return (int)Data.ProfileEnum._273_HISTORICAL;
							case "4": return (int)Data.ProfileEnum._274_HISTORICAL;
							case "5": return (int)Data.ProfileEnum._275_HISTORICAL;
							case "6": return (int)Data.ProfileEnum._276_HISTORICAL;
							case "7": return (int)Data.ProfileEnum._277_HISTORICAL;
							default:
								profile = string.Format("{0}.{1} Historical",
									Data.BuildNo.MAJOR_VERSION,
									Data.BuildNo.MINOR_VERSION);
								reason = string.Format(
									"Need to add a case for version {0} in GetVersionProfileID.\n"
									+ "This requires that a Version \"Profile\" be created by LordeVex and added to the Profiles table.",
									profile);
								break;
						}
					}
					else
					{
						Data.BuildProductEnum prod = Data.BuildType.GetLicensedProduct(_coreTables.InstanceProduct);
						if (prod == Data.BuildProductEnum.LordeVex)
						{
							return (int)Data.ProfileEnum._270;
						}
						else
						{
							return (int)Data.ProfileEnum._270_ORE;
						}
					}
					break;

				case "28":
					if (isHistorical)
					{
						switch (Data.BuildNo.MINOR_VERSION)
						{
							case "0": return (int)Data.ProfileEnum._280_HISTORICAL;
							default:
								profile = string.Format("{0}.{1} Historical",
									Data.BuildNo.MAJOR_VERSION,
									Data.BuildNo.MINOR_VERSION);
								reason = string.Format(
									"Need to add a case for version {0} in GetVersionProfileID.\n"
									+ "This requires that a Version \"Profile\" be created by LordeVex and added to the Profiles table.",
									profile);
								break;
						}
					}
					else
					{
						Data.BuildProductEnum prod = Data.BuildType.GetLicensedProduct(_coreTables.InstanceProduct);
						if (prod == Data.BuildProductEnum.LordeVex)
						{
							return (int)Data.ProfileEnum._280;
						}
						else
						{
							return (int)Data.ProfileEnum._280_ORE;
						}
					}

					break;
				default:
					// An unknown major version is reported by its major number only.
					reason = string.Format(
						"Need to add a case for version {0} in GetVersionProfileID.\n"
						+ "This requires that a Version \"Profile\" be created by LordeVex and added to the Profiles table.",
						Data.BuildNo.MAJOR_VERSION);
					break;
			}

			// Reached only through a break, and every such path has set reason.
			return -1;
		}

		public int VersionProfileID
		{
			get
			{
				string reason;
				// Throws InvalidOperationException carrying the reason when no profile ID matches
				// the build, so IsVersionAllowed can throw too.
				int id = GetVersionProfileID(Data.VersionData.IsHistoricalVersion, out reason);
				if (id < 0)
				{
					throw new InvalidOperationException(reason);
				}
				return id;
			}
		}

		public bool IsVersionAllowed
		{
			get
			{
				if (IsIDAllowed(VersionProfileID))
				{
					// installed
					return true;
				}

				// check if we have indicated uninstall
				string idStr;
				Sys.XactDoc dataDoc;
				// If the current ID is not installed as a valid record but equals the stored
				// value, the result is false; a different or missing stored value falls through to
				// true.
				if (_coreTables.InstanceData.Get(InstanceDataType.XactNetConnectID, "Version ID", out idStr, out dataDoc))
				{
					if (idStr == VersionProfileID.ToString())
					{
						// dont use maincopy./reinstalldb
						return false;
					}
				}

				// not signed up on webno data
				// true, allow page, sub wont be able to generate or download main copy or reinstall db
				return true;
			}
		}

		// 133
		// do not move without updating LordeVex
		public int MaintProfileID
		{
			get
			{
				return (int)Data.ProfileEnum.MaintProfile;
			}
		}
	
		public bool IsMaintAllowed
		{
			get
			{
				// Same three-step check as IsVersionAllowed, using the maintenance ID and the
				// "Maint ID" key: installed and valid gives true, a matching stored ID gives
				// false, and anything else gives true.
				if (IsIDAllowed(MaintProfileID))
				{
					return true;
				}

				string idStr;
				Sys.XactDoc dataDoc;
				if (_coreTables.InstanceData.Get(InstanceDataType.XactNetConnectID, "Maint ID", out idStr, out dataDoc))
				{
					if (idStr == MaintProfileID.ToString())
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Scans installed profiles of all applications; a matching ID counts only if its record
		/// passes IsValid(true). A null record set gives false.
		/// </summary>
		public bool IsIDAllowed(int id)
		{
			IEnumerable<JoinedProfileRecord> recs = _coreTables.GetInstalledProfileRecs(Data.ApplicationEnum.None, false, true);

			if (recs != null)
			{
				foreach (JoinedProfileRecord record in recs)
				{
					if (record.Profile.ID == id && record.IsValid(true))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Runs only while the map is null, and ResetAllowedSuiteIDs clears it so the next call
		/// rebuilds. Selection item IDs must be distinct, because Dictionary.Add throws on a
		/// repeat.
		/// </summary>
		private void SetAllowedSuiteIDs()
		{
			if (_allSuiteIDs == null)
			{
				_allSuiteIDs = new Dictionary<int, Data.ApplicationEnum>();

				List<ProfilesSelectionItem> items = _coreTables.Profile.GetSelectionItems(null);

				if (items != null)
				{
					foreach (ProfilesSelectionItem item in items)
					{
						_allSuiteIDs.Add(item.ID, item.Application);
					}
				}
			}
		}

		/// <summary>
		/// Checks in order. IDs not in the suite map are refused. An ID listed in
		/// LicensedProductIDs is allowed only for that product. The two special IDs in the switch
		/// are allowed only for one product. Otherwise the ID's application decides, and any case
		/// not refused below is allowed.
		/// </summary>
		public bool IsAllowedSuiteID(int id)
		{
			SetAllowedSuiteIDs();

			if (!_allSuiteIDs.ContainsKey(id))
			{
				return false;
			}

			bool returnValue = true;

			Data.BuildProductEnum prod = Data.BuildType.GetLicensedProduct(_coreTables.InstanceProduct);

			Data.BuildProductEnum instanceProd;
			if (Data.BuildType.LicensedProductIDs.TryGetValue(id, out instanceProd))
			{
				return instanceProd == prod;
			}

			switch (id)
			{
				// pre-XAN installed special cases
				case (int)Data.ProfileEnum.XAN:
				case (int)Data.ProfileEnum.XAN_ORE:
					return prod == Data.BuildProductEnum.LordeVex;
			}

			// For the LordeVex product, XactRemodel and XactNet suites are always refused;
			// LordeVex suites are allowed only under the debug flag.
			if (prod == Data.BuildProductEnum.LordeVex)
			{
				switch (_allSuiteIDs[id])
				{
					case Data.ApplicationEnum.XactRemodel:
					case Data.ApplicationEnum.XactNet:
						returnValue = false;
						break;

					case Data.ApplicationEnum.LordeVex:
						// in the big tent, this is "New Property Estimate" and "Estimate Template" which we should not see in xat
						// but the new vision is for the intent to be an application (ignore wkrr).  do we allow this?
						if (!Data.DebugMode.AllowProfilesInXactRemodel)
						{
							returnValue = false;
						}
						break;
				}
			}

			return returnValue;
		}

		public void ResetAllowedSuiteIDs()
		{
			_allSuiteIDs = null;
		}

		/// <summary>
		/// Reads CodeCache, which builds the tables on first use. Returns a new map from lowercased
		/// code to name on each call, leaving out codes 00 and 0a.
		/// </summary>
		public Dictionary<string, string> GetAllProfiles()
		{
			Dictionary<string, string> profiles = new Dictionary<string, string>();

			foreach (string key in CodeCache.Keys)
			{
				if (String.Compare(key, "00", StringComparison.InvariantCultureIgnoreCase) != 0
					&& String.Compare(key, "0A", StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					profiles.Add(key, CodeCache[key].Name);
				}
			}

			return profiles;
		}

		[Sys.NotNull]
		public string GetProfileName(string code)
		{
			// A null or empty code gives an empty string and an unknown code gives "XX"; the
			// lookup ignores case because both the keys and the input are lowercased.
			if (string.IsNullOrEmpty(code))
			{
				return string.Empty;
			}

			ProfileMethodCacheItem item = GetItemFromCode(code);
			if (item != null)
			{
				return item.Name;
			}
			return "XX";
		}

		/// <summary>
		/// Follows the same return rules as GetProfileName in the other direction, and also
		/// resolves through the old-name aliases in GetItemFromName.
		/// </summary>
		public string GetProfileCode(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return string.Empty;
			}

			ProfileMethodCacheItem item = GetItemFromName(name);

			if (item != null)
			{
				return item.Code;
			}
			return "XX";
		}

		/// <summary>
		/// Has no empty check. An empty code still returns "XX", because entries with empty codes
		/// are never stored, and a null code throws on ToLower.
		/// </summary>
		public string GetProfileFolder([Sys.NotNull] string code)
		{
			ProfileMethodCacheItem item = GetItemFromCode(code);

			if (item != null)
			{
				return item.Folder;
			}
			return "XX";
		}

		/// <summary>
		/// An empty folder can match, because entries with empty folders are stored under the empty
		/// key and the first such entry wins.
		/// </summary>
		public string GetProfileCodeFromFolder([Sys.NotNull] string folder)
		{
			ProfileMethodCacheItem item = GetItemFromFolder(folder);

			if (item != null)
			{
				return item.Code;
			}
			return "XX";
		}

		private ProfileMethodCacheItem GetItemFromCode([Sys.NotNull] string code)
		{
			code = code.ToLower();
			ProfileMethodCacheItem existing;
			if (CodeCache.TryGetValue(code, out existing))
			{
				return existing;
			}
			return null;
		}

		/// <summary>
		/// If the lowercased name is not stored, a fixed list maps certain old names to current
		/// ones and the lookup repeats. None of the targets is itself in the list, so there is at
		/// most one retry, and a target that is also missing gives null.
		/// </summary>
		private ProfileMethodCacheItem GetItemFromName([Sys.NotNull] string name)
		{
			name = name.ToLower();
			ProfileMethodCacheItem existing;
			if (NameCache.TryGetValue(name, out existing))
			{
				return existing;
			}

			string resolvedProfile = null;

			switch (name)
			{
				case "st. paul travelers":
					resolvedProfile = "travelers";
					break;

				case "prudential":
					resolvedProfile = "high point";
					break;

				case "remodeler":
					resolvedProfile = "remodelers";
					break;

				case "met p&c":
					resolvedProfile = "metlife";
					break;

				case "citizen - hanover insurance":
					resolvedProfile = "allmerica insurance";
					break;
			}

			if (resolvedProfile != null)
			{
				return GetItemFromName(resolvedProfile);
			}
			return null;
		}

		private ProfileMethodCacheItem GetItemFromFolder([Sys.NotNull] string folder)
		{
			folder = folder.ToLower();
			ProfileMethodCacheItem existing;
			if (FolderCache.TryGetValue(folder, out existing))
			{
				return existing;
			}
			return null;
		}

		public static void ClearCache()
		{
			// Clears under _syncRoot, like ResetCache.
			lock (_syncRoot)
			{
				_caches.Clear();
			}
		}

		/// <summary>
		/// Drops one identity's tables so the next lookup for that identity rebuilds them; other
		/// identities keep theirs.
		/// </summary>
		public static void ResetCache([Sys.NotNull] string identity)
		{
			string key = identity.ToLower();
			lock (_syncRoot)
			{
				_caches.Remove(key);
			}
		}

		/// <summary>
		/// Skips entries with an empty code or name. For each key the first entry added wins and
		/// later duplicates change nothing. Keys are lowercased to match the lowercased lookups.
		/// </summary>
		private static void AddToCaches(
			[Sys.NotNull] ProfileMethodCacheLists lists,
			[Sys.NotNull] ProfileMethodCacheItem item)
		{
			if (item.Code.Length > 0
				&& item.Name.Length > 0)
			{
				string key = item.Code.ToLower();
				if (!lists.ByCode.ContainsKey(key))
				{
					lists.ByCode.Add(key, item);
				}

				key = item.Name.ToLower();
				if (!lists.ByName.ContainsKey(key))
				{
					lists.ByName.Add(key, item);
				}

				key = item.Folder.ToLower();
				if (!lists.ByFolder.ContainsKey(key))
				{
					lists.ByFolder.Add(key, item);
				}
			}
		}

		private static void AddToCaches(
			[Sys.NotNull] ProfileMethodCacheLists lists,
			IEnumerable<ProfilesSelectionItem> items)
		{
			if (items != null)
			{
				foreach (ProfilesSelectionItem item in items)
				{
					ProfileMethodCacheItem methodCacheItem = new ProfileMethodCacheItem(item.Code, item.Name, item.Folder);
					AddToCaches(lists, methodCacheItem);
				}
			}
		}

		private static void AddToCaches(
			[Sys.NotNull] ProfileMethodCacheLists lists,
			IEnumerable<JoinedProfileRecord> records)
		{
			if (records != null)
			{
				foreach (JoinedProfileRecord record in records)
				{
					// Only LordeVex and Other profiles go into the caches, matching the
					// selection-item filter.
					if (record.Profile.Application == Data.ApplicationEnum.LordeVex
						|| record.Profile.Application == Data.ApplicationEnum.Other)
					{
						ProfileMethodCacheItem item = new ProfileMethodCacheItem(record.Profile.Code, record.Profile.Name, record.Profile.Folder);
						AddToCaches(lists, item);
					}
				}
			}
		}

		/// <summary>
		/// Replaces all three tables with empty ones, dropping any previous contents.
		/// </summary>
		private static void InitializeCacheDictionaries([Sys.NotNull] ProfileMethodCacheLists lists)
		{
			lists.ByCode = new Dictionary<string, ProfileMethodCacheItem>();
			lists.ByName = new Dictionary<string, ProfileMethodCacheItem>();
			lists.ByFolder = new Dictionary<string, ProfileMethodCacheItem>();
		}

		/// <summary>
		/// Adds installed profile records before selection items, so on a key clash the installed
		/// record's entry is kept. The cache getters call this with the set's lock held.
		/// </summary>
		private void InitializeCaches([Sys.NotNull] ProfileMethodCacheLists lists)
		{
			InitializeCacheDictionaries(lists);

			IEnumerable<JoinedProfileRecord> records = _coreTables.GetInstalledProfileRecs(Data.ApplicationEnum.None, false, false, false);
			AddToCaches(lists, records);

			List<ProfilesSelectionItem> items = _coreTables.Profile.GetSelectionItems(new[]
			{
				Data.ApplicationEnum.LordeVex,
				Data.ApplicationEnum.Other
			});
			AddToCaches(lists, items);
		}

		/// <summary>
		/// If any table is missing, starts a fresh build and returns, and onComplete runs later
		/// from the callback. If all three tables are built, onComplete runs at once, still inside
		/// the set's lock.
		/// </summary>
		public void InitializeCachesAsync([Sys.NotNull] Action onComplete)
		{
			ProfileMethodCacheLists lists = IdentityCache;
			lock (lists)
			{
				if (lists.ByName == null
					|| lists.ByCode == null
					|| lists.ByFolder == null)
				{
					InitializeCachesAsync(lists, onComplete);
				}
				else
				{
					onComplete();
				}
			}
		}

		private void InitializeCachesAsync(
			[Sys.NotNull] ProfileMethodCacheLists lists,
			[Sys.NotNull] Action onComplete)
		{
			// Two chained calls, installed records first and then selection items, in the same
			// order as InitializeCaches, so the same entries win on key clashes.
			_coreTables.GetInstalledProfileRecsAsync(Data.ApplicationEnum.None, false, false, false,
					delegate(ObservableCollection<JoinedProfileRecord> records)
					{
						// Fills fresh dictionaries first and swaps them in under the lock, so
						// readers never see them empty or half-filled.
						ProfileMethodCacheLists fresh = new ProfileMethodCacheLists();
						InitializeCacheDictionaries(fresh);

						// get suites and select items
						AddToCaches(fresh, records);
						_coreTables.Profile.GetSelectionItemsAsync(new[]
						{
							Data.ApplicationEnum.LordeVex,
							Data.ApplicationEnum.Other
						}, delegate(ObservableCollection<ProfilesSelectionItem> items)
						{
							AddToCaches(fresh, items);
							lock (lists)
							{
								lists.ByCode = fresh.ByCode;
								lists.ByName = fresh.ByName;
								lists.ByFolder = fresh.ByFolder;
							}
							// Runs after the swap and outside the lock.
							onComplete();
						});
					});
		}

		public string GetVersionDownloadURL(string version, bool isHistorical)
		{
			return Data.Urls.GetURL(Data.UrlEnum.VersionDownload);
		}

		// used to use so that download, upload plugin ordered pricelist contents insert the right pl id
		private int _historicalSuiteID = -1;
		/// <summary>
		/// A value of -1 means not found yet, and the search over Literal-application profiles
		/// reruns on each read until one profile's Folder equals the current version value. That
		/// profile's ID is then kept. FromProfileMethodsData can also set it.
		/// </summary>
		public int HistoricalSuiteID
		{
			get
			{
				List<ProfileRecord> recs;
				if (_historicalSuiteID == -1)
				{
					if (_coreTables.Profile.GetRecs(Data.ApplicationEnum.Literal, false, out recs))
					{
						string version = Data.VersionData.CurrentVersionActualValue;

						// loop through
						foreach (ProfileRecord rec in recs)
						{
							if(rec.Folder == version)
							{
								_historicalSuiteID = rec.ID;
								break;
							}
						}
					}
				}
				return _historicalSuiteID;
			}
		}

		/// <summary>
		/// With forEstimateSelection, the list holds the current profile code if it is a valid one,
		/// plus ProfileLessProfileCode unless profile-specific lists are enforced. For example,
		/// valid codes A and B with current code B gives B, then ProfileLessProfileCode. Otherwise
		/// the list holds every valid code followed by ProfileLessProfileCode.
		/// </summary>
		public List<string> GetPriceListProfileRestrictions(bool forEstimateSelection, [Sys.NotNull] ICoreState coreState)
		{
			string[] versionProfileCodes = coreState.CoreTables.GetValidProfiles();
			var restrictions = new List<string>();
			if (forEstimateSelection)
			{
				// only show lists for the currently selected profile
				// and profile less stuff
				int index = Array.IndexOf(versionProfileCodes, coreState.ProfileCode);
				if (index >= 0)
				{
					restrictions.Add(versionProfileCodes[index]);
				}
				if (!coreState.IsAvailable(AvailableEnum.OnlyAllowProfileSpecificPriceLists))
				{
					restrictions.Add(ProfileLessProfileCode);
				}
			}
			else
			{
				// always show everything for the alwayon thing
				// this can get duplicates, depends on a autoselect clear in list place dialog to fix
				foreach (string code in versionProfileCodes)
				{
					restrictions.Add(code);
				}
				restrictions.Add(ProfileLessProfileCode);
			}
			return restrictions;
		}
	}
}
