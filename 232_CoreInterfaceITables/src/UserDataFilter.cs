/*
 * Filters user data by instance, xid and user code, plus optional lists of types and codes, where
 * a null list puts no value in the filter. The single-value constructors turn UserDataType.Unknown
 * and a null code into null lists. GetUniqueFilters splits one filter into one filter per
 * type-and-code pair. ConstructICopy copies through the peer constructor, which gives the copy its
 * own lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    #region UserDataFilter

    [DataContract, Serializable]
    public class UserDataFilter : InstanceOrXidUserFilter
    {
        #region Constructors

        public UserDataFilter() { }

        /// <summary>
        /// Null-conditional arguments let a null peer reach the base as a null instance, xid and
        /// user code with InstanceOrXid false, before the body returns.
        /// </summary>
        public UserDataFilter(UserDataFilter peer) : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false, peer?.UserCode)
        {
            if (peer == null)
            {
                return;
            }

            if (peer.Types != null)
            {
                this.Types = new List<UserDataType>(peer.Types);
            }

            if (peer.Codes != null)
            {
                this.Codes = new List<string>(peer.Codes);
            }
        }

        /// <summary>
        /// A code such as "A1" becomes the list ["A1"]; a null code becomes a null list rather than
        /// a list holding null.
        /// </summary>
        public UserDataFilter(int? instance, long? xid, bool instanceOrXid, string userCode, UserDataType type, string code) : this(instance, xid, instanceOrXid, userCode, type, code == null ? null : new List<string>(new []{ code }))
        {
        }

        public UserDataFilter(int? instance, long? xid, bool instanceOrXid, string userCode, UserDataType type, List<string> codes = null) : this(instance, xid, instanceOrXid, userCode, type == UserDataType.Unknown ? null : new List<UserDataType>(new[] { type }), codes)
        {
        }

        public UserDataFilter(int? instance, long? xid, bool instanceOrXid = false, string userCode = null, List<UserDataType> types = null, List<string> codes = null) : base(instance, xid, instanceOrXid, userCode)
        {
            this.Types = types;
            this.Codes = codes;
        }

        #endregion

        #region ITableFilter members

        public override ITableFilter ConstructICopy()
        {
            return new UserDataFilter(this);
        }

        #endregion

        #region IFilterBase members

        [DataMember]
        public List<UserDataType> Types;

        [DataMember]
        public List<string> Codes;

        public override object LeafValue
        {
            get
            {
                return InstanceFilter.GetLeafValue(this.Codes);
            }
            set
            {
                InstanceFilter.SetLeafValue(ref this.Codes, value as string);
            }
        }

        /// <summary>
        /// Example: types [T1, T2] with codes ["a", "b", "c"] give six filters. Null types with
        /// ["a"] give one filter with no type, and both lists null give one filter of base fields
        /// only. A non-null empty list yields no filters at all.
        /// </summary>
        public override List<ITableFilter> GetUniqueFilters()
        {
            List<ITableFilter> filters = new List<ITableFilter>();

            if (Types != null)
            {
                foreach (UserDataType type in Types)
                {
                    if (Codes != null)
                    {
                        foreach (string c in Codes)
                        {
                            filters.Add(new UserDataFilter(base.Instance, base.Xid, base.InstanceOrXid, base.UserCode, type, c));
                        }
                    }
                    else
                    {
                        // The casts pick the list overload; a bare null would be ambiguous between
                        // the string and list constructors.
                        filters.Add(new UserDataFilter(base.Instance, base.Xid, base.InstanceOrXid, base.UserCode, type, (List<string>)null));
                    }
                }
            }
            else
            {
                if (Codes != null)
                {
                    foreach (string c in Codes)
                    {
                        filters.Add(new UserDataFilter(base.Instance, base.Xid, base.InstanceOrXid, base.UserCode, UserDataType.Unknown, c));
                    }
                }
                else
                {
                    filters.Add(new UserDataFilter(base.Instance, base.Xid, base.InstanceOrXid, base.UserCode, (List<UserDataType>)null, (List<string>)null));
                }
            }

            return filters;
        }

        #endregion
    }
    #endregion
}
