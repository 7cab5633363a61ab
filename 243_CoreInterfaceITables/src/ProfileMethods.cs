/*
 * Looks up profile names and codes through lowercase dictionaries that are shared statically per
 * profile identity, and works out which valuation flags and price-list profile codes apply.
 * IdentityCache finds or creates the lists for the current identity under a global lock. CodeCache
 * and NameCache fill those lists on first use from installed profile records and selection items,
 * building the dictionaries separately before publishing them. GetProfileName and GetProfileCode
 * sit on top of those caches, while the valuation flags are computed once per instance from
 * installed profiles and then from stored overrides. ResetCache drops one identity's lists so that
 * the next access rebuilds them.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using System.Collections.Generic;
	using Core.Data;
	using System.Linq;
	using Jalterel.Core.Project;
	using Core.Sys.NoRes;
	
	#endregion
	
	/// <summary>
	/// Cached code, name and folder of one profile; the same object is added to all three lookup
	/// dictionaries of ProfileMethodCacheLists.
	/// </summary>
	[System.Runtime.Serialization.DataContract]
	public class ProfileMethodCacheItem
	{
		[System.Runtime.Serialization.DataMember]
		public string Code { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		[NotNull]
		public string Name { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public string Folder { get; set; }
		
		/// <summary>
		/// Null arguments become empty strings, which AddToCaches relies on when it reads Length
		/// and calls ToLower.
		/// </summary>
		public ProfileMethodCacheItem([CanBeNull] string code, [CanBeNull] string name, [CanBeNull] string folder)
		{
			Code = code ?? string.Empty;
			Name = name ?? string.Empty;
			Folder = folder ?? string.Empty;
		}
	}
	
	/// <summary>
	/// Three lookups to the same items, keyed by lowercase code, name and folder; all three stay
	/// null until InitializeCachesRecs assigns them.
	/// </summary>
	[System.Runtime.Serialization.DataContract]
	public class ProfileMethodCacheLists
	{
		[System.Runtime.Serialization.DataMember]
		public Dictionary<string, ProfileMethodCacheItem> ByCode { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public Dictionary<string, ProfileMethodCacheItem> ByName { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public Dictionary<string, ProfileMethodCacheItem> ByFolder { get; set; }
	}
	
	[System.Serializable()]
	public class ProfileMethods
	{
		/// <summary>
		/// Each member's numeric value is its index in _installedValuationTypes; count equals the
		/// number of real members, six.
		/// </summary>
		private enum ValuationTypes
		{
			Residential,
			Commercial,
			Agricultural,
			CondoBWI,
			CondoAB,
			ManHome,
			count
		}
		
		public ProfileMethods(ICoreTables coreTables)
		{
			_coreTables = coreTables;
		}
		
		private readonly ICoreTables _coreTables;
		
		/// <summary>
		/// Keyed by lowercase profile identity and shared by all instances; it is read and changed
		/// only under _syncRoot.
		/// </summary>
		private static readonly Dictionary<string, ProfileMethodCacheLists> _caches
			= new Dictionary<string, ProfileMethodCacheLists>();
		
		private static readonly object _syncRoot = new object();
		
		/// <summary>
		/// Null until first read through InstalledValuationTypes, then kept for the life of this
		/// instance.
		/// </summary>
		private bool[] _installedValuationTypes;
		
		private Dictionary<string, ProfileMethodCacheItem> CodeCache
		{
			get {
				ProfileMethodCacheLists lists = IdentityCache;
				
				// Unlocked check first, then a second check under the lists' own lock, so only one
				// thread builds the dictionaries for an identity. An identity with no profiles
				// leaves them empty, and every later access runs the rebuild again.
				if (IsNullOrEmpty(lists.ByCode))
				{
					lock (lists)
					{
						if (IsNullOrEmpty(lists.ByCode))
						{
							InitializeCaches(lists);
						}
					}
				}
				return lists.ByCode;
			}
		}
		
		private Dictionary<string, ProfileMethodCacheItem> NameCache
		{
			get {
				ProfileMethodCacheLists lists = IdentityCache;
				
				// Same pattern as CodeCache; whichever property runs first fills all three
				// dictionaries.
				if (IsNullOrEmpty(lists.ByName))
				{
					lock (lists)
					{
						if (IsNullOrEmpty(lists.ByName))
						{
							InitializeCaches(lists);
						}
					}
				}
				return lists.ByName;
			}
		}
		
		public ProfileMethodCacheLists IdentityCache
		{
			get
			{
				// Lowercasing makes identities that differ only in case share one set of lists;
				// ResetCache applies the same lowercasing.
				string identity = _coreTables.Profile.Identity.ToLower();
				
				lock (_syncRoot)
				{
					ProfileMethodCacheLists lists;
					
					if (!_caches.TryGetValue(identity, out lists))
					{
						// New lists start with null dictionaries, which CodeCache or NameCache
						// fill on the first lookup.
						lists = new ProfileMethodCacheLists();
						_caches.Add(identity, lists);
					}
					return lists;
				}
			}
		}
		
		private bool[] InstalledValuationTypes {
			get {
				if (_installedValuationTypes == null)
				{
					GetInstalledValuationTypes();
				}
				return _installedValuationTypes;
			}
		}
		
		public bool HasAnyValuations {
			get {
				bool[] bValuations = InstalledValuationTypes;
				
				// True when at least one of the six flags is set, for example when only the
				// ManHome flag was turned on.
				return bValuations[0] || bValuations[1] || bValuations[2] || bValuations[3] || bValuations[4] || bValuations[5];
			}
		}
		
		/// <summary>
		/// Two passes: first every installed valuation profile whose ID is in the table turns its
		/// flags on, then each stored override with a matching key sets those flags to its own
		/// value, so an override of false clears a flag the first pass set. One table entry maps to
		/// both condo flags, so a single record or override changes two entries.
		/// </summary>
		private void GetInstalledValuationTypes()
		{
			_installedValuationTypes = new bool[6];
			var loverideValuationTypes = new Dictionary<int, List<ValuationTypes>>() {
				{ 113, new List<ValuationTypes>(){ ValuationTypes.Residential } },
				{ 114, new List<ValuationTypes>(){ ValuationTypes.Commercial } },
				{ 129, new List<ValuationTypes>(){ ValuationTypes.Agricultural } },
				{ 130, new List<ValuationTypes>(){ ValuationTypes.CondoBWI, ValuationTypes.CondoAB } },
				{ 131, new List<ValuationTypes>(){ ValuationTypes.ManHome } },
			};
			
			foreach (var profile in _coreTables.GetInstalledProfileRecs(ApplicationEnum.Valuation, false, true, true))
			{
				List<ValuationTypes> types;
				
				if (loverideValuationTypes.TryGetValue(profile.Profile.ID, out types)) 
				{
					foreach (var type in types)
					{
						_installedValuationTypes[(int) type] = true;
					}
				}
			}
			
			// Runs after the installed pass so that stored overrides win; keys not in the table
			// are ignored.
			foreach (var overide in CoreStateBase.LoadInstalledProfileOverrides(_coreTables.InstanceData))
			{
				List<ValuationTypes> types;
				
				if (loverideValuationTypes.TryGetValue(overide.Key, out types)) 
				{
					foreach (var type in types)
					{
						_installedValuationTypes[(int) type] = overide.Value;
					}
				}
			}
		}
		
		/// <summary>
		/// Scans installed records of every application; true only for a record with this ID that
		/// also passes IsValid(true). A null list or no match gives false.
		/// </summary>
		public bool IsIDAllowed(int id)
		{
			var records = _coreTables.GetInstalledProfileRecs(ApplicationEnum.None, false, true, true);
			
			if (records != null)
			{
				foreach (var profileRec in records)
				{
					if (profileRec.Profile.ID == id && profileRec.IsValid(true))
					{
						return true;
					}
				}
			}
			return false;
		}
		
		[NotNull]
		public string GetProfileName(string code)
		{
			// Null or empty code returns empty text without touching the cache; an unknown code
			// returns the literal marker XX.
			if (string.IsNullOrEmpty(code))
			{
				return string.Empty;
			}
			
			ProfileMethodCacheItem item = GetItemFromCode(code);
			
			return item != null ? item.Name : "XX";
		}
		
		public string GetProfileCode(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return string.Empty;
			}
			
			ProfileMethodCacheItem item = GetItemFromName(name);
			
			// Mirrors GetProfileName: an unknown name gives XX.
			return item != null ? item.Code : "XX";
		}
		
		private ProfileMethodCacheItem GetItemFromCode([NotNull] string code)
		{
			ProfileMethodCacheItem item;
			// Keys are stored lowercase, so the lookup ignores case.
			string tmpCode = code.ToLower();
			
			if (CodeCache.TryGetValue(tmpCode, out item))
			{
				return item;
			}
			
			return null;
		}
		
		private ProfileMethodCacheItem GetItemFromName([NotNull] string name)
		{
			ProfileMethodCacheItem item;
			string tmpName = name.ToLower();
			
			if (NameCache.TryGetValue(tmpName, out item))
			{
				return item;
			}
			
			// On a miss, a few fixed lowercase names are redirected to another name and looked up
			// again; no target is itself a case label, so the recursion stops after one step.
			string equivalent = null;
			switch(tmpName)
			{
				case "st. paul travelers":
					equivalent = "travelers";
					break;
					
				case "prudential":
					equivalent = "high point";
					break;
					
				case "remodeler":
					equivalent = "remodelers";
					break;
					
				case "met p&c":
					equivalent = "dratatia";
					break;
					
				case "citizen - zalravan insurance":
					equivalent = "ralmetra insurance";
					break;
			}
			if (equivalent != null)
			{
				return GetItemFromName(equivalent);
			}
			return null;
		}
		
		/// <summary>
		/// Removes only this identity's lists; the next IdentityCache read creates empty ones and
		/// the next lookup refills them. Existing instances keep working because they fetch the
		/// lists again on every access.
		/// </summary>
		public static void ResetCache([NotNull] string identity)
		{
			string tmpIdentity = identity.ToLower();
			
			lock (_syncRoot)
			{
				_caches.Remove(tmpIdentity);
			}
		}
		
		private static void AddToCaches([NotNull] ProfileMethodCacheLists lists, [NotNull] ProfileMethodCacheItem item)
		{
			// Items lacking a code or a name are skipped; on duplicate keys the first item added
			// keeps the slot, so installed records, added first, win over selection items.
			if (item.Code.Length > 0 && item.Name.Length > 0)
			{
				string tmpCode = item.Code.ToLower();
				
				if (!lists.ByCode.ContainsKey(tmpCode))
				{
					lists.ByCode.Add(tmpCode, item);
				}
				tmpCode = item.Name.ToLower();
				
				if (!lists.ByName.ContainsKey(tmpCode))
				{
					lists.ByName.Add(tmpCode, item);
				}
				// Folder may be empty, so items can share the empty key; only the first such item
				// is kept.
				tmpCode = item.Folder.ToLower();
				
				if (!lists.ByFolder.ContainsKey(tmpCode))
				{
					lists.ByFolder.Add(tmpCode, item);
				}
			}
		}
		
		private static void AddToCaches([NotNull] ProfileMethodCacheLists lists, IEnumerable<ProfilesSelectionItem> items)
		{
			if (items != null)
			{
				foreach (var profile in items)
				{
					ProfileMethodCacheItem item = new ProfileMethodCacheItem(profile.Code, profile.Name, profile.Folder);
					
					AddToCaches(lists, item);
				}
			}
		}
		
		private static void AddToCaches([NotNull] ProfileMethodCacheLists lists, IEnumerable<JoinedProfileRecord> records)
		{
			if (records != null)
			{
				foreach (var profileRec in records)
				{
					// Only Estimating and ElectronicAssignSheet records are cached, the same two
					// applications InitializeCaches requests selection items for.
					if (profileRec.Profile.Application == ApplicationEnum.Estimating ||
					    profileRec.Profile.Application == ApplicationEnum.ElectronicAssignSheet)
					{
						ProfileMethodCacheItem item = new ProfileMethodCacheItem(profileRec.Profile.Code, profileRec.Profile.Name, profileRec.Profile.Folder);
						
						AddToCaches(lists, item);
					}
				}
			}
		}
		
		private static void CopyCacheDictionaries([NotNull] ProfileMethodCacheLists from, [NotNull] ProfileMethodCacheLists to)
		{
			to.ByCode = from.ByCode;
			to.ByName = from.ByName;
			to.ByFolder = from.ByFolder;
		}
		
		private static void InitializeCacheDictionaries([NotNull] ProfileMethodCacheLists lists)
		{
			lists.ByCode = new Dictionary<string, ProfileMethodCacheItem>();
			lists.ByName = new Dictionary<string, ProfileMethodCacheItem>();
			lists.ByFolder = new Dictionary<string, ProfileMethodCacheItem>();
		}
		
		private void InitializeCaches([NotNull] ProfileMethodCacheLists lists)
		{
			var installedProfiles = _coreTables.GetInstalledProfileRecs(ApplicationEnum.None, false, false, false);
			List<ProfilesSelectionItem> profiles = _coreTables.Profile.GetSelectionItems(ApplicationEnum.Estimating, ApplicationEnum.ElectronicAssignSheet);
			
			InitializeCachesRecs(lists, installedProfiles, profiles);
		}
		
		private static void InitializeCachesRecs([NotNull] ProfileMethodCacheLists lists, IEnumerable<JoinedProfileRecord> installedProfiles, IEnumerable<ProfilesSelectionItem> profiles)
		{
			// Filling a separate object and then copying the three references means readers never
			// see a partly built dictionary.
			ProfileMethodCacheLists tmpLists = new ProfileMethodCacheLists();
			
			InitializeCacheDictionaries(tmpLists);
			AddToCaches(tmpLists, installedProfiles);
			AddToCaches(tmpLists, profiles);
			
			CopyCacheDictionaries(tmpLists, lists);
		}
		
		/// <summary>
		/// An empty dictionary counts as unbuilt and triggers a rebuild.
		/// </summary>
		private static bool IsNullOrEmpty(Dictionary<string, ProfileMethodCacheItem> list)
		{
			return list == null || list.Count == 0;
		}
		
		/// <summary>
		/// Returns the given code plus a partner for two hard-coded codes that pair with each
		/// other; any other code, including null, yields a one-item list.
		/// </summary>
		public static IEnumerable<string> GetPriceListProfiles(string profileCode)
		{
			var items = new List<string>() { profileCode };
			
			switch (profileCode)
			{
				case "2T": { items.Add("CP"); break; }
				case "CP": { items.Add("2T"); break; }
			}
			
			return items;
		}
		
		/// <summary>
		/// For estimate selection, keeps the current profile code and its price-list partner only
		/// where the valid-profile list contains them, and appends an empty entry unless
		/// AllowRegionalPricelists is available. Otherwise it returns every valid code followed by
		/// an empty entry.
		/// </summary>
		public List<string> GetPriceListProfileRestrictions(bool forEstimateSelection, [NotNull] ICoreState coreState)
		{
			string[] validProfileCodes = coreState.CoreTables.GetValidProfiles();
			List<string> profiles = new List<string>();
			
			if (forEstimateSelection)
			{
				foreach (string profile in GetPriceListProfiles(coreState.ProfileCode))
				{
					if (validProfileCodes.Contains(profile))
					{
						profiles.Add(profile);
					}
				}
				if (!coreState.IsAvailable(AvailableEnum.AllowRegionalPricelists))
				{
					profiles.Add("");
				}
			}
			else
			{
				foreach (string profile in validProfileCodes)
				{
					profiles.Add(profile);
				}
				profiles.Add("");
			}
			
			return profiles;
		}
	}
}
