using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class represents the table key for all instantce+xid+process tables
    /// </summary>

    [KnownType(typeof(ProcessSelectionItem))]
    [KnownType(typeof(ProcessData))]
    [KnownType(typeof(ProcessRecord))]
    [KnownType(typeof(ProcessActivityKey))]
    [KnownType(typeof(ProcessActivitySelectionItem))]
    [KnownType(typeof(ProcessActivityData))]
    [KnownType(typeof(ProcessActivityRecord))]
    [Serializable()]
    [DataContract()]
    public class ProcessKey : InstanceXidKey
    {
        #region constructors

        /// <summary>
        /// Construct an ProcessKey
        /// </summary>
        public ProcessKey() : base()
        {
        }

        /// <summary>
        /// Construct an ProcessKey
        /// </summary>
        public ProcessKey(ProcessKey peer)
        {
            // With no base call, the base is default-constructed first and then LoadFrom fills
            // both base and Process from the peer.
            LoadFrom(peer);
        }

        /// <summary>
        /// Construct a ProcessKey
        /// </summary>
        public ProcessKey(int instance, long xid, string process) : base(instance, xid)
        {
            this._process = process;
        }
        #endregion

        #region instance data
        private string _process;

        /// <summary>
        /// the name of the process these activities are part of
        /// </summary> 
        [DataMember()]
        virtual public string Process { get { return _process; } set { _process = value; } }
        #endregion

        public override object LeafValue
        {
            get{ return Process; }
            set{ Process = value as string; }
        }

        /// <summary>
        /// Returns the fully qualified type name of this instance.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> containing a fully qualified type name.</returns>
        public override string ToString()
        {
            // Shows the base key text followed by the process, for example "base|Estimate" when
            // Process is "Estimate".
            return string.Format("{0}|{1}", base.ToString(), Process);
        }
 
        /// <summary>
        /// Compare (case sensitive) this key to another to allow sorting
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            var result = base.Compare(other, fields, comparisonType);
            if (result != 0)
                return result;
            // This is reached only when the base fields are equal; a key of another type then
            // sorts after, returning 1.
            var otherKey = other as ProcessKey;
            if (otherKey == null)
                return 1;
            // Ordinal by default, so the comparison is case-sensitive unless the caller passes
            // another StringComparison.
            result = string.Compare(Process, otherKey.Process, comparisonType);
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
            var peer = key as ProcessKey;
            if (peer == null)
                return;
            Process = peer.Process;
        }

        /// <summary>
        /// Create a where clause using the values of the key
        /// </summary> 
        public override ITableFilter ToFilter()
        {
            // Produces an exact-match filter (instanceOrXid false) for the single process of this
            // key.
            return new ProcessFilter(Instance, Xid, false, Process);
        }
    }
}
