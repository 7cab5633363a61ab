using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class represents the table key for the reminders table
    /// </summary>

    [KnownType(typeof(ReminderSelectionItem))]
    [KnownType(typeof(ReminderData))]
    [Serializable()]
    [DataContract()]
    public class ReminderKey : InstanceXidKey
    {
        #region constructors

        /// <summary>
        /// Construct an ReminderKey
        /// </summary>
        public ReminderKey() : base()
        {
        }

        /// <summary>
        /// Construct an ReminderKey
        /// </summary>
        public ReminderKey(ReminderKey peer)
        {
            LoadFrom(peer);
        }

        /// <summary>
        /// Construct a ReminderKey
        /// </summary>
        public ReminderKey(int instance, long xid, XWDateTime key) : base(instance, xid)
        {
            this._key = key;
        }
        #endregion

        #region instance data
        private XWDateTime _key;

        /// <summary>
        /// the date and time of the reminder
        /// </summary> 
        [DataMember()]
        virtual public XWDateTime Key { get { return _key; } set { _key = value; } }
        #endregion

        public override object LeafValue
        {
            get{ return Key; }
            set{ Key = value as XWDateTime; }
        }

        /// <summary>
        /// Returns the fully qualified type name of this instance.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> containing a fully qualified type name.</returns>
        public override string ToString()
        {
            // The reminder time is written in database form after the base key text.
            return string.Format("{0}|{1}", base.ToString(), XWDateTime.ToDb(Key));
        }
 
        /// <summary>
        /// Compare (case sensitive) this key to another to allow sorting
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            var result = base.Compare(other, fields, comparisonType);
            if (result != 0)
                return result;
            var otherKey = other as ReminderKey;
            if (otherKey == null)
                return 1;
            // Key is called on directly, so a null key here throws; compare only keys that have a
            // time set.
            result = Key.CompareTo(otherKey.Key);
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
            var peer = key as ReminderKey;
            if (peer == null)
                return;
            Key = peer.Key;
        }

        /// <summary>
        /// Create a where clause using the values of the key
        /// </summary> 
        public override ITableFilter ToFilter()
        {
            // An exact-match filter: LessThanOrEqualTo false, instanceOrXid false.
            return new ReminderFilter(Instance, Xid, false, Key, false);
        }
    }
}
