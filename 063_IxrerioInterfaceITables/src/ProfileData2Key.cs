using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class represents the table key for the profile data table
    /// </summary> 
    [KnownType(typeof(ProfileDataData))]
    [KnownType(typeof(ProfileData2SelectionItem))]
    [Serializable()]
    [DataContract()]
    public class ProfileData2Key : InstanceXidProfileKey
    {
        #region constructors

        /// <summary>
        /// Construct an ProfileDataKey
        /// </summary>
        public ProfileData2Key() : base()
        {
        }

        /// <summary>
        /// Construct an ProfileDataKey
        /// </summary>
        public ProfileData2Key(ProfileData2Key peer)
        {
            LoadFrom(peer);
        }

        /// <summary>
        /// Construct a ProfileDataKey
        /// </summary>
        public ProfileData2Key(int instance, long xid, string profile, ProfileDataType type, string code) : base(instance, xid, profile)
        {
            Type = type;
            this._code = code;
        }
        #endregion

        #region instance data
        /// <summary>
        /// an enum defining the data type
        /// </summary> 
        [DataMember()]
        public ProfileDataType Type { get; set; }
        private string _code;

        /// <summary>
        /// the key that defines the data
        /// </summary> 
        [DataMember()]
        virtual public string Code { get { return _code; } set { _code = value; } }
        #endregion

        public override object LeafValue
        {
            get{ return Code; }
            set{ Code = value as string; }
        }

        /// <summary>
        /// Returns the fully qualified type name of this instance.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> containing a fully qualified type name.</returns>
        public override string ToString()
        {
            // Writes the type by its Key and then the code, for example "base|T|C".
            return string.Format("{0}|{1}|{2}", base.ToString(), Type.Key, Code);
        }
 
        /// <summary>
        /// Compare (case sensitive) this key to another to allow sorting
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            var result = base.Compare(other, fields, comparisonType);
            if (result != 0)
                return result;
            var otherKey = other as ProfileData2Key;
            if (otherKey == null)
                return 1;
            // Profile data type comes before the code in the sort order.
            result = ProfileDataType.Compare(Type, otherKey.Type);
            if (result != 0)
                return result;
            result = string.Compare(Code, otherKey.Code, comparisonType);
            if (result != 0)
                return result;
            return result;
        }

        /// <summary>
        /// Copies value to self. Can be used to cast an ITableKey
        /// to the appropriate object
        /// </summary>
        public override void LoadFrom(ITableKey key)
        {
            base.LoadFrom(key);
            var peer = key as ProfileData2Key;
            if (peer == null)
                return;
            Type = peer.Type;
            Code = peer.Code;
        }

        /// <summary>
        /// Create a where clause using the values of the key
        /// </summary> 
        public override ITableFilter ToFilter()
        {
            // Exact-match filter for a single type and code within the profile.
            return new ProfileDataFilter(Instance, Xid, false, Profile, Type, Code);
        }
    }
}
