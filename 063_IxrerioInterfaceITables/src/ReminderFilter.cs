using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class describes an Ixrerio where clause
    /// </summary>

    [Serializable()]
    [DataContract()]
    public class ReminderFilter : InstanceOrXidFilter
    {
        #region public members

        [DataMember()]
        public XWDateTime Key;

        [DataMember()]
        public Boolean LessThanOrEqualTo;
        #endregion

        #region constructors

        /// <summary>
        /// Construct a ReminderFilter
        /// </summary> 
        public ReminderFilter() : base()
        {
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a ReminderFilter that is a copy of the source
        /// </summary>
        public ReminderFilter(ReminderFilter peer)
            : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
        {
            if (peer == null) return;
            // The key is assigned by reference, so the copy and the peer share the same XWDateTime
            // object.
            Key = peer.Key;
            LessThanOrEqualTo = peer.LessThanOrEqualTo;
        }

        /// <summary>
        /// constructor using advanced where columns
        /// </summary>
        public ReminderFilter(int? instance, long? xid, bool instanceOrXid
            , XWDateTime key = null
            , Boolean lessThanOrEqualTo = false
            ) : base(instance, xid, instanceOrXid)
        {
            Key = key;
            LessThanOrEqualTo = lessThanOrEqualTo;
        }

        /// <summary>
        /// Construct a ReminderFilter by wrapping
        /// </summary>
        public override ITableFilter ConstructICopy()
        {
            var result = new ReminderFilter(this);
            return result;
        }
        #endregion

        public override object LeafValue
        {
            get { return Key; }
            // A value that is not an XWDateTime sets Key to null.
            set { Key = value as XWDateTime; }
        }

        public override List<ITableFilter> GetUniqueFilters()
        {
            var result = new List<ITableFilter>();
            // Returns this filter itself, not a copy, so changes made through the list also change
            // the original.
            result.Add(this);
            return result;
        }
    }
}
