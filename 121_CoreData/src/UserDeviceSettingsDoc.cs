/*
 * Stores one user's device-side settings in a USER element: identity fields, lists of synced and
 * offline instances, the last instances used, a nested authentication document and per-instance
 * user codes. The instance lists are read as IDRefLists, changed in memory and written back whole
 * through their setters. Each add or update method reports whether anything changed. User codes
 * live in one private string of "instance,code" pairs joined by "|". GetUserCodes parses that
 * string into a dictionary, which AddUserCode rewrites and GetUserCode reads.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    public class UserDeviceSettingsDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("USER");

        private static readonly XMLTag TAG_LAST_INSTANCE_WITH_USER_REC_SYNCED = XMLTagStrings.GetTag("lastInstanceWithUserRecSynced");
        
        public long Xid
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_long,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return this.ReadLong(TAG_XID); }
            set { this.Write(TAG_XID, value); }
        }

        private static readonly XMLTag TAG_XID = XMLTagStrings.GetTag("xid");

        public const string UserXidPrefix = "USERXID";
        
        /// <summary>
        /// Kept as an ID attribute under the USERXID prefix, not as an element.
        /// </summary>
        public string UserXid
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return this.ReadIDAttributeString(UserXidPrefix); }
            set { this.WriteIDAttribute(UserXidPrefix, value); }
        }
        
        public string FederatedEmail
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return this.ReadString(TAG_FEDERATED_EMAIL); }
            set { this.Write(TAG_FEDERATED_EMAIL, value); }
        }
        private static readonly XMLTag TAG_FEDERATED_EMAIL = XMLTagStrings.GetTag("federatedEmail");

        /// <summary>
        /// Private raw storage for user codes; go through AddUserCode and GetUserCode so the pair
        /// format stays consistent.
        /// </summary>
        private string UserCodes
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional,
                RequiresReview = true)]
            get { return this.ReadString(TAG_USER_CODES); }
            set { this.Write(TAG_USER_CODES, value); }
        }
        private static readonly XMLTag TAG_USER_CODES = XMLTagStrings.GetTag("userCodes");

        public IDRefList InstancesSynced
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional,
                Documentation = "A comma delimited list of instances which the user has been synced with",
                RequiresReview = true)]
            get { return this.ReadIDRefList(TAG_INSTANCES_SYNCED); }
            set { this.Write(TAG_INSTANCES_SYNCED, value); }
        }
        private static readonly XMLTag TAG_INSTANCES_SYNCED = XMLTagStrings.GetTag("instancesSynced");
            
        public IDRefList OfflineInstances
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional,
                Documentation = "A comma delimited list of offline instances, which doesn't include instances the user has lost access to",
                RequiresReview = true)]
            get { return this.ReadIDRefList(TAG_OFFLINE_INSTANCES); }
            set { this.Write(TAG_OFFLINE_INSTANCES, value); }
        }
        private static readonly XMLTag TAG_OFFLINE_INSTANCES = XMLTagStrings.GetTag("offlineInstances");

        public int LastInstance
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.optional,
                RequiresReview = true)]
            get { return this.ReadInt(TAG_LAST_INSTANCE); }
            set { this.Write(TAG_LAST_INSTANCE, value); }
        }
        private static readonly XMLTag TAG_LAST_INSTANCE = XMLTagStrings.GetTag("lastInstance");

        [NotNull]
        public AuthenticationDoc AuthenticationDoc
        {
            // Created on first access with this document as parent and then cached, so the getter
            // never returns null, matching its NotNull attribute.
            get { return _authenticationDoc ?? (_authenticationDoc = new AuthenticationDoc(this)); }
            // Copies the given document's content into the cached child through Assign instead of
            // replacing it.
            set { AuthenticationDoc.Assign(value); }
        }

        private AuthenticationDoc _authenticationDoc;

        public int LastInstanceWithUserRecSynced
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.optional,
                RequiresReview = true)]
            get { return this.ReadInt(TAG_LAST_INSTANCE_WITH_USER_REC_SYNCED); }
            set { this.Write(TAG_LAST_INSTANCE_WITH_USER_REC_SYNCED, value); }
        }
        
        public UserDeviceSettingsDoc() : base(TAG_NAME) { }
        public UserDeviceSettingsDoc(UserDeviceSettingsDoc peer) : base(peer) { }
        public UserDeviceSettingsDoc(UsersDeviceSettingsDoc parent) : base(parent, TAG_NAME) { }

        protected override void DestroySubElements()
        {
            // Drops the cached authentication child so the next AuthenticationDoc read creates a
            // new one.
            _authenticationDoc = null;
        }

        public bool AddSyncedInstance(int instance)
        {
            // Zero counts as no instance and is never added.
            if (instance == 0)
            {
                return false;
            }
            
            var instances = this.InstancesSynced;
            // Duplicates are rejected, so false means the instance was zero or already present.
            // Only a real addition writes the list back through the setter.
            if (!instances.Contains(instance))
            {
                instances.Add(instance);
                this.InstancesSynced = instances;
                return true;
            }
            
            return false;
        }

        public bool AddInstance(int instance)
        {
            // Applies the same zero and duplicate rules as AddSyncedInstance, but to the offline
            // list.
            if (instance == 0)
            {
                return false;
            }

            var instances = this.OfflineInstances;
            if (!instances.Contains(instance))
            {
                instances.Add(instance);
                this.OfflineInstances = instances;
                return true;
            }

            return false;
        }

        public bool UpdateAvailableInstances(List<int> availableInstances)
        {
            var instancesChanged = false;

            // Null or empty input clears the offline list. The result is true whenever the getter
            // had returned a non-null list.
            if (availableInstances == null || availableInstances.Count == 0)
            {
                instancesChanged = this.OfflineInstances != null;
                this.OfflineInstances = null;
            }
            else
            {
                // Remove any instances from the cached instances that don't currently have access to the instance
                var updatedInstances = new IDRefList();
                var oldInstances = this.OfflineInstances;
                // Keeps only the cached instances that are still in availableInstances and never
                // adds new ones. Example: offline 3,5,7 with available 5,7,9 gives 5,7 and true.
                // With available 3,5,7,9, the list is rewritten unchanged and the result is false.
                foreach (int cachedInstance in oldInstances)
                {
                    if (!availableInstances.Contains(cachedInstance))
                    {
                        instancesChanged = true;
                    }
                    else
                    {
                        updatedInstances.Add(cachedInstance);
                    }
                }

                // Write the updated instances to the device
                this.OfflineInstances = updatedInstances;
            }

            return instancesChanged;
        }

        private Dictionary<int, string> GetUserCodes()
        {
            // A null UserCodes gives an empty array and so an empty dictionary. Example:
            // "12,ABC|15,XYZ" parses to {12: ABC, 15: XYZ}.
            var userCodeArray = UserCodes?.Split('|') ?? new string[0];
            var userCodesDict = new Dictionary<int, string>();
            userCodeArray.ForEach(user =>
            {
                var userCode = user.Split(',');

                // Entries without exactly two comma-separated parts, or with a non-integer
                // instance, are skipped, so a code that contains a comma is lost. For a repeated
                // instance, the first entry wins.
                if (userCode.Length == 2 && int.TryParse(userCode[0], out var instance))
                {
                    if (!userCodesDict.ContainsKey(instance))
                    {
                        userCodesDict.Add(instance, userCode[1]);
                    }
                }
            });
            return userCodesDict;
        }

        public bool AddUserCode(int instance, string userCode)
        {
            // An empty code, or an instance of zero or below, is refused and nothing is written.
            if (string.IsNullOrEmpty(userCode) || instance <= 0)
            {
                return false;
            }

            var changed = true;
            var codesDict = GetUserCodes();
            if (codesDict.ContainsKey(instance))
            {
                // An existing instance reports a change only when the code differs; a new instance
                // always reports true. Example: with {12: ABC}, adding (12, ABC) returns false and
                // adding (12, XYZ) returns true.
                changed = userCode != codesDict[instance];
                codesDict[instance] = userCode;
            }
            else
            {
                codesDict.Add(instance, userCode);
            }

            var userCodes = codesDict.Select(item => item.Key + "," + item.Value);

            // The whole string is rebuilt from the dictionary on every accepted call, even when
            // nothing changed. This also drops any malformed or repeated entries that the parse
            // skipped.
            UserCodes = string.Join("|", userCodes);

            return changed;
        }

        public string GetUserCode(int instance)
        {
            var codesDict = GetUserCodes();
            // An unknown instance gives an empty string, not null.
            return codesDict.ContainsKey(instance) ? codesDict[instance] : "";
        }
    }
}
