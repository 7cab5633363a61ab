/*
 * Gives one user and profile a typed, lazily loaded view of the product's stored settings
 * documents, and writes back the ones that were changed. Each document property reads through an
 * Xm8Cache shared by every state with the same table identity, instance, user and profile. On
 * first read a document is looked up at user level, then at profile level, then in global or
 * base-instance rows. A profile copy found this way is often written under the user at once.
 * Changing user, profile or instance must keep the base state, the table set and the cache key in
 * step. Save and Reset work on groups of cached documents.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using System.Collections.ObjectModel;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// The most generic Ixrerio state implementation. This provides data getters and setters. It does not contain
    /// any validity checking or policy decisions about the use of the data.
    /// </summary>
    public class Xm8StateBase : CoreStateBase, IXm8State
    {
        #region Data

        /// <summary>
        /// The product table set that every read and write goes through. The peer constructor
        /// replaces it with a copy. SetInstance, SetBaseInstance and SetUserAndProfile keep its
        /// instance and profile in step with the base state.
        /// </summary>
        protected IXm8Tables _xm8Tables;
        /// <summary>
        /// Holds each loaded document next to its original snapshot. It comes from GlobalXm8Caches
        /// by identity, instance, user and profile, so states with the same key share one object
        /// and see each other's loads, edits and resets.
        /// </summary>
        protected Xm8Cache _xm8Cache;

        /// <summary>
        /// Memo for MILGetGreatestPriceDate. Null means it has not been computed; only
        /// ResetGreatestPriceDate puts it back to null.
        /// </summary>
        private XWDateTime _greatestPriceDate;

        /// <summary>
        /// Used in <see cref="Save(bool, out string)"/>.
        /// </summary>
        private bool _saveUserProjectDefaults = true;

        #endregion

        #region Construction

        /// <summary>
        /// The core translator is wrapped in the product Translator, which the Translator property
        /// later casts back. The cache is first keyed with a null user code because no user is set
        /// yet; SetUserAndProfile re-keys it once one is.
        /// </summary>
        public Xm8StateBase([NotNull]IXm8Tables xm8Tables) : base(xm8Tables.Core)
        {
            _xm8Tables = xm8Tables;
            base.Translator = new Translator(base.Translator);
            SetXm8Cache(null);
        }

        /// <summary>
        /// The table set is copied against this state's own CoreTables, so it is not shared with
        /// the peer. Calling SetUserAndProfile with the peer's codes sets the table profile and
        /// looks up the shared cache for those codes; its failure reason is discarded.
        /// </summary>
        internal Xm8StateBase([NotNull]Xm8StateBase peer) : base(peer)
        {
            _xm8Tables = peer._xm8Tables.ConstructICopy(CoreTables);
            base.Translator = new Translator(base.Translator);
            UserFaked = peer.UserFaked;
            SetUserAndProfile(peer.UserCode, peer.ProfileCode, out _);
        }

        #endregion

        #region Interface

        #region Construction

        private void SetXm8Cache(string userCode)
        {
            // ProfileCode here is the base state's value, so base.SetUserAndProfile must run
            // before this call for a profile change to reach the cache key.
            lock (GlobalXm8Caches._syncRoot)
                _xm8Cache = GlobalXm8Caches.Get(_xm8Tables.Identity, Instance, userCode, ProfileCode);
        }

        #endregion
        #region IIxrerio

        #region ICloneable

        #endregion

        #region IXm8Tables

        public IXm8Tables Xm8Tables { get { return _xm8Tables; } }

        // Written for 130 (Ixrerio.MP.Global), whose device settings read and write this document through the state.
        private DeviceSettingsDoc _deviceSettings;

        /// <summary>
        /// Kept in this state's own field, not in the shared cache. Other states with the same key
        /// do not see it, and neither Reset nor ResetAll clears it.
        /// </summary>
        public DeviceSettingsDoc DeviceSettings
        {
            get
            {
                if (_deviceSettings == null)
                {
                    // A missing or empty row gives an empty document, kept as well.
                    var settings = new DeviceSettingsDoc();
                    XactDoc doc;
                    // Only a stored, non-null document is copied into the typed document through
                    // CloneReferenceFrom.
                    if (CoreTables.GlobalData.Get(GlobalDataType.DeviceSettings, out doc) && doc != null)
                        settings.CloneReferenceFrom(doc);
                    _deviceSettings = settings;
                }
                return _deviceSettings;
            }
        }

        public bool SaveDeviceSettingsDoc(out string reason)
        {
            reason = null;
            // Reading DeviceSettings here loads it first if it was never read, so a save before
            // any read writes back the stored content, or an empty document. Null is passed as the
            // existence flag, where the loaders pass what Get reported. On failure the reason
            // holds only the document's label.
            if (CoreTables.GlobalData.AddOrUpdate(null, GlobalDataType.DeviceSettings, DeviceSettings))
                return true;
            reason = "Device Settings Doc";
            return false;
        }

        #endregion

        #region IDatabase

        public override ITableManagerCollection TableManagerCollection
        {
            get { return Xm8Tables.TableManagerCollection; }
        }

        /// <summary>
        /// Read-only here; SetInstance is the way to change it, so that the table set follows.
        /// </summary>
        public new int Instance { get { return base.Instance; } }

        /// <summary>
        /// Sets the base state and the table set to the same instance so table queries use the
        /// instance the state reports. The shared cache is not re-keyed here; it keeps the key from
        /// the last SetXm8Cache call.
        /// </summary>
        public void SetInstance(int instance)
        {
            base.SetInstance(instance);
            Xm8Tables.Instance = instance;
        }

        public new int BaseInstance { get { return base.BaseInstance; } }

        /// <summary>
        /// Same pairing for the base instance. Both sketch options fallbacks compare it with
        /// Instance to decide whether to look in the base instance.
        /// </summary>
        public void SetBaseInstance(int baseInstance)
        {
            base.SetBaseInstance(baseInstance);
            Xm8Tables.BaseInstance = baseInstance;
        }

        /// <summary>
        /// The cast succeeds because both constructors replace base.Translator with a Translator
        /// before any caller can read it.
        /// </summary>
        public new Translator Translator { get { return (Translator)base.Translator; } }

        #endregion

        #region IState

        /// <summary>
        /// The first read builds the user-level document through LoadProjectDefaultsDoc. A set only
        /// replaces the cached document; SaveProjectDefaultsDoc or its async form writes it.
        /// Setting null makes the next read load again.
        /// </summary>
        public Ixrerio.Data.ProjDefaultsDoc ProjDefaults
        {
            get
            {
                if (_xm8Cache._projectDefaultsDoc == null)
                    LoadProjectDefaultsDoc();

                return _xm8Cache._projectDefaultsDoc;
            }
            set { _xm8Cache._projectDefaultsDoc = value; }
        }

        /// <summary>
        /// When profile defaults are already cached, onComplete runs at once on the caller's
        /// thread. Otherwise it runs from the async load's callback. It receives true on both
        /// paths.
        /// </summary>
        public void GetProfileDefaultsAsync([NotNull]Action<bool, Ixrerio.Data.ProjDefaultsDoc> onComplete)
        {
            if (_xm8Cache._profileProjectDefaultsDoc == null)
                LoadProfileProjectDefaultsDocAsync(onComplete);
            else
                onComplete(true, _xm8Cache._profileProjectDefaultsDoc);
        }

        /// <summary>
        /// The synchronous counterpart of GetProfileDefaultsAsync. Both fill the same cache slot,
        /// so whichever runs first serves the other.
        /// </summary>
        [NotNull]
        public Ixrerio.Data.ProjDefaultsDoc ProfileProjDefaults
        {
            get
            {
                if (_xm8Cache._profileProjectDefaultsDoc == null)
                    LoadProfileProjectDefaultsDoc();

                return _xm8Cache._profileProjectDefaultsDoc;
            }
            set { _xm8Cache._profileProjectDefaultsDoc = value; }
        }

        /// <summary>
        /// Same lazy pattern. LoadPriceAdjustmentsDoc may write seeded rows at user and profile
        /// level while filling the cache.
        /// </summary>
        public Ixrerio.Data.ProjDoc.PriceAdjustmentsDoc PriceAdjustments
        {
            get
            {
                if (_xm8Cache._priceAdjustmentsDoc == null)
                    LoadPriceAdjustmentsDoc();
                return _xm8Cache._priceAdjustmentsDoc;
            }
            set { _xm8Cache._priceAdjustmentsDoc = value; }
        }

        /// <summary>
        /// Loaded for the permits-fees sub-key that GetPermitsFeesCode picks at load time.
        /// </summary>
        public Ixrerio.Data.ProjDoc.PermitsFeesDoc PermitsFeesDefaults
        {
            get
            {
                if (_xm8Cache._permitsFeesDefaultsDoc == null)
                    LoadPermitsFeesDefaultsDoc();
                return _xm8Cache._permitsFeesDefaultsDoc;
            }
            set { _xm8Cache._permitsFeesDefaultsDoc = value; }
        }

        [NotNull]
        public Ixrerio.Data.LastUsedDoc ProfileLastUsed
        {
            get
            {
                if (_xm8Cache._profileLastUsedDoc == null)
                    LoadProfileLastUsedDoc();

                return _xm8Cache._profileLastUsedDoc;
            }
        }

        [NotNull]
        public Ixrerio.Data.UserSettingsDoc UserSettings
        {
            get
            {
                if (_xm8Cache._userSettingsDoc == null)
                    LoadUserSettingsDoc();

                return _xm8Cache._userSettingsDoc;
            }
        }

        [NotNull]
        public Ixrerio.Data.SketchOptionsDoc SketchOptionsDoc
        {
            get
            {
                if (_xm8Cache._sketchOptionsDoc == null)
                    LoadSketchOptionsDoc();

                return _xm8Cache._sketchOptionsDoc;
            }
            set { _xm8Cache._sketchOptionsDoc = value; }
        }

        /// <summary>
        /// A view of SketchOptionsDoc as a dictionary. Reading it loads the document first if it is
        /// not cached.
        /// </summary>
        public Dictionary<string, object> SketchOptions
        {
            get { return SketchOptionsDoc.GetHashtable(); }
            set
            {
                // Null clears the cached document, so the next read of SketchOptionsDoc loads it
                // again from storage. Any other value is handed to SetHashtable on the loaded
                // document, loading it first if needed.
                if (value == null)
                    SketchOptionsDoc = null;
                else
                    SketchOptionsDoc.SetHashtable(value);
            }
        }

        public ProjFilterDoc EstimateFilter
        {
            get
            {
                if (_xm8Cache._estimateFilterDoc == null)
                    LoadEstimateFilterDoc();
                return _xm8Cache._estimateFilterDoc;
            }
            set { _xm8Cache._estimateFilterDoc = value; }
        }

        [NotNull]
        public ThirdPartyDoc ThirdParty
        {
            get
            {
                if (_xm8Cache._thirdPartyDoc == null)
                    LoadThirdPartyDoc();
                return _xm8Cache._thirdPartyDoc;
            }
            set { _xm8Cache._thirdPartyDoc = value; }
        }

        [NotNull]
        public XCUserDataDoc XCUserData
        {
            get
            {
                if (_xm8Cache._xcUserDataDoc == null)
                    LoadXCUserDataDoc();
                return _xm8Cache._xcUserDataDoc;
            }
        }

        [NotNull]
        public Ixrerio.Data.RoofingFactorsDoc RoofingFactors
        {
            get
            {
                if (_xm8Cache._roofingFactorsDoc == null)
                    LoadRoofingFactorsDoc();
                return _xm8Cache._roofingFactorsDoc;
            }
        }

        [NotNull]
        public Ixrerio.Data.SystemSettingsDoc SystemSettings
        {
            get
            {
                if (_xm8Cache._systemSettingsDoc == null)
                    LoadSystemSettingsDoc();
                return _xm8Cache._systemSettingsDoc;
            }
            set { _xm8Cache._systemSettingsDoc = value; }
        }

        /// <summary>
        /// Reading this can also load SystemSettings, because GetDefaultXTSettingsDoc needs its
        /// depreciation limit when the profile has no row.
        /// </summary>
        public XTSettingsDoc XTSettings
        {
            get
            {
                if (_xm8Cache._xtSettingsDoc == null)
                    LoadXTSettingsDoc();
                return _xm8Cache._xtSettingsDoc;
            }
            set { _xm8Cache._xtSettingsDoc = value; }
        }

        /// <summary>
        /// Every read calls LoadRulesCache, not just the first. It passes the product and company
        /// type enums as integer strings plus the current profile code, so a profile change takes
        /// effect on the next read.
        /// </summary>
        public InspectionSettingsDoc InspectionSettings
        {
            get
            {
                if (_xm8Cache._inspectionSettingsDoc == null)
                    LoadInspectionSettingsDoc();
                // The null check covers a load that leaves the slot empty; the getter then returns
                // null without calling LoadRulesCache.
                if (_xm8Cache._inspectionSettingsDoc != null)
                    _xm8Cache._inspectionSettingsDoc.LoadRulesCache(((int)InstanceProduct).ToString(),
                                                                    ((int)CompanyType).ToString(), ProfileCode);
                return _xm8Cache._inspectionSettingsDoc;
            }
            set { _xm8Cache._inspectionSettingsDoc = value; }
        }

        public string SeamlessLoginTicket { get; set; }

        /// <summary>
        /// Copied by the peer constructor, so a copied state keeps the peer's value.
        /// </summary>
        public bool? UserFaked { get; set; }

        #region Helpers

        /// <summary>
        /// Reads the profile from the table set, not from the base ProfileCode; the two agree after
        /// SetUserAndProfile.
        /// </summary>
        private bool ProfileSet { get { return !String.IsNullOrEmpty(Xm8Tables.Profile); } }

        private bool UserSet { get { return !String.IsNullOrEmpty(UserCode); } }

        /// <summary>
        /// Guards writes that need both keys. Without them, seeding a user row for project defaults
        /// or sketch options is skipped, and the seeded copy lives only in the cache.
        /// </summary>
        private bool ProfileAndUserSet { get { return ProfileSet && UserSet; } }

        #endregion
        #region IState

        #region IState.Data

        #region ProjDefaults

        /// <summary>
        /// Prefers the user's own row. Otherwise it takes a copy of the profile defaults and, when
        /// both codes are set, stores that copy under the user so later loads find it.
        /// </summary>
        private void LoadProjectDefaultsDoc()
        {
            ProjDefaultsDoc projDefaultsDoc;
            XactDoc doc;
            // exists is kept so AddOrUpdate knows whether a row was present even when the document
            // in it was null.
            bool exists = Xm8Tables.UserProfileData.Get(UserCode, UserProfileDataType.ProjectDefaults, out doc);
            if (exists && doc != null)
            {
                projDefaultsDoc = new ProjDefaultsDoc();
                projDefaultsDoc.CloneReferenceFrom(doc);
                // A stored user document is converted on every load. The seeded branch needs no
                // call, because ProfileProjDefaults converted its source when it was loaded.
                ConvertProjDefaults(projDefaultsDoc);
            }
            else
            {
                // Reading this property loads the profile defaults into the shared cache as a side
                // effect.
                var projProjDefaultsDoc = ProfileProjDefaults;
                // A separate ProjDefaultsDoc is built from the profile one, so user edits do not
                // land on the cached profile document.
                projDefaultsDoc = projProjDefaultsDoc == null ? new ProjDefaultsDoc() : new ProjDefaultsDoc(projProjDefaultsDoc);
                if (ProfileAndUserSet)
                    Xm8Tables.UserProfileData.AddOrUpdate(exists, UserCode, UserProfileDataType.ProjectDefaults, projDefaultsDoc);
            }
            _xm8Cache.SetProjectDefaultsDoc(projDefaultsDoc);
        }

        /// <summary>
        /// Returns false without both codes, and SaveXactDoc then reports failure under its label.
        /// </summary>
        private bool AddOrUpdateProjectDefaultsDoc()
        {
            return ProfileAndUserSet
                   && Xm8Tables.UserProfileData.AddOrUpdate(null, UserCode, UserProfileDataType.ProjectDefaults,
                                                            _xm8Cache._projectDefaultsDoc);
        }

        /// <summary>
        /// CacheBase.SaveXactDoc gets the current document, a ref to its snapshot, the writer
        /// delegate and the label it uses for the failure reason.
        /// </summary>
        public bool SaveProjectDefaultsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._projectDefaultsDoc, ref _xm8Cache._origProjectDefaultsDoc,
                                         AddOrUpdateProjectDefaultsDoc, "Project Defaults Doc", out reason);
        }

        /// <summary>
        /// The document is serialized (compressed) before anything else. Null bytes report
        /// failure and nothing is written. The original snapshot is refreshed only after a
        /// successful async write, so a failed write still counts as changed on the next save.
        /// </summary>
        public void SaveProjectDefaultsDocAsync([CanBeNull]Action<bool> onComplete)
        {
            byte[] bytes;
            // The true flag is the same one the async loaders pass to Load, so bytes written here
            // read back the same way.
            _xm8Cache._projectDefaultsDoc.Save(out bytes, true);
            if (bytes == null)
            {
                if (onComplete != null)
                    onComplete(false);
                return;
            }

            // Without both codes nothing is written, onComplete receives false, and the snapshot
            // is left as it was.
            if (ProfileAndUserSet)
            {
                Xm8Tables.UserProfileData.AddOrUpdateAsync(null, UserCode, UserProfileDataType.ProjectDefaults, bytes,
                                                           success =>
                                                               {
                                                                   if (success)
                                                                   CacheBase.SetOrigXactDoc(
                                                                       _xm8Cache._projectDefaultsDoc,
                                                                       ref _xm8Cache._origProjectDefaultsDoc);
                                                                   if (onComplete != null)
                                                                       onComplete(success);

                                                               });
            }
            else
            {
                if (onComplete != null)
                    onComplete(false);
            }
        }

        /// <summary>
        /// Bytes are decoded through a plain XactDoc and cloned into the typed document. Null bytes
        /// stand for an absent row and get ModifyProjDefaultsDefaults instead. The result is
        /// cached, and onComplete is reported true on both paths.
        /// </summary>
        private void LoadProfileProjectDefaultsDocAsync(Action<bool, ProjDefaultsDoc> onComplete)
        {
            Xm8Tables.ProfileData.GetAsync(ProfileDataTypes.ProjectDefaults, delegate (byte[] bytes)
                                                                                    {
                                                                                        var projDefaultsDoc = new ProjDefaultsDoc();
                                                                                        if (bytes != null)
                                                                                        {
                                                                                            var xactDoc = new XactDoc();
                                                                                            xactDoc.Load(bytes, true);
                                                                                            projDefaultsDoc.CloneReferenceFrom(xactDoc);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            ModifyProjDefaultsDefaults(projDefaultsDoc);
                                                                                        }
                                                                                        ConvertProjDefaults(projDefaultsDoc);
                                                                                        _xm8Cache.SetProfileProjectDefaultsDoc(projDefaultsDoc);

                                                                                        if (onComplete != null)
                                                                                        {
                                                                                            onComplete(true, _xm8Cache._profileProjectDefaultsDoc);
                                                                                        }
                                                                                    });
        }

        /// <summary>
        /// UseGeoCodeDownloadAerialImages is set before CloneReferenceFrom, so a stored document
        /// can overwrite it. It stays as the value when no row exists.
        /// </summary>
        private void LoadProfileProjectDefaultsDoc()
        {
            var projDefaultsDoc = new ProjDefaultsDoc();
            projDefaultsDoc.UseGeoCodeDownloadAerialImages = CompanyType == CompanyTypeEnum.MaxIndependent;
            XactDoc doc;
            if (Xm8Tables.ProfileData.Get(ProfileDataTypes.ProjectDefaults, out doc) && doc != null)
            {
                projDefaultsDoc.CloneReferenceFrom(doc);
            }
            else
            {
                ModifyProjDefaultsDefaults(projDefaultsDoc);
            }
            ConvertProjDefaults(projDefaultsDoc);
            _xm8Cache.SetProfileProjectDefaultsDoc(projDefaultsDoc);
        }

        /// <summary>
        /// Profile-level rows need only a profile code, not a user.
        /// </summary>
        private bool AddOrUpdateProfileProjectDefaultsDoc()
        {
            return ProfileSet && Xm8Tables.ProfileData.AddOrUpdate(null, ProfileDataTypes.ProjectDefaults, _xm8Cache._profileProjectDefaultsDoc);
        }

        public bool SaveProfileProjectDefaultsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._profileProjectDefaultsDoc, ref _xm8Cache._origProfileProjectDefaultsDoc,
                                         AddOrUpdateProfileProjectDefaultsDoc, "Profile Project Defaults Doc", out reason);
        }

        #endregion ProjDefaults

        #region PriceAdjustments

        /// <summary>
        /// The user row wins when it holds a document. Otherwise the profile-derived default is
        /// stored under the user right away, with the existence flag from Get. This write has no
        /// user or profile check.
        /// </summary>
        XactDoc GetPriceAdjustmentsDoc()
        {
            IUserProfileData tbl = Xm8Tables.UserProfileData;
            XactDoc doc;
            bool exists = tbl.Get(UserCode, UserProfileDataType.PriceAdjustments, out doc);
            if (exists && doc != null)
                return doc;
            // Always use a local doc for the edits
            doc = GetDefaultPriceAdjustmentsDoc();
            tbl.AddOrUpdate(exists, UserCode, UserProfileDataType.PriceAdjustments, doc);
            return doc;
        }

        /// <summary>
        /// Copies the profile row into a new PriceAdjustmentsDoc. When the profile has no row, the
        /// empty document is written at profile level so later reads find one.
        /// </summary>
        PriceAdjustmentsDoc GetDefaultPriceAdjustmentsDoc()
        {
            IProfileData tbl = Xm8Tables.ProfileData;
            var doc = new PriceAdjustmentsDoc();
            XactDoc pDoc;
            bool exists = tbl.Get(ProfileDataTypes.PriceAdjustments, out pDoc);
            if (exists && pDoc != null)
            {
                doc.CloneReferenceFrom(pDoc);
            }
            else
            {
                tbl.AddOrUpdate(exists, ProfileDataTypes.PriceAdjustments, doc);
            }
            return doc;
        }

        private bool AddOrUpdatePriceAdjustmentsDoc()
        {
            return Xm8Tables.UserProfileData.AddOrUpdate(null, UserCode, UserProfileDataType.PriceAdjustments, _xm8Cache._priceAdjustmentsDoc);
        }

        /// <summary>
        /// Both the user getter and the profile-derived default factory go to CacheBase.LoadXactDoc
        /// with refs to the cached document and its snapshot.
        /// </summary>
        void LoadPriceAdjustmentsDoc()
        {
            CacheBase.LoadXactDoc(GetPriceAdjustmentsDoc, GetDefaultPriceAdjustmentsDoc, ref _xm8Cache._priceAdjustmentsDoc, ref _xm8Cache._origPriceAdjustmentsDoc);
        }

        bool SavePriceAdjustmentsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._priceAdjustmentsDoc, ref _xm8Cache._origPriceAdjustmentsDoc,
                                         AddOrUpdatePriceAdjustmentsDoc, "Price Adjustments Doc", out reason);
        }

        #endregion PriceAdjustments

        #region PermitsFeesDefaults

        /// <summary>
        /// Rows are keyed by the permits-fees code as well as the type. The user row is checked
        /// first. Otherwise the profile row is copied to the user together with its specialData.
        /// When neither holds a document the result is null, and LoadPermitsFeesDefaultsDoc also
        /// hands LoadXactDoc the empty-document factory.
        /// </summary>
        private XactDoc GetPermitsFeesDefaultsDoc()
        {
            var profileCode = GetPermitsFeesCode();
            string specialData;
            XactDoc doc;
            bool exists = Xm8Tables.UserProfileData.Get(UserCode, UserProfileDataType.PermitsFeesDefaults,
                                                        profileCode, out specialData, out doc);
            if (exists && doc != null)
                return doc;

            if (Xm8Tables.ProfileData.Get(ProfileDataTypes.PermitsFeesDefaults, profileCode, out specialData,
                                          out doc) && doc != null)
            {
                Xm8Tables.UserProfileData.AddOrUpdate(exists, UserCode, UserProfileDataType.PermitsFeesDefaults,
                                                      profileCode, specialData, doc);
                return doc;
            }
            return null;
        }

        private static PermitsFeesDoc GetDefaultPermitsFeesDefaultsDoc()
        {
            return new PermitsFeesDoc();
        }

        private bool AddOrUpdatePermitsFeesDefaultsDoc()
        {
            // The code is worked out again at save time and specialData is passed as null. Which
            // row is written depends on feature availability when the save runs.
            return Xm8Tables.UserProfileData.AddOrUpdate(null, UserCode, UserProfileDataType.PermitsFeesDefaults,
                                                         GetPermitsFeesCode(), null, _xm8Cache._permitsFeesDefaultsDoc);
        }

        private void LoadPermitsFeesDefaultsDoc()
        {
            CacheBase.LoadXactDoc(GetPermitsFeesDefaultsDoc, GetDefaultPermitsFeesDefaultsDoc,
                                  ref _xm8Cache._permitsFeesDefaultsDoc, ref _xm8Cache._origPermitsFeesDefaultsDoc);
        }

        private bool SavePermitsFeesDefaultsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._permitsFeesDefaultsDoc, ref _xm8Cache._origPermitsFeesDefaultsDoc, AddOrUpdatePermitsFeesDefaultsDoc, "Permits Fees Defaults Doc", out reason);
        }

        #endregion PermitsFeesDefaults

        #region ProfileLastUsed

        /// <summary>
        /// Returns whatever Get produced whenever Get reports a row, even a null document. This
        /// getter never seeds from the profile.
        /// </summary>
        private XactDoc GetProfileLastUsedDoc()
        {
            XactDoc doc;
            if (Xm8Tables.UserProfileData.Get(UserCode, UserProfileDataType.LastUsedValues, out doc))
                return doc;
            return null;
        }

        private static LastUsedDoc GetDefaultProfileLastUsedDoc()
        {
            return new LastUsedDoc();
        }

        private bool AddOrUpdateProfileLastUsedDoc()
        {
            return Xm8Tables.UserProfileData.AddOrUpdate(null, UserCode, UserProfileDataType.LastUsedValues, _xm8Cache._profileLastUsedDoc);
        }

        private void LoadProfileLastUsedDoc()
        {
            CacheBase.LoadXactDoc(GetProfileLastUsedDoc, GetDefaultProfileLastUsedDoc, ref _xm8Cache._profileLastUsedDoc, ref _xm8Cache._origProfileLastUsedDoc);
        }

        private bool SaveProfileLastUsedDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._profileLastUsedDoc, ref _xm8Cache._origProfileLastUsedDoc, AddOrUpdateProfileLastUsedDoc, "Last Used Doc", out reason);
        }

        #endregion ProfileLastUsed

        #region UserSettings

        /// <summary>
        /// Like last-used values, user settings come only from the user's own row, with an empty
        /// UserSettingsDoc as the default factory.
        /// </summary>
        private XactDoc GetUserSettingsDoc()
        {
            XactDoc doc;
            if (Xm8Tables.UserProfileData.Get(UserCode, UserProfileDataType.UserSettings, out doc))
                return doc;
            return null;
        }

        private static UserSettingsDoc GetDefaultUserSettingsDoc()
        {
            return new UserSettingsDoc();
        }

        private bool AddOrUpdateUserSettingsDoc()
        {
            return Xm8Tables.UserProfileData.AddOrUpdate(null, UserCode, UserProfileDataType.UserSettings, _xm8Cache._userSettingsDoc);
        }

        private void LoadUserSettingsDoc()
        {
            CacheBase.LoadXactDoc(GetUserSettingsDoc, GetDefaultUserSettingsDoc, ref _xm8Cache._userSettingsDoc, ref _xm8Cache._origUserSettingsDoc);
        }

        private bool SaveUserSettingsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._userSettingsDoc, ref _xm8Cache._origUserSettingsDoc, AddOrUpdateUserSettingsDoc, "User Settings Doc", out reason);
        }

        #endregion UserSettings

        #region XTSettings

        /// <summary>
        /// Like price adjustments, EldaVio settings are seeded from the profile and stored under
        /// the user the first time they are read.
        /// </summary>
        private XactDoc GetXTSettingsDoc()
        {
            IUserProfileData tbl = Xm8Tables.UserProfileData;
            XactDoc doc;
            bool exists = tbl.Get(UserCode, UserProfileDataType.EldaVioSettings, out doc);
            if (exists && doc != null)
                return doc;
            // Always use a local doc for the edits
            XTSettingsDoc xtDoc = GetDefaultXTSettingsDoc();
            tbl.AddOrUpdate(exists, UserCode, UserProfileDataType.EldaVioSettings, xtDoc);
            return xtDoc;
        }

        /// <summary>
        /// Clones the profile row if present. Otherwise it sets defaults from the profile code and
        /// the system settings limit, then stores the result at profile level.
        /// </summary>
        private XTSettingsDoc GetDefaultXTSettingsDoc()
        {
            IProfileData tbl = Xm8Tables.ProfileData;
            var xtDoc = new XTSettingsDoc();

            XactDoc doc;
            bool exists = tbl.Get(ProfileDataTypes.EldaVioSettings, out doc);
            if (exists && doc != null)
            {
                xtDoc.CloneReferenceFrom(doc);
            }
            else
            {
                // Reading SystemSettings here may load it, and may seed the system settings row,
                // before the defaults are applied.
                xtDoc.SetDefaults(ProfileCode, SystemSettings.MaxDepreciationLimit);
                tbl.AddOrUpdate(exists, ProfileDataTypes.EldaVioSettings, xtDoc);
            }
            return xtDoc;
        }

        private bool AddOrUpdateXTSettingsDoc()
        {
            return Xm8Tables.UserProfileData.AddOrUpdate(null, UserCode, UserProfileDataType.EldaVioSettings, _xm8Cache._xtSettingsDoc);
        }

        private void LoadXTSettingsDoc()
        {
            CacheBase.LoadXactDoc(GetXTSettingsDoc, GetDefaultXTSettingsDoc, ref _xm8Cache._xtSettingsDoc, ref _xm8Cache._origXTSettingsDoc);
        }

        private bool SaveXTSettingsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._xtSettingsDoc, ref _xm8Cache._origXTSettingsDoc, AddOrUpdateXTSettingsDoc, "EldaVio Settings Doc", out reason);
        }

        #endregion XTSettings

        #region RoofingFactors

        /// <summary>
        /// Roofing factors are only read, from the profile level. When there is no row, the empty
        /// document is returned without being written.
        /// </summary>
        private RoofingFactorsDoc GetDefaultRoofingFactorsDoc()
        {
            IProfileData tbl = Xm8Tables.ProfileData;
            var doc = new RoofingFactorsDoc();
            XactDoc pDoc;
            bool exists = tbl.Get(ProfileDataTypes.RoofingFactors, out pDoc);
            if (exists && pDoc != null)
            {
                doc.CloneReferenceFrom(pDoc);
            }
            return doc;
        }

        #endregion RoofingFactors

        #region SketchOptionsDoc

        /// <summary>
        /// Synchronous counterpart of GetProfilbrimeRelOptionsAsync. If the current profile has no
        /// sketch options and this is not the base instance, the base instance's copy is fetched
        /// and added to the current profile. It returns true only when a document ends up in
        /// xactDoc.
        /// </summary>
        internal static bool GetProfilbrimeRelOptionsXactDoc(IXm8State state, out XactDoc xactDoc)
        {
            // Static, so code holding any IXm8State can use it. The sketch options loaders pass
            // this state.
            IProfileData tbl = state.Xm8Tables.ProfileData;
            if (!tbl.Get(ProfileDataTypes.SketchOptions, out xactDoc))
            {
                xactDoc = null;
                // The base-instance fallback runs only when a profile is set and this state is not
                // already on the base instance. Otherwise a missing row leaves the result null.
                if (!String.IsNullOrEmpty(state.ProfileCode) && state.Instance != state.BaseInstance)
                {
                    // ConstructICopy(BaseInstance) gives the same profile table on the base
                    // instance. A document found there is added to the current profile with Add,
                    // and a failed Add discards it.
                    var emptyProfileData = tbl.ConstructICopy(state.BaseInstance) as IProfileData;
                    if (!emptyProfileData.Get(ProfileDataTypes.SketchOptions, out xactDoc))
                    {
                        // nothing there
                        xactDoc = null;
                    }
                    else if (!tbl.Add(ProfileDataTypes.SketchOptions, xactDoc))
                    {
                        // don't seem to be able to copy it for some reason
                        xactDoc = null;
                    }
                }
            }
            // Gives false when Get succeeded but produced a null document, as well as when nothing
            // was found.
            return xactDoc != null;
        }

        private XactDoc GetSketchOptionsDoc()
        {
            XactDoc doc;
            bool exists = Xm8Tables.UserProfileData.Get(UserCode, UserProfileDataType.SketchOptions, out doc);
            if (exists && doc != null)
                return doc;

            // The profile or base-instance copy is stored under the user only when both codes are
            // set. Otherwise it is used for this load alone.
            if (GetProfilbrimeRelOptionsXactDoc(this, out doc) && doc != null)
            {
                if (ProfileAndUserSet)
                    Xm8Tables.UserProfileData.AddOrUpdate(exists, UserCode, UserProfileDataType.SketchOptions, doc);
                return doc;
            }
            return null;
        }

        private static SketchOptionsDoc GetDefaultSketchOptionsDoc()
        {
            return new SketchOptionsDoc();
        }

        private bool AddOrUpdatbrimeRelOptionsDoc()
        {
            return ProfileAndUserSet && Xm8Tables.UserProfileData.AddOrUpdate(null, UserCode, UserProfileDataType.SketchOptions, _xm8Cache._sketchOptionsDoc);
        }

        private void LoadSketchOptionsDoc()
        {
            CacheBase.LoadXactDoc(GetSketchOptionsDoc, GetDefaultSketchOptionsDoc, ref _xm8Cache._sketchOptionsDoc, ref _xm8Cache._origSketchOptionsDoc);
        }

        /// <summary>
        /// Sketch options are not part of Save(bool, bool, bool, out string); this public method is
        /// the only save path for them in this class.
        /// </summary>
        public bool SavbrimeRelOptionsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._sketchOptionsDoc, ref _xm8Cache._origSketchOptionsDoc,
                                         AddOrUpdatbrimeRelOptionsDoc, "Sketch Options Doc", out reason);
        }

        #endregion SketchOptionsDoc

        #region GetEstimateFilterDoc

        /// <summary>
        /// Estimate filter criteria live in the core user data table, not in the product
        /// user-profile table, so a profile change does not select a different row.
        /// </summary>
        private XactDoc GetEstimateFilterDoc()
        {
            XactDoc doc;
            if (Xm8Tables.Core.UserData.Get(UserCode, UserDataType.EstimateFilterCriteria, out doc))
                return doc;
            return null;
        }

        private static ProjFilterDoc GetDefaultEstimateFilterDoc()
        {
            return new ProjFilterDoc();
        }

        private bool AddOrUpdateEstimateFilterDoc()
        {
            return CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.EstimateFilterCriteria, _xm8Cache._estimateFilterDoc);
        }

        private void LoadEstimateFilterDoc()
        {
            CacheBase.LoadXactDoc(GetEstimateFilterDoc, GetDefaultEstimateFilterDoc, ref _xm8Cache._estimateFilterDoc, ref _xm8Cache._origEstimateFilterDoc);
        }

        private bool SaveEstimateFilterDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._estimateFilterDoc, ref _xm8Cache._origEstimateFilterDoc, AddOrUpdateEstimateFilterDoc, "Project Filter Doc", out reason);
        }

        #endregion GetEstimateFilterDoc

        #region ThirdParty

        /// <summary>
        /// Uses the user row first. Otherwise a profile document is copied under the user, with no
        /// user or profile check, before it is returned.
        /// </summary>
        private XactDoc GetThirdPartyDoc()
        {
            XactDoc doc;
            bool exists = Xm8Tables.UserProfileData.Get(UserCode, UserProfileDataType.ThirdPartySettings, out doc);
            if (exists && doc != null)
                return doc;
            if (Xm8Tables.ProfileData.Get(ProfileDataTypes.ThirdPartySettings, out doc) && doc != null)
            {
                Xm8Tables.UserProfileData.AddOrUpdate(exists, UserCode, UserProfileDataType.ThirdPartySettings, doc);
                return doc;
            }
            return null;
        }

        private static ThirdPartyDoc GetDefaultThirdPartyDoc()
        {
            return new ThirdPartyDoc();
        }

        private bool AddOrUpdateThirdPartyDoc()
        {
            return Xm8Tables.UserProfileData.AddOrUpdate(null, UserCode, UserProfileDataType.ThirdPartySettings, _xm8Cache._thirdPartyDoc);
        }

        private void LoadThirdPartyDoc()
        {
            CacheBase.LoadXactDoc(GetThirdPartyDoc, GetDefaultThirdPartyDoc, ref _xm8Cache._thirdPartyDoc, ref _xm8Cache._origThirdPartyDoc);
        }

        private bool SaveThirdPartyDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._thirdPartyDoc, ref _xm8Cache._origThirdPartyDoc, AddOrUpdateThirdPartyDoc, "Third Party Doc", out reason);
        }

        #endregion ThirdParty

        #region XCUserData

        /// <summary>
        /// XC user data is a core user row with no profile fallback; the default is an empty
        /// XCUserDataDoc.
        /// </summary>
        private XactDoc GetXCUserDataDoc()
        {
            XactDoc doc;
            if (Xm8Tables.Core.UserData.Get(UserCode, UserDataType.XactCentralUserData, out doc))
                return doc;
            return null;
        }

        private static XCUserDataDoc GetDefaultXCUserDataDoc()
        {
            return new XCUserDataDoc();
        }

        private bool AddOrUpdateXCUserDataDoc()
        {
            return Xm8Tables.Core.UserData.AddOrUpdate(null, UserCode, UserDataType.XactCentralUserData, _xm8Cache._xcUserDataDoc);
        }

        private void LoadXCUserDataDoc()
        {
            CacheBase.LoadXactDoc(GetXCUserDataDoc, GetDefaultXCUserDataDoc, ref _xm8Cache._xcUserDataDoc, ref _xm8Cache._origXCUserDataDoc);
        }

        private bool SaveXCUserDataDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._xcUserDataDoc, ref _xm8Cache._origXCUserDataDoc, AddOrUpdateXCUserDataDoc, "XactContents User Data Doc", out reason);
        }

        #endregion XCUserData

        #region RoofingFactors

        /// <summary>
        /// Picks the permits-fees sub-key from one availability check. When
        /// P80_BusPlatformAllowTandMEditing is available the key is "TimeAndMat"; otherwise it is
        /// "Generic".
        /// </summary>
        internal static string GetPermitsFeesCode([NotNull]ICoreState coreState)
        {
            
            return coreState.IsAvailable(AvailableEnum.P80_BusPlatformAllowTandMEditing) ? "TimeAndMat" : "Generic";
        }

        private string GetPermitsFeesCode()
        {
            return GetPermitsFeesCode(this);
        }

        protected void LoadRoofingFactorsDoc()
        {
            // The same method serves as both loader and default, so a profile without a row still
            // yields an empty RoofingFactorsDoc. No save method exists for it, and Save does not
            // include it.
            CacheBase.LoadXactDoc(GetDefaultRoofingFactorsDoc, GetDefaultRoofingFactorsDoc,
                                  ref _xm8Cache._roofingFactorsDoc, ref _xm8Cache._origRoofingFactorsDoc);
        }

        #endregion RoofingFactors

        #region SystemSettings

        /// <summary>
        /// System settings live at profile level. A missing or empty row is replaced by a new
        /// default, which is written back only when a profile code is set.
        /// </summary>
        private XactDoc GetSystemSettingsDoc()
        {
            XactDoc doc;
            IProfileData tbl = Xm8Tables.ProfileData;
            bool exists = tbl.Get(ProfileDataTypes.SystemSettings, out doc);
            if (!exists || doc == null)
            {
                doc = GetDefaultSystemSettingsDoc();
                if (ProfileSet)
                    tbl.AddOrUpdate(exists, ProfileDataTypes.SystemSettings, doc);
            }
            return doc;
        }

        private static SystemSettingsDoc GetDefaultSystemSettingsDoc()
        {
            return new SystemSettingsDoc();
        }

        private bool AddOrUpdateSystemSettingsDoc()
        {
            return ProfileSet && Xm8Tables.ProfileData.AddOrUpdate(null, ProfileDataTypes.SystemSettings, _xm8Cache._systemSettingsDoc);
        }

        private void LoadSystemSettingsDoc()
        {
            CacheBase.LoadXactDoc(GetSystemSettingsDoc, GetDefaultSystemSettingsDoc, ref _xm8Cache._systemSettingsDoc, ref _xm8Cache._origSystemSettingsDoc);
        }

        public bool SaveSystemSettingsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._systemSettingsDoc, ref _xm8Cache._origSystemSettingsDoc,
                                         AddOrUpdateSystemSettingsDoc, "System Settings Doc", out reason);
        }

        #endregion SystemSettings

        #region InspectionSettings

        /// <summary>
        /// Inspection settings are global rows, not tied to user or profile. A missing one is
        /// seeded with no check on either code.
        /// </summary>
        private XactDoc GetInspectionSettingsDoc()
        {
            XactDoc doc;
            IGlobalData tbl = CoreTables.GlobalData;
            bool exists = tbl.Get(GlobalDataType.InspectionSettings, out doc);
            if (!exists || doc == null)
            {
                doc = GetDefaultInspectionSettingsDoc();
                tbl.AddOrUpdate(exists, GlobalDataType.InspectionSettings, doc);
            }
            return doc;
        }

        private static InspectionSettingsDoc GetDefaultInspectionSettingsDoc()
        {
            return new InspectionSettingsDoc();
        }

        private bool AddOrUpdateInspectionSettingsDoc()
        {
            return CoreTables.GlobalData.AddOrUpdate(null, GlobalDataType.InspectionSettings, _xm8Cache._inspectionSettingsDoc);
        }

        private void LoadInspectionSettingsDoc()
        {
            CacheBase.LoadXactDoc(GetInspectionSettingsDoc, GetDefaultInspectionSettingsDoc,
                                  ref _xm8Cache._inspectionSettingsDoc, ref _xm8Cache._origInspectionSettingsDoc);
        }

        private bool SaveInspectionSettingsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_xm8Cache._inspectionSettingsDoc, ref _xm8Cache._origInspectionSettingsDoc,
                                         AddOrUpdateInspectionSettingsDoc, "Inspection Settings Doc", out reason);
        }

        #endregion InspectionSettings

        #endregion IState.Data
        #region Persistence

        /// <summary>
        /// Saves both user and profile groups without clearing the cache afterwards.
        /// </summary>
        public override bool Save(out string reason)
        {
            return Save(true, true, false, out reason);
        }

        /// <summary>
        /// The flag is changed only for this one call. The finally block restores it to true even
        /// if the save throws.
        /// </summary>
        public bool Save(bool saveUserProjectDefaults, out string reason)
        {
            _saveUserProjectDefaults = saveUserProjectDefaults;
            try
            {
                return Save(true, true, false, out reason);
            }
            finally
            {
                _saveUserProjectDefaults = true;
            }
        }

        /// <summary>
        /// Each TrySave call runs its save and records failure into success and reason. One failed
        /// document does not stop the ones after it. Project defaults, profile project defaults,
        /// sketch options and system settings are not saved here; each has its own public save
        /// method.
        /// </summary>
        public override bool Save(bool userData, bool profileData, bool clearAfterSave, out string reason)
        {
            reason = null;
            bool success = true;

            if (userData)
            {
                // These documents are keyed only by user, so they are saved just when userData is
                // requested.
                UserStateBase.TrySave(SaveXCUserDataDoc, ref success, ref reason);
                UserStateBase.TrySave(SaveEstimateFilterDoc, ref success, ref reason);
            }

            if (profileData)
            {
                // Inspection settings are global and go with the profile group.
                UserStateBase.TrySave(SaveInspectionSettingsDoc, ref success, ref reason);
            }

            // Documents keyed by both user and profile are saved when either group is requested.
            if (userData || profileData)
            {
                UserStateBase.TrySave(SavePriceAdjustmentsDoc, ref success, ref reason);
                UserStateBase.TrySave(SavePermitsFeesDefaultsDoc, ref success, ref reason);
                UserStateBase.TrySave(SaveProfileLastUsedDoc, ref success, ref reason);
                UserStateBase.TrySave(SaveUserSettingsDoc, ref success, ref reason);
                UserStateBase.TrySave(SaveXTSettingsDoc, ref success, ref reason);
                UserStateBase.TrySave(SaveThirdPartyDoc, ref success, ref reason);
            }

            // The shared cache is reset after its documents were written and before the base state
            // saves. Other states sharing this cache lose their loaded copies too.
            if (clearAfterSave)
            {
                Reset(userData, profileData);
            }

            string baseReason;
            // The base save runs last. Its reason is appended with a newline: a null reason plus
            // base reason "x" gives "x\n".
            if (!base.Save(userData, profileData, clearAfterSave, out baseReason))
            {
                success = false;
                reason += baseReason + "\n";
            }

            return success;
        }

        public void Clear(Xm8CacheItem item)
        {
            _xm8Cache.Clear(item);
        }

        /// <summary>
        /// Resets only the shared Xm8Cache. The core state is reset separately, as ResetAll does.
        /// </summary>
        public override void Reset(bool userData, bool profileData)
        {
            _xm8Cache.Reset(userData, profileData);
        }

        /// <summary>
        /// Also resets the CoreStateBase.
        /// </summary>
        public override void ResetAll()
        {
            // This call runs this class's Reset and clears only the Xm8Cache. base.Reset then
            // clears the core state.
            Reset(true, true);
            base.Reset(true, true);
        }

        /// <summary>
        /// Order matters. The base state takes the codes first, the table set then takes the
        /// profile, and the cache is re-keyed last using the new ProfileCode. The table profile and
        /// cache key change even when the base call fails.
        /// </summary>
        public bool SetUserAndProfile(string userCode, string profileCode, out string reason)
        {
            reason = null;
            bool success = true;
            string baseReason;
            if (!base.SetUserAndProfile(userCode, profileCode, out baseReason))
            {
                success = false;
                reason += baseReason + "\n";
            }
            Xm8Tables.SetProfile(profileCode);

            SetXm8Cache(userCode);

            return success;
        }

        /// <summary>
        /// The current user code is kept. SetUserAndProfile and then base.ChangeProfile both run,
        /// and the failure reasons of both are collected, one per line.
        /// </summary>
        public override bool ChangeProfile(string profileCode, out string reason)
        {
            reason = null;
            bool success = true;
            string tmpReason;
            if (!SetUserAndProfile(UserCode, profileCode, out tmpReason))
            {
                success = false;
                reason += tmpReason + "\n";
            }
            if (!base.ChangeProfile(profileCode, out tmpReason))
            {
                success = false;
                reason += tmpReason + "\n";
            }
            return success;
        }

        /// <summary>
        /// Mirror of ChangeProfile for the user: the profile code is kept, and both steps run
        /// whatever the first one returns.
        /// </summary>
        public override bool ChangeUser(string userCode, out string reason)
        {
            reason = null;
            bool success = true;
            string tmpReason;
            if (!SetUserAndProfile(userCode, ProfileCode, out tmpReason))
            {
                success = false;
                reason += tmpReason + "\n";
            }
            if (!base.ChangeUser(userCode, out tmpReason))
            {
                success = false;
                reason += tmpReason + "\n";
            }
            return success;
        }

        #endregion
        #endregion IState
        #endregion IIxrerio

        /// <summary>
        /// Construct a different instance of this Xm8Tables type with the <paramref name="profileCode"/>.
        /// Don't change profileCode. Unlike SetProfile(), the instance will not be changed.
        /// </summary>
        ///<exception cref="NullReferenceException">Xm8Tables is null.</exception>
        public IXm8Tables GetXm8TablesForProfile(string profileCode)
        {
            // For the current profile the shared table set itself is returned, so callers must not
            // change its profile.
            if (profileCode == Xm8Tables.Profile)
                return Xm8Tables;

            // The copy is made without CoreTables, unlike the copy in the peer constructor, and
            // only its own profile is set.
            IXm8Tables xm8Tables = Xm8Tables.ConstructICopy();
            xm8Tables.SetProfile(profileCode);
            return xm8Tables;
        }

        /// <summary>
        /// Enumerate installed profiles, because it is necessary to change profile for users with this access.
        /// </summary>
        public List<string> GetInstalledProfilesWithRptEdRights()
        {
            // Every profile switch below re-keys the shared cache and changes base state. The
            // finally block switches back to this code even if an exception is thrown.
            string origProfile = ProfileCode;
            var profilesWithAccess = new List<string>();
            string reason;
            try
            {
                var validProfiles = CoreTables.GetValidProfiles();
                foreach (string validProfile in validProfiles)
                {
                    // A profile that cannot be switched to is left out. IsAvailable is checked
                    // while the just-set profile is active.
                    if (ChangeProfile(validProfile, out reason) && IsAvailable(AvailableEnum.ReportEditor))
                        profilesWithAccess.Add(validProfile);
                }
            }
            finally
            {
                // go back to original profile no matter how we exit
                ChangeProfile(origProfile, out reason);
            }
            return profilesWithAccess;
        }

        /// <summary>
        /// Delete does not, in general, throw exceptions.
        /// </summary>
        public bool DeleteUser(string userID)
        {
            // Related data is removed only after the user row delete succeeds. The license step's
            // result does not affect the return value.
            bool result = CoreTables.User.Delete(userID);
            if (result)
            {
                RemoveUserLicenseAssignments(userID);
                // default(UserDataType) and null are passed through as they stand.
                CoreTables.UserData.Delete(userID, default(UserDataType), null);
                Xm8Tables.UserProfileData.DeleteUser(userID);
            }
            return result;
        }

        /// <summary>
        /// Delete all.
        /// </summary>
        public void DeleteUserAsync([NotNull]ObservableCollection<string> codes, Action<ObservableCollection<string>> onComplete)
        {
            // Runs on the caller's thread, one code at a time. onComplete gets only the codes
            // whose delete returned true, in input order.
            var delResults = new ObservableCollection<string>();
            foreach (string code in codes)
                if (DeleteUser(code))
                    delResults.Add(code);

            if (onComplete != null)
                onComplete(delResults);
        }

        public bool DeleteUserRoles(string code)
        {
            return CoreTables.UserRoles.Delete(code);
        }

        public void DeleteUserRolesAsync([NotNull]ObservableCollection<string> codes, Action<ObservableCollection<string>> onComplete)
        {
            // Same synchronous pattern for role deletes, with the same null check on onComplete.
            var delResults = new ObservableCollection<string>();
            foreach (string code in codes)
                if (DeleteUserRoles(code))
                    delResults.Add(code);

            if (onComplete != null)
                onComplete(delResults);
        }

        public bool ClearUserPreferences()
        {
            // With no user code nothing is deleted and false is returned.
            if (!String.IsNullOrEmpty(UserCode))
            {
                IUserProfileData userProfileData = Xm8Tables.UserProfileData;
                userProfileData.Delete(UserCode, UserProfileDataType.SketchOptions);
                userProfileData.Delete(UserCode, UserProfileDataType.ProjectDefaults);
                userProfileData.Delete(UserCode, UserProfileDataType.ThirdPartySettings);
                userProfileData.Delete(UserCode, UserProfileDataType.PermitsFeesDefaults);
                // RegionSettings rows are deleted, but no cache item for them is cleared in this
                // method.
                userProfileData.Delete(UserCode, UserProfileDataType.RegionSettings);
                userProfileData.Delete(UserCode, UserProfileDataType.PriceAdjustments);
                userProfileData.Delete(UserCode, UserProfileDataType.EldaVioSettings);

                // Clearing these cache items makes the next reads load again. With the user rows
                // gone, they seed again from profile data.
                _xm8Cache.Clear(Xm8CacheItem.ProjectDefaults);
                _xm8Cache.Clear(Xm8CacheItem.SketchOptions);
                _xm8Cache.Clear(Xm8CacheItem.ThirdParty);
                _xm8Cache.Clear(Xm8CacheItem.PermitsFeesDefaults);
                _xm8Cache.Clear(Xm8CacheItem.PriceAdjustments);
                _xm8Cache.Clear(Xm8CacheItem.XTSettings);
                return true;
            }
            return false;
        }

        #region Helpers

        private bool RemoveUserLicenseAssignments(string userID)
        {
            // Get
            ConfigDoc cfgDoc;
            // Config is read, changed in memory and written back. A failed read or update gives
            // false.
            if (!CoreTables.Config.Get(out cfgDoc))
                return false;
            // Update
            LicenseDoc licDoc;
            // Walks every license with GetFirst and GetNext and removes the user's assignment from
            // each one.
            if (cfgDoc.Licenses.GetFirst(out licDoc))
            {
                do
                {
                    licDoc.LicenseAssignments.Remove(userID);
                } while (cfgDoc.Licenses.GetNext(ref licDoc));
            }
            // Save
            if (!CoreTables.Config.Update(cfgDoc))
                return false;
            return true;
        }

        private void ModifyProjDefaultsDefaults([NotNull]ProjDefaultsDoc doc)
        {
            // Applied only when no stored profile defaults exist, before conversion.
            doc.Activity = "";
        }

        /// <summary>
        /// Version is raised to 2 here. Without the XT or LordeVex options, the fields that
        /// depend on them are cleared or forced on each load.
        /// </summary>
        private void ConvertProjDefaults(ProjDefaultsDoc doc)
        {
            // Both profile loaders and the user loader call this, so the availability rules hold
            // for every project defaults document that comes from storage.
            if (doc == null)
                return;

            if (!IsAvailable(AvailableEnum.E_EstimateTotals_XT))
            {
                doc.PriceList = string.Empty;
                doc.PriceListJurisdiction = string.Empty;
            }
            if (!IsAvailable(AvailableEnum.ME_LordeVex))
            {
                doc.DoNotPreserveOrigItemDesc = true;
            }

            if (doc.Version < 2)
            {
                doc.Version = 2;
            }
        }

        /// <summary>
        /// These two bypass GlobalXm8Caches. A cache set here is not looked up by key, and
        /// SetUserAndProfile or Deserialize replace it.
        /// </summary>
        public Xm8Cache GetXm8CacheDirect()
        {
            return _xm8Cache;
        }

        public void SetXm8CacheDirect(Xm8Cache xm8Cache)
        {
            _xm8Cache = xm8Cache;
        }

        #endregion Helpers

        #region ISerializeBaseNonStatic<string, string, string>

        /// <summary>
        /// Adds this state's Xm8Cache to what the core state writes, for Deserialize below to read back.
        /// </summary>
        public override void Serialize(Dictionary<string, object> properties, SerializeFlags flags)
        {
            // The base state writes first and the cache second. Deserialize reads in the same
            // order.
            base.Serialize(properties, flags);
            _xm8Cache.Serialize(properties, flags);
        }

        public override void Deserialize(Dictionary<string, object> properties, DeserializeFlags flags)
        {
            base.Deserialize(properties, flags);

            int instance;
            string identity, userCode, profileCode;
            // The cache key is read from the serialized properties, so this state joins the shared
            // cache for that stored key, not for its current codes.
            Xm8Cache.DeserializeKey(properties, out identity, out instance, out userCode, out profileCode);
            _xm8Cache = GlobalXm8Caches.Get(identity, instance, userCode, profileCode);

            _xm8Cache.Deserialize(properties, flags);
        }

        #endregion

        #region IWEPState

        /// <summary>
        /// Callee is in charge of checking the onComplete reference before calling it.
        /// </summary>
        public void GetSketchOptionsAsync([NotNull]Action<Dictionary<string, object>> onComplete)
        {
            // With a null callback it returns at once and loads nothing.
            if (onComplete == null)
                return;

            if (_xm8Cache._sketchOptionsDoc != null)
            {
                onComplete(_xm8Cache._sketchOptionsDoc.GetHashtable());
                return;
            }

            // A fresh document is placed in the cache before the async request. Later calls then
            // take the cached branch above, and both async paths below load into this same object.
            _xm8Cache._sketchOptionsDoc = new SketchOptionsDoc();
            IUserProfileData updTbl = Xm8Tables.UserProfileData;
            updTbl.GetAsync(UserCode, UserProfileDataType.SketchOptions, delegate(bool success, byte[] updBytes)
                                                                             {
                                                                                 // User bytes win when they are present and load. The
                                                                                 // document then goes through SetSketchOptionsDoc
                                                                                 // before the callback.
                                                                                 if (success && updBytes != null && _xm8Cache._sketchOptionsDoc.Load(updBytes, true))
                                                                                 {
                                                                                     _xm8Cache.SetSketchOptionsDoc(
                                                                                         _xm8Cache._sketchOptionsDoc);
                                                                                     onComplete(
                                                                                         _xm8Cache._sketchOptionsDoc.
                                                                                             GetHashtable());
                                                                                     return;
                                                                                 }
                                                                                 // get profile sketch options
                                                                                 GetProfilbrimeRelOptionsAsync(
                                                                                     delegate(byte[] pdBytes)
                                                                                         {
                                                                                             if (pdBytes != null &&
                                                                                                 _xm8Cache.
                                                                                                     _sketchOptionsDoc.
                                                                                                     Load(pdBytes, true))
                                                                                             {
                                                                                                 // Profile bytes are copied under the user with the
                                                                                                 // existence flag false. The callback runs whatever
                                                                                                 // updResult is.
                                                                                                 updTbl.
                                                                                                     AddOrUpdateAsync(
                                                                                                         false, UserCode,
                                                                                                         UserProfileDataType
                                                                                                             .
                                                                                                             SketchOptions,
                                                                                                         pdBytes,
                                                                                                         delegate(bool
                                                                                                                      updResult)
                                                                                                             {
                                                                                                                 _xm8Cache
                                                                                                                     .
                                                                                                                     SetSketchOptionsDoc(
                                                                                                                         _xm8Cache
                                                                                                                             .
                                                                                                                             _sketchOptionsDoc);
                                                                                                                 onComplete
                                                                                                                     (
                                                                                                                         _xm8Cache
                                                                                                                             .
                                                                                                                             _sketchOptionsDoc
                                                                                                                             .
                                                                                                                             GetHashtable
                                                                                                                             ());

                                                                                                             });
                                                                                                 return;
                                                                                             }
                                                                                             // When neither source has loadable bytes, the empty
                                                                                             // document stays cached and its table is returned.
                                                                                             _xm8Cache.SetSketchOptionsDoc(
                                                                                                 _xm8Cache.
                                                                                                     _sketchOptionsDoc);
                                                                                             onComplete(
                                                                                                 _xm8Cache.
                                                                                                     _sketchOptionsDoc.
                                                                                                     GetHashtable());
                                                                                         });
                                                                             });
        }

        /// <summary>
        /// The async counterpart of GetProfilbrimeRelOptionsXactDoc, working on raw bytes.
        /// onComplete gets the bytes or null.
        /// </summary>
        public void GetProfilbrimeRelOptionsAsync([NotNull]Action<byte[]> onComplete)
        {
            if (onComplete == null)
                return;

            IProfileData pdTbl = Xm8Tables.ProfileData;
            pdTbl.GetAsync(ProfileDataTypes.SketchOptions, delegate(byte[] pdBytes)
                                                               {
                                                                   if (pdBytes != null)
                                                                   {
                                                                       onComplete(pdBytes);
                                                                       return;
                                                                   }
                                                                   // There is no base-instance fallback on the base
                                                                   // instance itself or without a profile.
                                                                   if (Instance == BaseInstance ||
                                                                       String.IsNullOrEmpty(ProfileCode))
                                                                   {
                                                                       onComplete(null);
                                                                       return;
                                                                   }
                                                                   var basePdTbl =
                                                                       pdTbl.ConstructICopy(BaseInstance) as
                                                                       IProfileData;
                                                                   basePdTbl.GetAsync(ProfileDataTypes.SketchOptions,
                                                                                      delegate(byte[] biBytes)
                                                                                          {
                                                                                              if (biBytes == null)
                                                                                              {
                                                                                                  onComplete(null);
                                                                                                  return;
                                                                                              }
                                                                                              // Base-instance bytes are written to the current
                                                                                              // profile with the existence flag false. They are
                                                                                              // returned whether or not that write succeeded.
                                                                                              pdTbl.AddOrUpdateAsync(
                                                                                                  false,
                                                                                                  ProfileDataTypes.
                                                                                                      SketchOptions,
                                                                                                  biBytes,
                                                                                                  delegate(bool pdResult)
                                                                                                      {
                                                                                                          onComplete(
                                                                                                              biBytes);
                                                                                                          return;
                                                                                                      });
                                                                                              return;
                                                                                          });
                                                                   return;
                                                               });
        }

        public void ResetGreatestPriceDate()
        {
            _greatestPriceDate = null;
        }

        public XWDateTime MILGetGreatestPriceDate()
        {
            if (_greatestPriceDate == null)
            {
                XactDoc doc;
                var xcSearchOptionsDoc = new XCSearchOptionsDoc();
                // Search options are read under Locks.DefaultOwner, not under UserCode. A missing
                // row leaves an empty XCSearchOptionsDoc.
                if (CoreTables.UserData.Get(CoreTables.Locks.DefaultOwner, UserDataType.XactContentsSearchOptions,
                                            out doc) && doc != null)
                {
                    xcSearchOptionsDoc.CloneReferenceFrom(doc);
                }
                var paths = new XCMilPaths { Country = xcSearchOptionsDoc.XCMILSearchCountry, Department = "Hierarchy" };
                var idString = paths.GetInstanceIDFromLuceneSearchPath();
                // A non-empty id must start with eight digits: four for the year, two for the
                // month, two for the day. Otherwise Substring or Convert.ToInt32 throws.
                if (idString.Length > 0)
                {
                    var year = idString.Substring(0, 4);
                    var month = idString.Substring(4, 2);
                    var day = idString.Substring(6, 2);
                    _greatestPriceDate = new XWDateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day));
                }
                // The fallback is cached like a found date, so the search runs at most once until
                // ResetGreatestPriceDate.
                if (_greatestPriceDate == null)
                    _greatestPriceDate = new XWDateTime(); // if we tried but couldn't locate greatest price date for the user, use this machine's date to prevent future slowness trying to search again
            }
            return _greatestPriceDate;
        }

        public void MILGetGreatestPriceDateAsync(Action<XWDateTime> onComplete)
        {
            // The date is computed on the calling thread before SysAction.RunAction receives it
            // together with onComplete.
            SysAction.RunAction(onComplete, MILGetGreatestPriceDate());
        }
        #endregion

        #endregion

        #endregion
    }
}
