/*
 * Handles the outcome of each synced item: it reports success or failure through an optional
 * message callback and, on success, stores or merges the sync document given to the constructor
 * into the profile data of the shared Xm8 state. Items shared by all profiles are saved under
 * profile code "--" and counted, and once the count reaches the caller's total the
 * GlobalDataSynced preference is set; per-profile items are saved under their own profile code.
 * Saving switches the shared state to the target profile and back under a lock shared by all
 * instances.
 */
using System;
using Core.Data;
using Shared.Data;
using Shared.Managers;
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;
using Core.Sys.XactDocs;
using Shared.Util;
using Shared.Interfaces;
using Core.Interface.ITables;

namespace Shared.Util {
    public class TableSyncAcceptor {

        // Operation names.
        private const string INSTALL_PROFILES = "INSTALLED_PROFILES";
        private const string GLOBAL_DATA = "GLOBAL_DATA";
        private const string INSTANCE_DATA = "INSTANCE_DATA";
        private const string PROFILES = "PROFILES";
        private const string INI_FILES = "INI_FILES";
        private const string COMPANY_HEADERS = "COMPANY_HEADERS";
        private const string GROUP_CODES = "GROUP_CODES";
        private const string MACROS = "MACROS";
        private const string MODEL_OPENING_STMTS = "MODEL_OPENING_STMTS";
        private const string PROFILE_DATA = "PROFILE_DATA";
        private const string ROLES = "ROLES";

        private MobileSyncProfileDoc _syncDoc;
        private Action<string> _messageDisplayer;
        private int _globalDataSyncedCount;

        public TableSyncAcceptor(MobileSyncProfileDoc syncDoc, Action<string> messageDisplayer) {
            _messageDisplayer = messageDisplayer;
            _syncDoc = syncDoc;
            Preferences = FactoryManager.PreferenceFactory.Create();
            _globalDataSyncedCount = 0;
        }

        public IPreferences Preferences { get; private set; }

        /// <summary>
        /// A null or empty reason means success; stamp is not used. With count 3, the third
        /// successful shared item sets GlobalDataSynced and restarts the counter at 0, while
        /// failures neither count nor reset it. Names in neither list only produce the message.
        /// </summary>
        private void MobileAcceptOneUpdate(string profileCode, string itemName, string stamp, string reason, int count) {
            if (string.IsNullOrEmpty(reason)) {
                // Succeeded.
                DisplayMessage(itemName + " succeeded");
                switch (itemName) {
                    case INSTALL_PROFILES:
                    case GLOBAL_DATA:
                    case INSTANCE_DATA:
                    case PROFILES:
                    case INI_FILES:
                    case MACROS:
                    case ROLES:
                        UpdateProfileSyncDoc("--", itemName);

                        _globalDataSyncedCount++;
                        if (_globalDataSyncedCount >= count) {
                            Preferences.GlobalDataSynced = true;
                            _globalDataSyncedCount = 0;
                        }
                        break;

                    case COMPANY_HEADERS:
                    case GROUP_CODES:
                    case MODEL_OPENING_STMTS:
                    case PROFILE_DATA:
                        UpdateProfileSyncDoc(profileCode, itemName);
                        break;
                }
            } else {
                // Failed.
                DisplayMessage(itemName + " failed");
            }
        }

        /// <summary>
        /// Static, so every instance serializes its profile switches on the one shared Xm8 state.
        /// </summary>
        static readonly object _profileLock = new object();

        private void UpdateProfileSyncDoc(string profileCode, string tableName) {
            lock(_profileLock) {
                string msg;

                var oldProfileCode = GlobalXm8StateWrapper.Xm8State.ProfileCode;

                // The switch comes before ProfileData is read so the table is read with
                // profileCode active; the earlier code is restored at the end and msg is ignored.
                GlobalXm8StateWrapper.Xm8State.ChangeProfile(profileCode, out msg);

                var profileDataTable = GlobalXm8StateWrapper.Xm8State.Xm8Tables.ProfileData;
                XactDoc syncDoc;
                // If a sync document already exists, a new one is cloned from the stored document,
                // merged with this acceptor's and saved back in its place; otherwise the
                // acceptor's document is added directly.
                if (!profileDataTable.Get(ProfileDataTypes.MobileSyncTables, out syncDoc)) {
                    // We do not currently have a sync doc, just add what we synced down and save it.
                    profileDataTable.Add(ProfileDataTypes.MobileSyncTables, _syncDoc);
                } else {
                    MobileSyncProfileDoc tempSyncDoc = new MobileSyncProfileDoc();

                    tempSyncDoc.CloneReferenceFrom(syncDoc);

                    tempSyncDoc.Merge(_syncDoc);

                    profileDataTable.AddOrUpdate(true, ProfileDataTypes.MobileSyncTables, tempSyncDoc);
                }
                // INSTANCE_DATA also refreshes the required password while the target profile is
                // still active.
                if (tableName == INSTANCE_DATA) {
                    GlobalXm8StateWrapper.UpdateRequiredPasswordFromDB();
                }

                GlobalXm8StateWrapper.Xm8State.ChangeProfile(oldProfileCode, out msg);
            }
        }

        private void DisplayMessage(string message) {
            if (_messageDisplayer != null) {
                _messageDisplayer(message);
            }
        }
    }
}
