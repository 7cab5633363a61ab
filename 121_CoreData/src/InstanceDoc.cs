/*
 * Reads and writes one instance record in XML: the ID is an attribute using the "INST" prefix, and
 * the name and sync-status flags are elements. The codes of synced profiles are kept as one
 * comma-joined string in a private element. GetProfilesSynced splits that string into a list,
 * HasProfileSynced checks it for a code, and the Add methods merge new codes and write the string
 * back only when something was added. Instances live inside an InstancesDoc.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using System.Collections.Generic;
using System.Linq;

namespace Core.Data
{
    public class InstanceDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSTANCE");
        private static readonly XMLTag TAG_LAST_SYNC_FAILED = XMLTagStrings.GetTag("lastSyncFailed");
        private static readonly XMLTag TAG_IS_GLOBAL_DATA_SYNCED = XMLTagStrings.GetTag("globalDataSynced");
        private static readonly XMLTag TAG_IS_PROFILE_DATA_SYNCED = XMLTagStrings.GetTag("profileDataSynced");
        private static readonly XMLTag TAG_INSTANCE_NAME = XMLTagStrings.GetTag("instanceName");
        private static readonly XMLTag TAG_PROFILES_SYNCED = XMLTagStrings.GetTag("profilesSynced");

        /// <summary>
        /// Prefix passed to ReadIDAttribute and WriteIDAttribute for the instance ID.
        /// </summary>
        public const string InstancePrefix = "INST";
        
        public int InstanceID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadIDAttribute(InstancePrefix); }
            set { WriteIDAttribute(InstancePrefix, value); }
        }

        public string InstanceName
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true, Documentation = "The name of this instance")]
            get { return ReadString(TAG_INSTANCE_NAME); }
            set { Write(TAG_INSTANCE_NAME, value); }
        }

        public bool GlobalDataSynced
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadBool(TAG_IS_GLOBAL_DATA_SYNCED); }
            set { this.Write(TAG_IS_GLOBAL_DATA_SYNCED, value); }
        }

        public bool LastSyncFailed
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadBool(TAG_LAST_SYNC_FAILED); }
            set { this.Write(TAG_LAST_SYNC_FAILED, value); }
        }

        public bool ProfileDataSynced
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadBool(TAG_IS_PROFILE_DATA_SYNCED); }
            set { this.Write(TAG_IS_PROFILE_DATA_SYNCED, value); }
        }

        /// <summary>
        /// Private, so the comma-joined format is only written through AddProfilesSynced.
        /// </summary>
        private string ProfilesSynced
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadString(TAG_PROFILES_SYNCED); }
            set { this.Write(TAG_PROFILES_SYNCED, value); }
        }

        public InstanceDoc() : base(TAG_NAME) { }
        public InstanceDoc(InstanceDoc peer) : base(peer) { }
        public InstanceDoc(InstancesDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Splits on ',' without trimming or dropping empty entries, so "A,B" gives ["A","B"]. The
        /// list is new on each call, and changes to it are not written back.
        /// </summary>
        public List<string> GetProfilesSynced()
        {
            if(!string.IsNullOrEmpty(ProfilesSynced))
            {
                return ProfilesSynced.Split(',').ToList();
            }

            return new List<string>();
        }

        /// <summary>
        /// Exact, case-sensitive match; a null or empty code, or no stored list, gives false.
        /// </summary>
        public bool HasProfileSynced(string profileCode)
        {
            if(string.IsNullOrEmpty(profileCode) || string.IsNullOrEmpty(ProfilesSynced)) { return false; }
            List<string> syncList = GetProfilesSynced();

            return syncList.Contains(profileCode);
        }

        public bool AddProfileSynced(string profileCode)
        {
            var list = new List<string>() { profileCode };
            return AddProfilesSynced(list);
        }

        /// <summary>
        /// Skips null, empty and already present codes. Because currentList grows inside the loop,
        /// repeats in the input are added once: stored "A" with input ["B","A","B"] becomes "A,B"
        /// and returns true. A null list returns false.
        /// </summary>
        public bool AddProfilesSynced(List<string> profileCodes)
        {
            if(profileCodes == null) { return false; }
            List<string> currentList = GetProfilesSynced();
            bool changed = false;

            foreach(string code in profileCodes)
            {
                if(!string.IsNullOrEmpty(code) && !currentList.Contains(code))
                {
                    currentList.Add(code);
                    changed = true;
                }
            }

            // The element is written only when a code was added, so an unchanged list leaves the
            // XML untouched.
            if(changed)
            {
                ProfilesSynced = string.Join(",", currentList);
            }

            return changed;
        }
    }
}
