/*
 * Keeps one lazily created, process-wide object that exposes the sync state of a selected
 * instance, stored as documents inside the device settings of the global Xm8State. The current
 * instance id picks an InstanceDoc, which is cached and reloaded through Refresh whenever the
 * DeviceSettings object in Xm8State is replaced. Property setters write through to that document
 * and call Save only when the value really changes. Id 0 means no instance is selected; the
 * getters then return empty or false defaults. Reset drops the singleton so the next access builds
 * a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    public class InstanceSettings : DeviceSettingsBase
    {
        private static InstanceSettings _instance;
        /// <summary>
        /// Shared by the lazy creation in Instance and by Reset, so a reset cannot interleave with
        /// a half-finished creation.
        /// </summary>
        private static readonly Object Padlock = new object();
        private InstanceDoc _instanceDoc;
        private InstancesDoc _instancesDoc;
        private Int32 _instanceId;
        private List<ProfileCollectionItem> _syncedProfiles;

        public static InstanceSettings Instance
        {
            get
            {
                // The outer check skips locking once the object exists; the inner check stops two
                // threads that both saw null from each building an instance.
                if (_instance == null)
                {
                    lock (Padlock)
                    {
                        if (_instance == null)
                        {
                            // Built from the global state present at first access; later changes
                            // to that state reach this object only through Refresh or Reset.
                            _instance = new InstanceSettings(global::Shared.Data.GlobalXm8StateWrapper.Xm8State);
                        }
                    }
                }

                return _instance;
            }
        }

        public List<ProfileCollectionItem> SyncedProfiles
        {
            get
            {
                // Rebuilt only when no list is cached or the profile count differs. A different
                // profile set of the same size keeps the old list until ClearSyncedProfiles is
                // called. Items are sorted by translated name and start unselected.
                if (this._syncedProfiles == null || this._syncedProfiles.Count != this.ProfileList.Count)
                {
                    this._syncedProfiles = (
                        from profile in this.ProfileList
                        select new ProfileCollectionItem(profile, Language.GetTranslatedProfileName(this.Xm8State.CoreTables.ProfileMethods.GetProfileName(profile)), false) into item
                        orderby item.Name
                        select item).ToList<ProfileCollectionItem>();
                }

                return this._syncedProfiles;
            }
        }

        public List<Int32> Instances()
        {
            var instances = new List<int>();
            // With no instances document the result is an empty list rather than null.
            if (InstancesDoc == null)
            {
                return instances;
            }

            InstancesDoc.ForEach(instance =>
            {
                // Id 0 is the "no instance" value used by SetInstanceDoc, so it is never listed.
                if (instance.InstanceID != 0)
                {
                    instances.Add(instance.InstanceID);
                }
            });

            return instances;
        }

        public string InstanceName
        {
            get { return this.InstanceDoc == null ? "" : this.InstanceDoc.InstanceName; }
            set
            {
                // The comparison ignores case, so renaming "Main" to "MAIN" neither stores nor
                // saves anything; with no current instance the value is dropped.
                if (this.InstanceDoc == null || String.Compare(this.InstanceDoc.InstanceName, value, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return;
                }

                this.InstanceDoc.InstanceName = value;
                Save();
            }
        }

        public Boolean ProfileDataSynced
        {
            get { return this.InstanceDoc != null && this.InstanceDoc.ProfileDataSynced; }
            set
            {
                // Save runs only on a real change, so repeatedly binding the same value causes no
                // writes.
                if (this.InstanceDoc == null || this.InstanceDoc.ProfileDataSynced == value)
                {
                    return;
                }

                this.InstanceDoc.ProfileDataSynced = value;
                Save();
            }
        }

        public Boolean GlobalDataSynced
        {
            get { return this.InstanceDoc != null && this.InstanceDoc.GlobalDataSynced; }
            set
            {
                if (this.InstanceDoc != null && this.InstanceDoc.GlobalDataSynced != value)
                {
                    this.InstanceDoc.GlobalDataSynced = value;
                    Save();
                }
            }
        }

        public Boolean LastSyncFailed
        {
            get { return this.InstanceDoc != null && this.InstanceDoc.LastSyncFailed; }
            set
            {
                if (this.InstanceDoc != null && this.InstanceDoc.LastSyncFailed != value)
                {
                    this.InstanceDoc.LastSyncFailed = value;
                    Save();
                }
            }
        }

        private InstanceDoc InstanceDoc
        {
            get
            {
                // When Xm8State now holds a different DeviceSettings object, the cached document
                // belongs to the old one, so Refresh reloads it for the same id.
                if (_deviceSettingsDoc == Xm8State.DeviceSettings)
                {
                    return _instanceDoc;
                }

                this.Refresh();
                return _instanceDoc;
            }
        }

        private InstancesDoc InstancesDoc
        {
            get
            {
                if (DeviceSettingsDoc == Xm8State.DeviceSettings)
                {
                    return _instancesDoc;
                }

                // Like InstanceDoc, a replaced settings object also reloads the current instance
                // document.
                this.Refresh();
                _instancesDoc = Xm8State.DeviceSettings.InstancesDoc;

                return _instancesDoc;
            }
        }

        public Int32 InstanceId
        {
            get { return this._instanceId; }
            // Routed through SetInstanceDoc, which does nothing when the id is unchanged.
            set { this.SetInstanceDoc(value); }
        }

        public List<String> ProfileList
        {
            get
            {
                return this.InstanceDoc == null ? new List<String>() : this.InstanceDoc.GetProfilesSynced();
            }
        }

        private InstanceSettings(IXm8State xm8State) : base(xm8State)
        {
        }

        public override void Refresh()
        {
            // The new settings object is recorded first so the document getters stop triggering
            // refreshes; the reload then runs for the current id.
            _deviceSettingsDoc = Xm8State.DeviceSettings;
            SetInstanceDoc(InstanceId, true);
        }

        private void SetInstanceDoc(Int32 value, Boolean refresh = false)
        {
            // A refresh bypasses the same-id shortcut so the document is re-read from the new
            // settings.
            if (!refresh && this._instanceId == value)
            {
                return;
            }

            this._instanceId = value;

            if (this._instanceId == 0)
            {
                this._instanceDoc = null;
                return;
            }

            var instanceDoc = new InstanceDoc();
            // Documents are keyed by "INST" plus the id, so instance 12 is looked up as "INST12".
            var found = Xm8State.DeviceSettings.GetDocFromID("INST" + this._instanceId, instanceDoc);
            if (found)
            {
                this._instanceDoc = instanceDoc;
                return;
            }

            // An id with no stored document gets a new one that is added and saved at once, so
            // selecting an unknown id creates its record.
            this._instanceDoc = new InstanceDoc {InstanceID = this._instanceId};
            Xm8State.DeviceSettings.InstancesDoc.Add(this._instanceDoc);
            Save();
        }

        public Boolean GetOfflineInstance(Int32 instance, out InstanceItem instanceItem)
        {
            InstanceDoc instanceDoc;
            if (Xm8State.DeviceSettings.GetInstanceDoc(instance, out instanceDoc))
            {
                // An instance counts as usable offline when both global and profile data are
                // synced, or when its last sync failed; one with only global data synced and no
                // failure is not offered.
                if ((instanceDoc.GlobalDataSynced && instanceDoc.ProfileDataSynced) || instanceDoc.LastSyncFailed)
                {
                    var instanceItems = new InstanceItem(instance, instanceDoc.InstanceName, false, "", true, "");
                    // Flagged when it matches the instance the user last chose.
                    instanceItems.IsLastInstance = (instance == UserDeviceSettings.Instance.LastInstance); 

                    instanceItem = instanceItems;
                    return true;
                }
            }

            instanceItem = null;
            return false;
        }

        public Boolean IsProfileSynced(String code)
        {
            return this.InstanceDoc != null && this.InstanceDoc.HasProfileSynced(code);
        }

        public Boolean AddProfilesSynced(List<String> profileCodes)
        {
            if (this.InstanceDoc != null)
            {
                // Saves and reports true only when the document says the list changed; with no
                // current instance nothing is recorded.
                if (this.InstanceDoc.AddProfilesSynced(profileCodes))
                {
                    this.Save();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks every instance document, clearing its global-sync flag and marking its last sync
        /// as failed. The result is true if any of them had been globally synced, so three
        /// instances with one synced gives true.
        /// </summary>
        public Boolean ClearGlobalDataSynced()
        {
            var wasSynced = false;

            InstanceDoc instance;
            var instances = this.Xm8State.DeviceSettings.InstancesDoc;
            instances.GetFirst(out instance);

            while (instance != null)
            {
                wasSynced = wasSynced || instance.GlobalDataSynced;
                instance.GlobalDataSynced = false;
                instance.LastSyncFailed = true;

                instances.GetNext(instance, out instance);
            }

            return wasSynced;
        }

        public void ClearSyncedProfiles()
        {
            // Forces SyncedProfiles to rebuild on its next read.
            this._syncedProfiles = null;
        }

        public void Reset()
        {
            lock (Padlock)
            {
                // The next read of Instance builds a new object from whatever the global state
                // holds at that moment.
                _instance = null;
            }
        }
    }
}
