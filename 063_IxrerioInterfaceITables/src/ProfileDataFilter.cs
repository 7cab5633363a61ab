/*
 * Builds a where clause for profile data on top of the instance, xid and profile filter, with
 * optional lists of Types and Codes. The single-value constructors wrap a non-null value in a
 * one-element list, and a null value leaves that list null. GetUniqueFilters splits a filter into
 * one filter per type and code pair. The copy constructor rebuilds both lists rather than sharing
 * them.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using System.Collections.Generic;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class describes an Ixrerio where clause
    /// </summary>

    [Serializable()]
    [DataContract()]
    public class ProfileDataFilter : InstanceOrXidProfileFilter
    {
        #region public members
        [DataMember()]
        public List<ProfileDataType> Types;
        [DataMember()]
        public List<string> Codes;
        #endregion

        #region constructors

        /// <summary>
        /// Construct a ProfileDataFilter
        /// </summary> 
        public ProfileDataFilter() : base()
        {
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a ProfileDataFilter that is a copy of the source
        /// </summary>
        public ProfileDataFilter(ProfileDataFilter peer)
            : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false, peer?.Profile)
        {
            // A null peer still yields a filter: the base gets null instance, xid and profile, and
            // InstanceOrXid is false.
            if (peer == null) return;
            // Each list is rebuilt, so adding or removing entries on the copy leaves the peer's
            // lists unchanged.
            if (peer.Types != null)
                Types = new List<ProfileDataType>(peer.Types);
            if (peer.Codes != null)
                Codes = new List<string>(peer.Codes);
        }

        /// <summary>
        /// constructor using an ixrerio profile
        /// </summary> 
        public ProfileDataFilter(int? instance, long? xid, bool instanceOrXid, string profile, ProfileDataType type, string code)
            : this(instance, xid, instanceOrXid, profile, type, code == null ? null : new List<string>() { code })
        {
        }

        /// <summary>
        /// constructor using an ixrerio profile
        /// </summary> 
        public ProfileDataFilter(int? instance, long? xid, bool instanceOrXid, string profile, ProfileDataType type, List<string> codes = null)
            : this(instance, xid, instanceOrXid, profile, type == null ? null : new List<ProfileDataType> { type }, codes)
        {
        }

        /// <summary>
        /// constructor using an ixrerio profile
        /// </summary> 
        public ProfileDataFilter(int? instance, long? xid, bool instanceOrXid = false, string profile = null
            , List<ProfileDataType> types = null
            , List<string> codes = null
            ) : base(instance, xid, instanceOrXid, profile)
        {
            // Lists passed in are stored as given, so the caller and this filter share them.
            Types = types;
            Codes = codes;
        }

        /// <summary>
        /// Construct a ProfileDataFilter by wrapping
        /// </summary>
        public override ITableFilter ConstructICopy()
        {
            var result = new ProfileDataFilter(this);
            return result;
        }
        #endregion

        public override object LeafValue
        {
            // LeafValue reads and writes only Codes; Types is never touched here.
            get { return GetLeafValue(Codes); }
            set { SetLeafValue(ref Codes, value as string); }
        }

        /// <summary>
        /// Expands the filter into the cross product of Types and Codes. For example, Types [A, B]
        /// and Codes [x, y, z] give six filters, each holding one type and one code. Types null and
        /// Codes [x, y] give two filters with no type. Both null give one filter. A non-null but
        /// empty Types list gives no filters at all.
        /// </summary>
        public override List<ITableFilter> GetUniqueFilters()
        {
            var result = new List<ITableFilter>();
            if(Types != null)
            {
                foreach(var t in Types)
                {
                    if(Codes != null)
                    {
                        foreach(var c in Codes)
                        {
                            result.Add(new ProfileDataFilter(Instance, Xid, InstanceOrXid, Profile, t, c));
                        }
                    }
                    else
                    {
                        // The cast selects the overload that takes a code list, so Codes stays
                        // null.
                        result.Add(new ProfileDataFilter(Instance, Xid, InstanceOrXid, Profile, t, (List<string>)null));
                    }

                }
            }
            else if(Codes != null)
            {
                foreach(var c in Codes)
                {
                    // The null cast selects the single-type overload, whose null check leaves
                    // Types null.
                    result.Add(new ProfileDataFilter(Instance, Xid, InstanceOrXid, Profile, (ProfileDataType)null, c));
                }
            }
            else
            {
                result.Add(new ProfileDataFilter(Instance, Xid, InstanceOrXid, Profile, (List<ProfileDataType>)null, (List<string>)null));
            }
            return result;
        }
    }
}
