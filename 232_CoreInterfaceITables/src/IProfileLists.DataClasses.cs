/*
 * Defines the profile list table types: a key that adds a list type and code to the inherited
 * instance, xid and profile fields, a data class with no fields of its own, and a filter over
 * those fields. Keys become exact-match filters through ToFilter. GetUniqueFilters splits a filter
 * with several types or codes into one filter per type and code pair, each keeping the instance,
 * xid and profile criteria.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Adds no fields, so copying and loading pass straight through to the selection item base.
    /// </summary>
    public class ProfileListData : ProfileListSelectionItem, ITableData
    {
        public ProfileListData() { }
        /// <summary>
        /// Copies through LoadFrom rather than the base copy constructor.
        /// </summary>
        public ProfileListData(ProfileListData peer)
        {
            LoadFrom(peer);
        }

        public ProfileListData(ProfileListSelectionItem item) : base(item){}
        
        public virtual void LoadFrom(ITableData item)
        {
            base.LoadFrom(item);
            var peer = item as ProfileListData;
        }
    }

    /// <summary>
    /// Key ordered by the inherited instance, xid and profile, then Type, then Code; KnownType lets
    /// serialization carry the data and selection types in its place.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(ProfileListData))]
    [KnownType(typeof(ProfileListSelectionItem))]
    public class ProfileListKey : InstanceXidProfileKey
    {
        private string _code;
        [DataMember]
        public ProfileListType Type { get; set; }

        public ProfileListKey() { }
        public ProfileListKey(ProfileListKey peer)
        {
            LoadFrom(peer);
        }
        
        /// <summary>
        /// Sets the backing field directly; the Code property returns the same value.
        /// </summary>
        public ProfileListKey(int instance, long xid, string profile, ProfileListType type, string code) : base(instance, xid, profile)
        {
            Type = type;
            _code = code;
        }

        [DataMember]
        public virtual string Code { get => _code; set => _code = value; }

        /// <summary>
        /// Code is the leaf; assigning a value that is not a string sets it to null.
        /// </summary>
        public override object LeafValue { set => Code = value as string; get => Code; }

        public override string ToString()
        {
            return $"{base.ToString()}|{Type}|{Code}";
        }

        /// <summary>
        /// An other that ties on the base fields but is not a ProfileListKey compares greater (1).
        /// Code is compared with the caller's string comparison, ordinal by default.
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, System.StringComparison comparisonType = System.StringComparison.Ordinal)
        {
            int r = base.Compare(other, fields, comparisonType);
            if (r != 0)
                return r;
            var o = other as ProfileListKey;
            if (o == null)
                return 1;
            r = Type.CompareTo(o.Type);
            if (r != 0)
                return r;
            return string.Compare(Code, o.Code, comparisonType);
        }

        /// <summary>
        /// Type and Code are copied only from a ProfileListKey.
        /// </summary>
        public override void LoadFrom(ITableKey key)
        {
            base.LoadFrom(key);
            var k = key as ProfileListKey;
            if (k == null)
                return;
            Type = k.Type;
            Code = k.Code;
        }

        /// <summary>
        /// Builds a filter with instanceOrXid false; an Unknown type or null code ends up as a null
        /// list in the filter.
        /// </summary>
        public override ITableFilter ToFilter()
        {
            return new ProfileListFilter(Instance, Xid, false, Profile, Type, Code);
        }
    }


    /// <summary>
    /// Filter over profile lists: the inherited instance, xid and profile criteria plus optional
    /// lists of types and codes.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ProfileListFilter : InstanceOrXidProfileFilter
    {
        [DataMember]
        public List<ProfileListType> Types;

        [DataMember]
        public List<string> Codes;

        public ProfileListFilter() { }

        /// <summary>
        /// Copies both lists into new instances; the profile is carried through the base
        /// constructor.
        /// </summary>
        public ProfileListFilter(ProfileListFilter peer) : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false, peer?.Profile)
        {
            if (peer == null)
                return;

            if (peer.Types != null)
                Types = new List<ProfileListType>(peer.Types);
            if (peer.Codes != null)
                Codes = new List<string>(peer.Codes);
        }

        /// <summary>
        /// A null code becomes a null Codes list, not a list holding null.
        /// </summary>
        public ProfileListFilter(int? instance, long? xid, bool instanceOrXid, string profile, ProfileListType type, string code)
            : this(instance, xid, instanceOrXid, profile, type, code == null ? null : new List<string> {code})
        { }

        /// <summary>
        /// ProfileListType.Unknown becomes a null Types list.
        /// </summary>
        public ProfileListFilter(int? instance, long? xid, bool instanceOrXid, string profile, ProfileListType type,
            List<string> codes = null)
            : this(instance, xid, instanceOrXid, profile,
                type == ProfileListType.Unknown ? null : new List<ProfileListType> {type}, codes)
        { }

        /// <summary>
        /// Lists are stored by reference, without copying.
        /// </summary>
        public ProfileListFilter(int? instance, long? xid, bool instanceOrXid = false, string profile = null, List<ProfileListType> types = null, List<string> codes = null)
            : base(instance, xid, instanceOrXid, profile)
        {
            Types = types;
            Codes = codes;
        }

        public override ITableFilter ConstructICopy()
        {
            return new ProfileListFilter(this);
        }

        public override object LeafValue { set => InstanceFilter.SetLeafValue(ref Codes, value as string); get => InstanceFilter.GetLeafValue(Codes); }

        /// <summary>
        /// Splits the filter the same way as the instance-data filter, copying Profile into each
        /// result. Example: Types [A] and Codes [x, y] give (A,x) and (A,y). A non-null but empty
        /// list yields no filters, and both lists null yield one filter.
        /// </summary>
        public override List<ITableFilter> GetUniqueFilters()
        {
            var uniqueFilters = new List<ITableFilter>();
            if (Types != null)
            {
                foreach (ProfileListType type in Types)
                {
                    if (Codes != null)
                    {
                        foreach (string id in Codes)
                        {
                            uniqueFilters.Add(new ProfileListFilter(Instance, Xid, InstanceOrXid, Profile, type, id));
                        }
                    }
                    else
                    {
                        // The cast selects the list overload so Codes stays null.
                        uniqueFilters.Add(new ProfileListFilter(Instance, Xid, InstanceOrXid, Profile, type, (List<string>)null));
                    }
                }
            }
            else if (Codes != null)
            {
                foreach (string id in Codes)
                {
                    // Unknown maps to a null Types list, so these filters restrict by code only.
                    uniqueFilters.Add(new ProfileListFilter(Instance, Xid, InstanceOrXid, Profile, ProfileListType.Unknown, id));
                }
            }
            else
            {
                uniqueFilters.Add(new ProfileListFilter(Instance, Xid, InstanceOrXid, Profile, null, null));
            }

            return uniqueFilters;
        }
    }
}
