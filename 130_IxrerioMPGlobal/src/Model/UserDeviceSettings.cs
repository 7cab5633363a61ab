/*
 * Provides a lazily created, process-wide singleton that keeps per-user settings inside the device
 * settings of the global Xm8State. The current FendanexID selects a user doc, stored under
 * "USERXID" followed by that id. The doc is reloaded through Refresh whenever the state's device
 * settings object is no longer the cached one. Doc-backed properties return defaults and ignore
 * writes when no doc exists, and they call Save only when a value actually changes. Token and
 * cookie properties instead read and write the user authentications record keyed by FendanexID,
 * encrypting values on write and decrypting non-empty values on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Core.Data;
using Core.Data.Res;
using Shared.Data;
using Shared.Util;
using Encryption = Shared.Util.Encryption;
using Ixrerio.Data;
using Ixrerio.Db.Windows.Records;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.IDb.Windows.ITables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    /// <summary>
    /// Per-user device settings, stored as a user doc inside the shared device settings. Tokens are
    /// kept encrypted in the user authentications table, keyed by FendanexID.
    /// </summary>
    public class UserDeviceSettings : DeviceSettingsBase
    {
        /// <summary>
        /// Instance creates this and Reset clears it; both hold Padlock while doing so.
        /// </summary>
        private static UserDeviceSettings _instance;
        private static readonly object Padlock = new object();
        /// <summary>
        /// The doc for _fendanexId; null while the id is empty.
        /// </summary>
        private UserDeviceSettingsDoc _userDeviceSettingsDoc;
        private IUserAuthenticationsTable _userAuthenticationTable;
        /// <summary>
        /// Written only by SetUserDeviceSettingsDoc, which also copies the id into the device
        /// settings.
        /// </summary>
        private string _fendanexId;
        #region Properties

        /// <summary>
        /// Creates the table on first access and reuses it afterwards; this path takes no lock.
        /// </summary>
        private IUserAuthenticationsTable UserAuthenticationTable => _userAuthenticationTable ?? (_userAuthenticationTable = new UserAuthenticationsTable());

        #region Instance
        /// <summary>
        /// Returns instance of this class with the Global Xm8State
        /// </summary>
        public static UserDeviceSettings Instance
        {
            get
            {
                // The first check skips locking once the instance exists; the second, inside the
                // lock, stops two threads that both saw null from each building an instance.
                if (_instance == null)
                    lock (Padlock)
                        if (_instance == null)
                            _instance = new UserDeviceSettings(GlobalXm8StateWrapper.Xm8State);
                return _instance;
            }
        }
        #endregion
        #region UserDeviceSettingsDoc
        private UserDeviceSettingsDoc UserDeviceSettingsDoc
        {
            get
            {
                // When the state now holds a different device settings object, Refresh reloads it
                // and the user doc before returning.
                if (DeviceSettingsDoc == Xm8State.DeviceSettings)
                    return _userDeviceSettingsDoc;
                Refresh();
                return _userDeviceSettingsDoc;
            }
        }
        #endregion
        #region OfflineInstances

        #region LastInstance
        /// <summary>
        /// Last instance used while in offline mode.
        /// </summary>
        public int LastInstance
        {
            // Returns 0 when no user doc exists, for example when FendanexID is empty.
            get => UserDeviceSettingsDoc?.LastInstance ?? 0;
            set
            {
                // Does nothing when there is no doc or the value is unchanged, so Save runs only
                // on a real change; the other doc-backed setters follow the same rule.
                if (UserDeviceSettingsDoc == null || UserDeviceSettingsDoc.LastInstance == value)
                    return;
                UserDeviceSettingsDoc.LastInstance = value;
                Save();
            }
        }
        #endregion

        #region LastInstanceWithUserRecSynced
        /// <summary>
        /// Gets/Sets the UserDeviceSettingsDoc's LastInstanceWithUserRecSynced
        /// </summary>
        public int LastInstanceWithUserRecSynced
        {
            // Returns 0 when no user doc exists.
            get => UserDeviceSettingsDoc?.LastInstanceWithUserRecSynced ?? 0;
            set
            {
                if (UserDeviceSettingsDoc == null || UserDeviceSettingsDoc.LastInstanceWithUserRecSynced == value)
                    return;
                UserDeviceSettingsDoc.LastInstanceWithUserRecSynced = value;
                Save();
            }
        }
        #endregion

        #region UserInstances
        /// <summary>
        /// Instances available to this user while offline.
        /// </summary>
        public List<int> UserInstances => UserDeviceSettingsDoc?.OfflineInstances.ToList() ?? new List<int>();
        #endregion

        #region Instances Synced
        /// <summary>
        /// Instances that have been synced.
        /// </summary>
        public List<int> InstancesSynced => UserDeviceSettingsDoc?.InstancesSynced.ToList() ?? new List<int>();
        #endregion
        #endregion
        #region FendanexID
        public string FendanexID
        {
            get
            {
                // When no id is cached but the device settings hold one, the getter goes through
                // the setter so the matching doc is loaded. For example, with _fendanexId null and
                // a stored id, the first read loads that user's doc.
                if (string.IsNullOrEmpty(_fendanexId) && !string.IsNullOrEmpty(Xm8State.DeviceSettings.FendanexID))
                    FendanexID = Xm8State.DeviceSettings.FendanexID;

                return _fendanexId;
            }
            // Setting the id that is already current does nothing.
            set => SetUserDeviceSettingsDoc(value);
        }
        #endregion
        #region FederatedEmail
        /// <summary>
        /// Gets/Sets the UserDeviceSettingsDoc's Federated Email
        /// </summary>
        public string FederatedEmail
        {
            get => UserDeviceSettingsDoc == null ? string.Empty : UserDeviceSettingsDoc.FederatedEmail;
            set
            {
                if (UserDeviceSettingsDoc == null || UserDeviceSettingsDoc.FederatedEmail == value)
                    return;
                UserDeviceSettingsDoc.FederatedEmail = value;
                Save();
            }
        }
        #endregion

        #region User Code
        /// <summary>
        /// Gets/Sets the UserDeviceSettingsDoc's User Code
        /// </summary>
        public string UserCode
        {
            // The user code is looked up for the instance currently selected in InstanceSettings.
            get => UserDeviceSettingsDoc == null ? string.Empty : UserDeviceSettingsDoc.GetUserCode(InstanceSettings.Instance.InstanceId);
            set
            {
                // Save runs only when AddUserCode returns true.
                if (UserDeviceSettingsDoc == null || !UserDeviceSettingsDoc.AddUserCode(InstanceSettings.Instance.InstanceId, value))
                    return;
                Save();
            }
        }
        #endregion

        #region Xid
        public long Xid
        {
            // Returns 0 when no user doc exists.
            get => UserDeviceSettingsDoc?.Xid ?? 0;
            set
            {
                if (UserDeviceSettingsDoc == null || UserDeviceSettingsDoc.Xid == value)
                    return;
                UserDeviceSettingsDoc.Xid = value;
                Save();
            }
        }
        #endregion
        #region SSOToken
        public string SSOToken
        {
            get
            {
                var result = "";
                // The Try result is ignored; the ?. below covers a null record, which makes the
                // getter return "".
                UserAuthenticationTable.TryGetRecord(FendanexID, out UserAuthentication userAuthentication);
                if (!string.IsNullOrEmpty(userAuthentication?.SSOToken))
                    result = Encryption.Decrypt(userAuthentication.SSOToken);

                return result;
            }
            set
            {
                // The record is fetched, or created, then changed and written back with
                // TryAddOrUpdateUserRecord; the value is encrypted before it is stored.
                UserAuthenticationTable.TryGetRecordDefaultNewObject(FendanexID, out UserAuthentication userAuthentication);
                userAuthentication.SSOToken = Encryption.Encrypt(value);
                UserAuthenticationTable.TryAddOrUpdateUserRecord(userAuthentication);
            }
        }
        #endregion

        #region SSORefreshToken
        /// <summary>
        /// Uses the same read and write pattern as SSOToken, applied to the SSORefreshToken field.
        /// </summary>
        public string SSORefreshToken
        {
            get
            {
                var result = "";
                UserAuthenticationTable.TryGetRecord(FendanexID, out UserAuthentication userAuthentication);
                if (!string.IsNullOrEmpty(userAuthentication?.SSORefreshToken))
                    result = Encryption.Decrypt(userAuthentication.SSORefreshToken);

                return result;
            }
            set
            {
                UserAuthenticationTable.TryGetRecordDefaultNewObject(FendanexID, out UserAuthentication userAuthentication);
                userAuthentication.SSORefreshToken = Encryption.Encrypt(value);
                UserAuthenticationTable.TryAddOrUpdateUserRecord(userAuthentication);
            }
        }
        #endregion

        #region AuthToken
        /// <summary>
        /// Uses the same read and write pattern as SSOToken, applied to the AuthToken field.
        /// </summary>
        public string AuthToken
        {
            get
            {
                var result = "";
                UserAuthenticationTable.TryGetRecord(FendanexID, out UserAuthentication userAuthentication);
                if (!string.IsNullOrEmpty(userAuthentication?.AuthToken))
                    result = Encryption.Decrypt(userAuthentication.AuthToken);

                return result;
            }
            set
            {
                UserAuthenticationTable.TryGetRecordDefaultNewObject(FendanexID, out UserAuthentication userAuthentication);
                userAuthentication.AuthToken = Encryption.Encrypt(value);
                UserAuthenticationTable.TryAddOrUpdateUserRecord(userAuthentication);
            }
        }
        #endregion

        #region IdentityToken
        /// <summary>
        /// Uses the same pattern as SSOToken, but stored in the record's SSOIdentityToken field.
        /// </summary>
        public string IdentityToken
        {
            get
            {
                var result = "";
                UserAuthenticationTable.TryGetRecord(FendanexID, out UserAuthentication userAuthentication);
                if (!string.IsNullOrEmpty(userAuthentication?.SSOIdentityToken))
                    result = Encryption.Decrypt(userAuthentication.SSOIdentityToken);

                return result;
            }
            set
            {
                UserAuthenticationTable.TryGetRecordDefaultNewObject(FendanexID, out UserAuthentication userAuthentication);
                userAuthentication.SSOIdentityToken = Encryption.Encrypt(value);
                UserAuthenticationTable.TryAddOrUpdateUserRecord(userAuthentication);
            }
        }
        #endregion

        #region AuthCookie
        public Cookie AuthCookie
        {
            get
            {
                // A cookie is built only when both the name and the value are non-empty; the
                // domain may still be empty. Each of the three reads queries the table separately.
                Cookie result = null;
                var domain = AuthCookieDomain;
                var name = AuthCookieName;
                var value = AuthCookieValue;
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
                    result = new Cookie { Domain = domain, Name = name, Value = value };

                return result;
            }
            // A null cookie throws NullReferenceException inside SetAuthCookieProperties.
            set => SetAuthCookieProperties(value);
        }
        #endregion

        #region XidTicket
        public string XidTicket
        {
            get
            {
                UserAuthenticationTable.TryGetRecord(FendanexID, out UserAuthentication userAuthentication);
                // Unlike the tokens, this value is stored and returned without encryption; the
                // getter returns null when no record exists.
                return userAuthentication?.XidTicket;
            }
            set
            {
                UserAuthenticationTable.TryGetRecordDefaultNewObject(FendanexID, out UserAuthentication userAuthentication);
                userAuthentication.XidTicket = value;
                UserAuthenticationTable.TryAddOrUpdateUserRecord(userAuthentication);
            }
        }
        #endregion

        #region XidTicketTicks

        /// <summary>
        /// Get or Set the XidTicketTicks
        /// </summary>
        public long XidTicketTicks
        {
            get
            {
                UserAuthenticationTable.TryGetRecord(FendanexID, out UserAuthentication userAuthentication);
                // Returns 0 when no record exists.
                return userAuthentication?.XidTicketTicks ?? 0;
            }
            set
            {
                UserAuthenticationTable.TryGetRecordDefaultNewObject(FendanexID, out UserAuthentication userAuthentication);
                userAuthentication.XidTicketTicks = value;
                UserAuthenticationTable.TryAddOrUpdateUserRecord(userAuthentication);
            }
        }

        /// <summary>
        /// Gets the TimeSpan between <paramref name="currentTime"/> and <see cref="XidTicketTicks"/>
        /// </summary>
        /// <param name="currentTime">The current time to compare against</param>
        /// <returns><see cref="TimeSpan"/> representing <paramref name="currentTime"/> minus <see cref="XidTicketTicks"/></returns>
        public TimeSpan GetAgeOfXidTicket(DateTime currentTime)
        {
            // checked makes an overflowing subtraction throw OverflowException instead of
            // wrapping. Example: with stored ticks T and currentTime at T + 600,000,000 ticks, the
            // result is 60 seconds. A stored 0 yields the whole of currentTime.Ticks, and a
            // currentTime earlier than the stored ticks gives a negative span.
            return new TimeSpan(checked(currentTime.Ticks - XidTicketTicks));
        }

        #endregion

        #region AuthCookieDomain
        /// <summary>
        /// The three cookie parts use the same encrypted read and write pattern as the tokens.
        /// </summary>
        public string AuthCookieDomain
        {
            get
            {
                var result = "";
                UserAuthenticationTable.TryGetRecord(FendanexID, out UserAuthentication userAuthentication);
                if (!string.IsNullOrEmpty(userAuthentication?.AuthCookieDomain))
                    result = Encryption.Decrypt(userAuthentication.AuthCookieDomain);

                return result;
            }
            set
            {
                UserAuthenticationTable.TryGetRecordDefaultNewObject(FendanexID, out UserAuthentication userAuthentication);
                userAuthentication.AuthCookieDomain = Encryption.Encrypt(value);
                UserAuthenticationTable.TryAddOrUpdateUserRecord(userAuthentication);
            }
        }
        #endregion
        #region AuthCookieName
        public string AuthCookieName
        {
            get
            {
                var result = "";
                UserAuthenticationTable.TryGetRecord(FendanexID, out UserAuthentication userAuthentication);
                if (!string.IsNullOrEmpty(userAuthentication?.AuthCookieName))
                    result = Encryption.Decrypt(userAuthentication.AuthCookieName);

                return result;
            }
            set
            {
                UserAuthenticationTable.TryGetRecordDefaultNewObject(FendanexID, out UserAuthentication userAuthentication);
                userAuthentication.AuthCookieName = Encryption.Encrypt(value);
                UserAuthenticationTable.TryAddOrUpdateUserRecord(userAuthentication);
            }
        }
        #endregion
        #region AuthCookieValue
        public string AuthCookieValue
        {
            get
            {
                var result = "";
                UserAuthenticationTable.TryGetRecord(FendanexID, out UserAuthentication userAuthentication);
                if (!string.IsNullOrEmpty(userAuthentication?.AuthCookieValue))
                    result = Encryption.Decrypt(userAuthentication.AuthCookieValue);

                return result;
            }
            set
            {
                UserAuthenticationTable.TryGetRecordDefaultNewObject(FendanexID, out UserAuthentication userAuthentication);
                userAuthentication.AuthCookieValue = Encryption.Encrypt(value);
                UserAuthenticationTable.TryAddOrUpdateUserRecord(userAuthentication);
            }
        }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Private, so only Instance constructs this; the state goes to the base class.
        /// </summary>
        private UserDeviceSettings(IXm8State xm8State) : base(xm8State)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Re-retrieves the deviceSettings doc and the userDeviceSettingsDoc
        /// </summary>
        public override void Refresh()
        {
            // The base's device settings reference is updated first; the doc for the current id is
            // then reloaded even though the id has not changed.
            _deviceSettingsDoc = Xm8State.DeviceSettings;
            SetUserDeviceSettingsDoc(FendanexID, true);
        }

        #region SetUserDeviceSettingsDoc

        /// <summary>
        /// Sets the _fendanexId and _userDeviceSettingsDoc, creates a new UserDeviceSettingsDoc if needed.
        /// </summary>
        /// <param name="value">The value to set the _fendanexId and UserDeviceSettingsDoc's UserXid</param>
        private void SetUserDeviceSettingsDoc(string value, bool refresh = false)
        {
            // Outside a refresh, an unchanged id is a no-op.
            if (!refresh && _fendanexId == value)
                return;
            // The id is written to the device settings and to the field even when it is empty.
            Xm8State.DeviceSettings.FendanexID = _fendanexId = value;

            // With no id there is no doc, so doc-backed getters return their defaults and their
            // setters do nothing.
            if (string.IsNullOrEmpty(_fendanexId))
            {
                _userDeviceSettingsDoc = null;
                return;
            }

            var doc = new UserDeviceSettingsDoc();
            // GetDocFromID fills doc when a doc with that key exists.
            if (Xm8State.DeviceSettings.GetDocFromID("USERXID" + _fendanexId, doc))
            {
                _userDeviceSettingsDoc = doc;
            }
            else
            {
                // When no doc is stored yet, a new one carrying the id is added to the device
                // settings and saved at once.
                _userDeviceSettingsDoc = new UserDeviceSettingsDoc
                {
                    UserXid = _fendanexId
                };
                Xm8State.DeviceSettings.UsersDeviceSettingsDoc.Add(_userDeviceSettingsDoc);
                Save();
            }
        }
        #endregion
        #region AddAvailableInstance
        /// <summary>
        /// Add an instance to the list of instances available while in Offline mode
        /// </summary>
        /// <param name="instance"></param>
        public bool AddAvailableInstance(int instance)
        {
            // Returns false without saving when there is no doc or the doc rejects the instance;
            // returns true only after Save.
            if ((UserDeviceSettingsDoc == null) || !UserDeviceSettingsDoc.AddInstance(instance))
                return false;

            Save();
            return true;
        }
        #endregion
        #region AddSyncedInstance
        /// <summary>
        /// Add an instance to the list of instances synced
        /// </summary>
        /// <param name="instance"></param>
        public bool AddSyncedInstance(int instance)
        {
            // Returns false without saving when there is no doc or the doc rejects the instance;
            // returns true only after Save.
            if ((UserDeviceSettingsDoc == null) || !UserDeviceSettingsDoc.AddSyncedInstance(instance))
                return false;

            Save();
            return true;
        }
        #endregion

        #region UpdateAvailableInstances
        /// <summary>
        /// Updates the list of instances available while in Offline mode.
        /// </summary>
        /// <param name="instances"></param>
        public bool UpdateAvailableInstances(List<int> instances)
        {
            // Returns false without saving when there is no doc or the doc rejects the update;
            // returns true only after Save.
            if ((UserDeviceSettingsDoc == null) || !UserDeviceSettingsDoc.UpdateAvailableInstances(instances))
                return false;

            Save();
            return true;
        }

        #endregion
        #region Set AuthCookie Properties
        private void SetAuthCookieProperties(Cookie cookie)
        {
            // Each assignment is its own fetch, encrypt and write to the table, done in the order
            // domain, name, value.
            AuthCookieDomain = cookie.Domain;
            AuthCookieName = cookie.Name;
            AuthCookieValue = cookie.Value;
        }
        #endregion
        #region GetInstancesAvailableOffline
        /// <summary>
        /// Returns a list of Instances Available offline
        /// </summary>
        /// <returns></returns>
        public List<InstanceItem> GetInstancesAvailableOffline()
        {
            var offlineInstances = new List<InstanceItem>();
            // Instances that GetOfflineInstance cannot resolve are skipped, so the result can be
            // shorter than UserInstances.
            foreach (var instance in UserInstances)
                if (InstanceSettings.Instance.GetOfflineInstance(instance, out InstanceItem item))
                    offlineInstances.Add(item);

            return offlineInstances;
        }
        #endregion

        #endregion

        public void Reset()
        {
            lock (Padlock)
            {
                // Only the static reference is cleared; callers that still hold the old instance
                // keep using it.
                _instance = null;
            }
        }
    }
}
