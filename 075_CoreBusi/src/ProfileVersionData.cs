/*
 * Collects the version state of installed profiles into one object and keeps it in step with the
 * shared tables. Load reads the saved allowed, desired and live documents, profile names, shared
 * profile records and the "Actual Versions" section of versions.ini. It then builds the
 * installed-profile map and the two stored/actual version maps in Init, and rebuilds the current
 * allowed versions, which can delete expired rows and touch versions.ini. Serialize and
 * Deserialize carry the same state through a key-to-bytes dictionary. The lookup, display and
 * EverythingResolved methods read these members, so Load or Deserialize must run first or the
 * properties are still null.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data.Res;
using Core.Interface.IDatabase;

namespace Core.Busi
{
    public class ProfileVersionData
    {
        /// <summary>
        /// Every key/value pair from the "Actual Versions" section of versions.ini, keeping the
        /// first value seen for a repeated key; StoredToActualVersion consults it only after
        /// StoredToActualVersions misses.
        /// </summary>
        private StoredToActualVersions _allStoredToActualVersions;
        /// <summary>
        /// Installed-profiles CRC saved in shared instance data, read by Load; EverythingResolved
        /// compares it with GetCurrentInstalledProfilesCRC to see whether installed profiles
        /// changed.
        /// </summary>
        private string _lastInstalledProfilesCRC;
        /// <summary>
        /// Set only by Load; after a bare Deserialize it stays null and StoredOrActualToDisplay
        /// shows misc text untranslated.
        /// </summary>
        private Translator _translator;

        public SerializableDictionary ProfileNames { get; private set; }
        public VersionDataDoc VersionDataDoc { get; private set; }
        public AllowedProfileVersionsDoc LastAllowed { get; private set; }
        public AllowedProfileVersionsDoc CurrentAllowed { get; private set; }
        public DesiredProfileVersionsDoc LastDesired { get; protected set; }
        public LiveProfileVersionsDoc LastLive { get; private set; }
        public InstalledProfileRecs InstalledProfiles { get; private set; }
        public SharedRecs SharedRecs { get; private set; }
        /// <summary>
        /// Built by Init from qualifying installed records, historical known versions and the
        /// current version; each stored version keeps the first actual version it was mapped to.
        /// </summary>
        public StoredToActualVersions StoredToActualVersions { get; private set; }
        /// <summary>
        /// Reverse of StoredToActualVersions: one actual version can list several stored versions,
        /// and GetStoredVersionForActualVersion walks that list from its end.
        /// </summary>
        public ActualToStoredVersions ActualToStoredVersions { get; private set; }

        [CanBeNull]
        private static byte[] SerializeText([CanBeNull] string text)
        {
            if (text != null)
            {
                return SysConvert.StringToByteArray(text);
            }
            return null;
        }

        [CanBeNull]
        private static string DeserializeText([CanBeNull] byte[] bytes)
        {
            if (bytes != null)
            {
                return SysConvert.ByteArrayToString(bytes);
            }
            return null;
        }

        /// <summary>
        /// Writes one entry per member under a fixed key, with null for a null member.
        /// Dictionary.Add throws if a key is already present, so the target must not already hold
        /// these keys. A null dictionary is silently ignored.
        /// </summary>
        public void Serialize(Dictionary<string, byte[]> serialized)
        {
            if (serialized == null)
            {
                return;
            }

            serialized.Add("_allStoredToActualVersions", _allStoredToActualVersions == null ? null : _allStoredToActualVersions.Serialize());
            serialized.Add("ProfileNames", ProfileNames == null ? null : ProfileNames.Serialize());
            serialized.Add("_lastInstalledProfilesCRC", _lastInstalledProfilesCRC == null ? null : SerializeText(_lastInstalledProfilesCRC));

            serialized.Add("VersionDataDoc", VersionDataDoc == null ? null : VersionDataDoc.Serialize());
            serialized.Add("LastAllowed", LastAllowed == null ? null : LastAllowed.Serialize());
            serialized.Add("CurrentAllowed", CurrentAllowed == null ? null : CurrentAllowed.Serialize());
            serialized.Add("LastDesired", LastDesired == null ? null : LastDesired.Serialize());
            serialized.Add("LastLive", LastLive == null ? null : LastLive.Serialize());
            serialized.Add("InstalledProfiles", InstalledProfiles == null ? null : InstalledProfiles.Serialize());
            // SharedRecs serializes to text, so it is turned into bytes here; Deserialize turns
            // those bytes back into text before handing them over, and the two sides must stay
            // mirrored.
            serialized.Add("SharedRecs", SerializeText(SharedRecs == null ? null : SharedRecs.Serialize()));
            serialized.Add("StoredToActualVersions", StoredToActualVersions == null ? null : StoredToActualVersions.Serialize());
            serialized.Add("ActualToStoredVersions", ActualToStoredVersions == null ? null : ActualToStoredVersions.Serialize());
        }

        /// <summary>
        /// A missing key and a key stored with a null value both come back as null, so each
        /// member's Deserialize sees the same input for either case.
        /// </summary>
        private static byte[] GetSerializedBytes([NotNull] string key, [NotNull] Dictionary<string, byte[]> serialized)
        {
            byte[] value;
            if (!serialized.TryGetValue(key, out value))
            {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Every member is replaced with a fresh empty instance before reading, so even a null
        /// dictionary leaves no null member to trip the lookup methods.
        /// </summary>
        public void Deserialize([CanBeNull] Dictionary<string, byte[]> serialized)
        {
            _allStoredToActualVersions = new StoredToActualVersions();
            ProfileNames = new SerializableDictionary();
            _lastInstalledProfilesCRC = string.Empty;

            VersionDataDoc = new VersionDataDoc();
            LastAllowed = new AllowedProfileVersionsDoc();
            CurrentAllowed = new AllowedProfileVersionsDoc();
            LastDesired = new DesiredProfileVersionsDoc();
            LastLive = new LiveProfileVersionsDoc();
            InstalledProfiles = new InstalledProfileRecs();
            SharedRecs = new SharedRecs();
            StoredToActualVersions = new StoredToActualVersions();
            ActualToStoredVersions = new ActualToStoredVersions();

            if (serialized == null)
            {
                return;
            }

            _allStoredToActualVersions.Deserialize(GetSerializedBytes("_allStoredToActualVersions", serialized));
            ProfileNames.Deserialize(GetSerializedBytes("ProfileNames", serialized));
            // A missing CRC entry yields null here, which never equals the decimal string from
            // GetCurrentInstalledProfilesCRC, so EverythingResolved falls through to its full
            // check.
            _lastInstalledProfilesCRC = DeserializeText(GetSerializedBytes("_lastInstalledProfilesCRC", serialized));

            VersionDataDoc.Deserialize(GetSerializedBytes("VersionDataDoc", serialized));
            LastAllowed.Deserialize(GetSerializedBytes("LastAllowed", serialized));
            CurrentAllowed.Deserialize(GetSerializedBytes("CurrentAllowed", serialized));
            LastDesired.Deserialize(GetSerializedBytes("LastDesired", serialized));
            LastLive.Deserialize(GetSerializedBytes("LastLive", serialized));
            InstalledProfiles.Deserialize(GetSerializedBytes("InstalledProfiles", serialized));
            SharedRecs.Deserialize(DeserializeText(GetSerializedBytes("SharedRecs", serialized)));
            StoredToActualVersions.Deserialize(GetSerializedBytes("StoredToActualVersions", serialized));
            ActualToStoredVersions.Deserialize(GetSerializedBytes("ActualToStoredVersions", serialized));
        }

        /// <summary>
        /// Fills every member from the shared tables; the shown body always succeeds with a null
        /// reason, and being virtual lets a derived class do otherwise. The order matters:
        /// SharedRecs must be set before Init, which filters installed profiles by it.
        /// GetCurrentAllowed runs after Init and can delete rows and write versions.ini.
        /// </summary>
        public virtual bool Load([NotNull] ICoreState coreState, [CanBeNull] out string reason)
        {
            ICoreTables coreTables = coreState.CoreTables;
            ISharedTables sharedTables = coreTables.Shared;
            ISharedInstanceData sharedInstanceData = sharedTables.SharedInstanceData;
            _translator = coreState.Translator;

            // These are the last saved documents; EverythingResolved compares their timestamps
            // against CurrentAllowed and against each other.
            VersionDataDoc = CoreState.GetVersionDataDoc(sharedInstanceData);
            LastAllowed = CoreState.GetAllowedProfileVersionsDoc(sharedInstanceData);
            LastDesired = CoreState.GetDesiredProfileVersionsDoc(sharedInstanceData);
            LastLive = CoreState.GetLiveProfileVersionsDoc(sharedInstanceData);

            ProfileMethods profileMethods = coreTables.ProfileMethods;
            profileMethods.Load();
            ProfileNames = new SerializableDictionary(profileMethods.GetAllProfiles());

            SharedRecs tempSharedRecs;
            // If the records cannot be read, an empty set is used, and Init then skips every
            // installed profile because no shared record is found for any ID.
            if (!sharedTables.SharedProfile.GetRecs(out tempSharedRecs))
            {
                tempSharedRecs = null;
            }
            SharedRecs = tempSharedRecs ?? new SharedRecs();

            _allStoredToActualVersions = new StoredToActualVersions();
            // If a key repeats in the section, the first value wins; a null result leaves the
            // fallback map empty.
            IniFileRecord[] iniFileRecords = sharedTables.IniFile.GetRecords("versions.ini", "Actual Versions", null);
            if (iniFileRecords != null)
            {
                foreach (IniFileRecord record in iniFileRecords)
                {
                    if (!_allStoredToActualVersions.ContainsKey(record.Key))
                    {
                        _allStoredToActualVersions.Add(record.Key, record.Value);
                    }
                }
            }

            InstalledProfileRecs installedProfiles;
            StoredToActualVersions storedToActualVersions;
            ActualToStoredVersions actualToStoredVersions;
            Init(sharedTables, SharedRecs, out installedProfiles, out storedToActualVersions, out actualToStoredVersions);
            InstalledProfiles = installedProfiles;
            StoredToActualVersions = storedToActualVersions;
            ActualToStoredVersions = actualToStoredVersions;

            CurrentAllowed = GetCurrentAllowed(sharedTables);

            // Reset first so a failed read leaves an empty string. An empty string differs from
            // the "0" that an empty installed set produces, so the next EverythingResolved does a
            // full check.
            _lastInstalledProfilesCRC = string.Empty;
            string lastInstalledProfilesCRC;
            XactDoc lastInstalledProfilesData;
            if (sharedInstanceData.Get(SharedInstanceDataType.LastInstalledProfilesCRC, string.Empty, out lastInstalledProfilesCRC, out lastInstalledProfilesData))
            {
                _lastInstalledProfilesCRC = lastInstalledProfilesCRC;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Builds the allowed-versions document from the ProfileVersions table, grouped by profile
        /// ID and then by version. Rows whose expiration date falls before today are deleted from
        /// the table instead of being added. LastModified is set to now when anything was deleted,
        /// otherwise to the stored "Last Modified" value. The change flag is cleared at the end, so
        /// the returned document does not appear modified.
        /// </summary>
        public static AllowedProfileVersionsDoc GetCurrentAllowed([NotNull] ISharedTables sharedTables)
        {
            var retDoc = new AllowedProfileVersionsDoc();

            IProfileVersions profileVersions = sharedTables.ProfileVersions;

            int numDeleted = 0;

            ProfileVersionsRecord[] localRecords;
            ProfileVersionDoc profileVersionDoc = null;
            AllowedVersionDoc allowedVersionDoc = null;
            if (profileVersions.GetRecs(out localRecords))
            {
                var curTime = DateTime.Now;
                // The comparison date has only the year, month and day. A row that expires on
                // today's date is therefore not less than it and is kept; an empty expiration date
                // never expires.
                var curDateTime = new XWDateTime(curTime.Year, curTime.Month, curTime.Day);

                foreach (var pvr in localRecords)
                {
                    // Has the profile expired?
                    if (!pvr.ExpirationDate.IsEmpty && pvr.ExpirationDate < curDateTime)
                    {
                        numDeleted++;
                        // Deleting only changes the table; localRecords is an array already
                        // fetched, so the loop still visits every row.
                        profileVersions.Delete(pvr.ID, pvr.Version);
                    }
                    else
                    {
                        if (!retDoc.ProfileVersions.Get(pvr.ID, out profileVersionDoc))
                        {
                            profileVersionDoc = new ProfileVersionDoc {ID = pvr.ID};
                            retDoc.ProfileVersions.Add(profileVersionDoc);
                        }

                        // When the same ID and version occur twice, the first row's expiration
                        // date is the one kept.
                        if (!profileVersionDoc.AllowedVersions.Get(pvr.Version, out allowedVersionDoc))
                        {
                            allowedVersionDoc = new AllowedVersionDoc {ActualVersion = pvr.Version, ExpirationDate = pvr.ExpirationDate};
                            profileVersionDoc.AllowedVersions.Add(allowedVersionDoc);
                        }
                    }
                }
            }

            {
                var iniFile = sharedTables.IniFile;

                // Deletions stamp versions.ini with the current time so the change is visible to
                // later comparisons. If nothing was deleted and no stamp exists, LastModified
                // stays at its default.
                if (numDeleted > 0)
                {
                    var now = new XWDateTime(true);
                    string nowStr = XWDateTime.ToDb(now);
                    const string profileVersionsFile = "versions.ini";
                    iniFile.AddOrUpdate(null, profileVersionsFile, "Profile Versions", "Last Modified", nowStr);

                    retDoc.LastModified = now;
                }
                else
                {
                    string lastModified;
                    if (iniFile.Get("versions.ini", "Profile Versions", "Last Modified", out lastModified))
                    {
                        retDoc.LastModified = IDbUtils.ObjectToXDateTime(lastModified);
                    }
                }
            }

            retDoc.ResetXMLChanged();
            return retDoc;
        }
        
        /// <summary>
        /// Builds the installed-profile map (ID to installed version to record) and both version
        /// maps. An installed record is used only when its ID has a shared record that is not a
        /// system profile, has Application Jalterel and has CheckCRC set. Then every historical
        /// entry of VersionData.InstalledVersions is added, and finally the current stored/actual
        /// pair. Because AddStoredToActual keeps the first actual value per stored version,
        /// mappings from installed records take precedence over the later ones.
        /// </summary>
        private static void Init([NotNull] ISharedTables sharedTables, [NotNull] SharedRecs sRecs, [NotNull] out InstalledProfileRecs ipRecs, [NotNull] out StoredToActualVersions staDoc, [NotNull] out ActualToStoredVersions atsDoc)
        {
            ipRecs = new InstalledProfileRecs();
            staDoc = new StoredToActualVersions();
            atsDoc = new ActualToStoredVersions();

            InstalledProfileRecord[] installedRecords = sharedTables.InstalledProfile.Get(null, -1);
            bool unused = false;
            if (installedRecords != null)
            {
                foreach (InstalledProfileRecord ipRec in installedRecords)
                {
                    if (ipRec == null)
                    {
                        continue;
                    }

                    int id = ipRec.ID;
                    SharedProfileRecord sRec;
                    if (!sRecs.TryGetValue(id, out sRec) || sRec.IsSystemProfile || sRec.Application != ApplicationEnum.Jalterel || !sRec.CheckCRC)
                    {
                        continue;
                    }

                    InstalledStoredVersions iRecsOfID;
                    if (!ipRecs.TryGetValue(id, out iRecsOfID))
                    {
                        iRecsOfID = new InstalledStoredVersions();
                        ipRecs.Add(id, iRecsOfID);
                    }

                    string instVersion = ipRec.Version;
                    // Per profile ID only the first record for a given installed version is kept;
                    // later duplicates are dropped silently.
                    if (!iRecsOfID.ContainsKey(instVersion))
                    {
                        iRecsOfID.Add(instVersion, ipRec);
                    }

                    string actVersion = sharedTables.GetActualVersion(instVersion, out unused);
                    // The mapping is added even for a duplicate version; AddStoredToActual ignores
                    // what it already has.
                    AddStoredToActual(instVersion, actVersion, staDoc, atsDoc);
                }
            }

            foreach (var kvp in VersionData.InstalledVersions)
            {
                string instVersion = kvp.Key;
                string actVersion = kvp.Value.Version;
                // Non-historical entries are skipped; only the current version pair below stands
                // for a non-historical version.
                if (!kvp.Value.IsHistorical)
                {
                    continue;
                }
                AddStoredToActual(instVersion, actVersion, staDoc, atsDoc);
            }
            AddStoredToActual(VersionData.CurrentVersionStoredValue, VersionData.CurrentVersionActualValue, staDoc, atsDoc);
        }

        /// <summary>
        /// Records a stored/actual pair in both directions. The forward map keeps the first actual
        /// version per stored version, and the reverse map collects each distinct stored version.
        /// Example: adding ("S1","A") then ("S2","A") gives S1→A, S2→A and A→[S1,S2]; adding
        /// ("S1","B") afterwards leaves S1→A but creates B→[S1].
        /// </summary>
        private static void AddStoredToActual(string storedVersion, string actualVersion, [NotNull] StoredToActualVersions staDoc, [NotNull] ActualToStoredVersions atsDoc)
        {
            if (!staDoc.ContainsKey(storedVersion))
            {
                staDoc.Add(storedVersion, actualVersion);
            }

            StoredList storeds;
            if (!atsDoc.TryGetValue(actualVersion, out storeds))
            {
                storeds = new StoredList();
                atsDoc.Add(actualVersion, storeds);
            }
            storeds.AddIfNotExists(storedVersion);
        }

        /// <summary>
        /// Loads a fresh instance on every call, with all of Load's side effects, then formats the
        /// current actual version through StoredOrActualToDisplay. With includeBuild the result
        /// gets " (BUILD_NO.BUILD_REVISION)" appended.
        /// </summary>
        public static string GetFullVersionText([NotNull] ICoreState coreState, bool includeBuild = true)
        {
            var pvd = new ProfileVersionData();
            string reason;
            string simpleVersionText = pvd.Load(coreState, out reason)
                                ? pvd.StoredOrActualToDisplay(VersionData.CurrentVersionActualValue, null)
                                : VersionData.CurrentVersionActualValue;

            string buildNo = string.Empty;
            if (includeBuild)
            {
                buildNo = string.Format(" ({0}.{1})", BuildNo.BUILD_NO, BuildNo.BUILD_REVISION);
            }

            return string.Format("{0}{1}", simpleVersionText, buildNo);
        }

        /// <summary>
        /// Appends a build date decoded from the build numbers: BUILD_NO counts days from 1 Jan
        /// 2000 and BUILD_REVISION counts two-second steps; either one falls back to 0 when it does
        /// not parse. Example: BUILD_NO "100" and BUILD_REVISION "1800" give 2000-04-10 plus 3600
        /// seconds. Only the short date is shown, so the revision changes the text only at 43200 or
        /// more, a full day.
        /// </summary>
        public static string GetNewFullVersionText([NotNull] ICoreState coreState, bool includeBuild)
        {
            string versionText = GetFullVersionText(coreState, includeBuild);

            string buildDateString = string.Empty;

            int daysSince1Jan2000;
            if (!int.TryParse(BuildNo.BUILD_NO, out daysSince1Jan2000))
            {
                daysSince1Jan2000 = 0;
            }

            int niSecondsPast;
            if (!int.TryParse(BuildNo.BUILD_REVISION, out niSecondsPast))
            {
                niSecondsPast = 0;
            }

            DateTime buildDate = new DateTime(2000, 1, 1).AddDays(daysSince1Jan2000).AddSeconds(niSecondsPast * 2);
            buildDateString = string.Format(" - {0}", buildDate.ToShortDateString());  

            return string.Format("{0}{1}", versionText, buildDateString);
        }
        
        /// <summary>
        /// Maps the ID to its shared record's code and then to a name, so it depends on SharedRecs
        /// holding that ID.
        /// </summary>
        public string GetProfileName(int id)
        {
            return GetProfileName(SharedRecs[id].Code);
        }

        /// <summary>
        /// The code is lowercased with the current culture before the lookup. An empty or null code
        /// gives an empty string, and an unknown code gives "XX".
        /// </summary>
        public string GetProfileName(string profileCode)
        {
            if (string.IsNullOrEmpty(profileCode))
            {
                return string.Empty;
            }
            
            string profileName;
            if (ProfileNames.TryGetValue(profileCode.ToLower(), out profileName))
            {
                return profileName;
            }
            return "XX";
        }

        /// <summary>
        /// Returns false with a null result when the actual version is unknown or has no stored
        /// versions. Otherwise it walks the list from last to first and returns the first
        /// non-historical entry. If every entry is historical, it returns the last one. Example:
        /// [H1, S1, H2] with H historical yields S1; [H1, H2] yields H2.
        /// </summary>
        public bool GetStoredVersionForActualVersion(string actualVersion, out string storedVersion)
        {
            storedVersion = null;

            if (!ActualToStoredVersions.ContainsKey(actualVersion))
            {
                return false;
            }

            var storeds = ActualToStoredVersions[actualVersion];
            if (storeds.Count == 0)
            {
                return false;
            }

            for (int i = storeds.Count - 1; i >= 0; i--)
            {
                storedVersion = storeds[i];

                if (!InstalledVersionInfo.IsHistoricalVersion(storedVersion))
                {
                    return true;
                }
            }

            storedVersion = storeds[storeds.Count - 1];
            return true;
        }

        /// <summary>
        /// Picks the greatest key of ActualToStoredVersions and resolves it the same way.
        /// </summary>
        public bool GetStoredVersionOfLargestActualVersion(out string storedVersion)
        {
            return GetStoredVersionForActualVersion(ActualToStoredVersions.GetGreatestVersion(), out storedVersion);
        }

        /// <summary>
        /// Tries three sources in order: the installed/known map, then the full versions.ini map,
        /// then the actual part split out of the stored key itself. An unknown value therefore
        /// still yields a usable string.
        /// </summary>
        public string StoredToActualVersion(string storedVersion)
        {
            string actualVersion;
            if (StoredToActualVersions.TryGetValue(storedVersion, out actualVersion))
            {
                return actualVersion;
            }
            if (_allStoredToActualVersions.TryGetValue(storedVersion, out actualVersion))
            {
                return actualVersion;
            }

            bool isOld;
            string actVer;
            InstalledVersionInfo.SplitKey(storedVersion, out actVer, out isOld);
            if (isOld)
            {
                return actVer;
            }

            return actVer;
        }

        /// <summary>
        /// An empty input gives an empty string, and an input that does not split as a version
        /// comes back unchanged. Historical versions look up display text by their stored key,
        /// others by their actual version. When no display text exists, the text is built from the
        /// split parts: historical ones get the dual-license suffix, others take their minor/build
        /// part from the actual version where it splits. A non-empty expiration is appended in
        /// parentheses.
        /// </summary>
        public string StoredOrActualToDisplay(string storedVersion, XWDateTime expiration)
        {
            if (string.IsNullOrEmpty(storedVersion))
            {
                return string.Empty;
            }

            bool isHistoricalVersion;
            string historicalVersion;
            string baseMinorBuild;
            if (!VersionData.SplitVersionStoredValue(storedVersion, out historicalVersion, out baseMinorBuild, out isHistoricalVersion))
            {
                return storedVersion;
            }

            string actualVersion = StoredToActualVersion(storedVersion);
            string miscText;
            string versionText = VersionDataDoc.GetDisplayText((isHistoricalVersion) ? storedVersion : actualVersion, out miscText);
            if (!string.IsNullOrEmpty(versionText))
            {
                if (!string.IsNullOrEmpty(miscText))
                {
                    string miscTextTranslated;
                    if (_translator != null)
                    {
                        miscTextTranslated = _translator.MiscStrToDisplay(miscText);
                    }
                    else
                    {
                        miscTextTranslated = miscText;
                    }

                    // Only the misc part is swapped for its translation, and the result is trimmed
                    // in case the translation is empty.
                    versionText = versionText.Replace(miscText, miscTextTranslated);
                    versionText = versionText.Trim();
                }

                if (!isHistoricalVersion)
                {
                    string versionTextOfActual = VersionDataDoc.GetDisplayText(actualVersion, out miscText);
                    if (!string.IsNullOrEmpty(versionTextOfActual))
                    {
                        versionText = versionTextOfActual;
                    }
                }
            }
            else
            {
                versionText = historicalVersion;
                if (isHistoricalVersion)
                {
                    versionText = versionText + string.Format(".{0} {1}", baseMinorBuild, RS.XM_UI_CC_DUAL_LICENSE);
                }
                else
                {
                    string actBaseMinorBuild;
                    // The actual version may carry a different minor/build than the stored key,
                    // and the display follows the actual one; if it does not split, the stored
                    // key's part is kept.
                    if (VersionData.SplitVersionStoredValue(actualVersion, out historicalVersion, out actBaseMinorBuild, out isHistoricalVersion))
                    {
                        baseMinorBuild = actBaseMinorBuild;
                    }
                    versionText = versionText + string.Format(".{0}", baseMinorBuild);
                }
            }

            if (expiration != null && !expiration.IsEmpty)
            {
                versionText += string.Format(" ({0})", expiration.ToShortDateString());
            }

            return versionText;
        }

        /// <summary>
        /// Fast path: returns true without inspecting profiles when both saved timestamps are set,
        /// desired is not newer than allowed, the current allowed table is not newer than the saved
        /// one, and the installed CRC is unchanged. Any of these failing, for example an empty
        /// LastAllowed timestamp, sends it to the per-profile check. reason is always left null.
        /// </summary>
        public bool EverythingResolved(out string reason)
        {
            reason = null;

            var lastModifiedAllowedProfileVersions = LastAllowed.LastModified;
            var lastModifiedDesiredProfileVersions = LastDesired.LastModified;

            bool recalcsNow = lastModifiedAllowedProfileVersions.IsEmpty || lastModifiedDesiredProfileVersions.IsEmpty
                 ||  (lastModifiedDesiredProfileVersions > lastModifiedAllowedProfileVersions)
                 ||  (CurrentAllowed.LastModified > lastModifiedAllowedProfileVersions)
                 ||  (GetCurrentInstalledProfilesCRC() != _lastInstalledProfilesCRC);
            if (!recalcsNow)
            {
                return true;
            }

            return EverythingResolvedChangeDetected();
        }

        /// <summary>
        /// Returns true only if every installed profile ID has exactly one current record, a live
        /// document whose stored version equals that record's version, and an unchanged
        /// allowed-versions document when both saved and current exist. If current allowed data
        /// exists, the live stored version must also map to an allowed version that has not
        /// expired. An empty installed map returns true.
        /// </summary>
        private bool EverythingResolvedChangeDetected()
        {
            foreach (var kvp in InstalledProfiles)
            {
                InstalledProfileRecord currentInstalledV1 = null;
                foreach (InstalledProfileRecord currentInstalled in kvp.Value.Values)
                {
                    if (!currentInstalled.IsCurrent)
                    {
                        continue;
                    }
                    // There can only be one current installed version per profile
                    if (currentInstalledV1 != null)
                    {
                        return false;
                    }
                    currentInstalledV1 = currentInstalled;
                }
                
                var installed = currentInstalledV1;
                if (installed == null)
                {
                    return false;
                }
                var desiredDoc = LastLive.GetProfileDoc(kvp.Key);
                if (desiredDoc == null || desiredDoc.StoredVersion.Length == 0)
                {
                    return false;
                }
                if (installed.Version != desiredDoc.StoredVersion)
                {
                    return false;
                }
                // When either the saved or the current allowed document is missing, the sameness
                // test is skipped and only the expiry check below can fail the profile.
                var lastAVDoc = LastAllowed.GetProfileVersionDoc(kvp.Key);
                var curAVDoc = CurrentAllowed.GetProfileVersionDoc(kvp.Key);
                if (lastAVDoc != null && curAVDoc != null)
                {
                    if (!lastAVDoc.SameAs(curAVDoc))
                    {
                        return false;
                    }
                }
                if (curAVDoc != null)
                {
                    var avDoc = curAVDoc.GetAllowedVersionDoc(StoredToActualVersion(desiredDoc.StoredVersion));
                    var curTime = new XWDateTime(true);
                    if (avDoc == null || (!avDoc.ExpirationDate.IsEmpty && avDoc.ExpirationDate < curTime))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sums the CRC of every installed record into a long and returns it as decimal text, so
        /// record order does not matter. Example: CRCs 10 and 32 give "42", and an empty map gives
        /// "0".
        /// </summary>
        protected string GetCurrentInstalledProfilesCRC()
        {
            long crc = 0;
            foreach (var idVersions in InstalledProfiles.Values)
            {
                foreach (var kvp in idVersions)
                {
                    crc += kvp.Value.CRC;
                }
            }
            return crc.ToString();
        }

        /// <summary>
        /// Groups installed profile IDs under the largest allowed version each may move to (see
        /// GetLargestAllowedForMajor). IDs with no current allowed document are collected
        /// separately and then filed under the greatest version found, or under cutoffVersion when
        /// none was found. IDs that have a document but no qualifying version are left out
        /// entirely. Example: 1→V2, 2→V3 and 3 with no document give {V2:[1], V3:[2,3]} when
        /// CompareVersions ranks V3 highest.
        /// </summary>
        public ActualVersionProfiles GetLargestServicePackActualVersions(string cutoffVersion)
        {
            var retlist = new ActualVersionProfiles();
            string retKey = string.Empty;
            var nonSP = new List<int>(); // List of APs without SPs
            foreach (var id in InstalledProfiles.Keys)
            {
                string version = GetLargestAllowedForMajor(id, cutoffVersion);
                if (version == null)
                {
                    nonSP.Add(id);
                }
                else if (version.Length != 0)
                {
                    ProfileList apl;
                    if (!retlist.TryGetValue(version, out apl))
                    {
                        apl = new ProfileList();
                        retlist.Add(version, apl);
                    }
                    if (!apl.ContainsKey(id))
                    {
                        apl.Add(id, GetProfileName(id));
                    }
                    if (VersionData.CompareVersions(version, retKey) > 0)
                    {
                        retKey = version;
                    }
                }
            }
            // If no profile produced a version and cutoffVersion is also null or empty, the
            // profiles without a document are not added at all.
            if (string.IsNullOrEmpty(retKey))
            {
                retKey = cutoffVersion;
            }
            if (!string.IsNullOrEmpty(retKey))
            {
                foreach (var id in nonSP)
                {
                    ProfileList apl;
                    if (!retlist.TryGetValue(retKey, out apl))
                    {
                        apl = new ProfileList();
                        retlist.Add(retKey, apl);
                    }
                    if (!apl.ContainsKey(id))
                    {
                        apl.Add(id, GetProfileName(id));
                    }
                }
            }
            return retlist;
        }

        /// <summary>
        /// True only when both the current actual version and the allowed version split, their
        /// first parts match ignoring case, and their base minor numbers are equal; any failed
        /// parse gives false.
        /// </summary>
        private static bool IsInCurrentMajorAndMinorRange(AllowedVersionDoc avDoc)
        {
            string currentVersion = VersionData.CurrentVersionActualValue;
            string verToCheck = avDoc.ActualVersion;

            string verMisc;
            bool unused;

            string currentMajor;
            if (!VersionData.SplitVersionStoredValue(currentVersion, out currentMajor, out verMisc, out unused))
            {
                return false;
            }

            string verMajor;
            if (!VersionData.SplitVersionStoredValue(verToCheck, out verMajor, out verMisc, out unused))
            {
                return false;
            }

            if (string.Compare(currentMajor, verMajor, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                return false;
            }

            int currentMinor;
            if (!VersionData.GetBaseMinorVersion(currentVersion, out currentMinor))
            {
                return false;
            }
            int verMinor;
            if (!VersionData.GetBaseMinorVersion(verToCheck, out verMinor))
            {
                return false;
            }

            if (currentMinor != verMinor)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the profile has no current allowed document, and an empty string when
        /// no version qualifies. Otherwise it returns the greatest allowed version that is in the
        /// current major/minor range, strictly above the current version, and not above
        /// cutoffVersion; a null cutoff means no upper limit.
        /// </summary>
        private string GetLargestAllowedForMajor(int id, string cutoffVersion)
        {
            var pvDoc = CurrentAllowed.GetProfileVersionDoc(id);
            if (pvDoc == null)
            {
                return null;
            }
            string retVer = string.Empty;
            AllowedVersionDoc avDoc;
            if (pvDoc.AllowedVersions.GetFirst(out avDoc))
            {
                do
                {
                    if (!IsInCurrentMajorAndMinorRange(avDoc))
                    {
                        // In a do/while loop, continue jumps to the while condition, so GetNext
                        // still advances and the loop cannot stall on a skipped entry.
                        continue;
                    }

                    string currentVersion = VersionData.CurrentVersionActualValue;
                    string ver = avDoc.ActualVersion;
                    if (VersionData.CompareVersions(ver, currentVersion) <= 0)
                    {
                        continue;
                    }

                    if (cutoffVersion != null && VersionData.CompareVersions(ver, cutoffVersion) > 0)
                    {
                        continue;
                    }

                    if (VersionData.CompareVersions(ver, retVer) <= 0)
                    {
                        continue;
                    }

                    retVer = ver;
                }
                while (pvDoc.AllowedVersions.GetNext(ref avDoc));
            }
            return retVer;
        }
    }
}
