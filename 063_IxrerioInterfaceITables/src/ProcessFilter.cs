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
    public class ProcessFilter : InstanceOrXidFilter
    {
        #region public members

        [DataMember()]
        public List<string> Processes;
        #endregion

        #region constructors

        /// <summary>
        /// Construct a ProcessFilter
        /// </summary> 
        public ProcessFilter() : base()
        {
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a ProcessFilter that is a copy of the source
        /// </summary>
        public ProcessFilter(ProcessFilter peer)
            : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
        {
            // A null peer leaves Processes null, as the default constructor does.
            if (peer == null) return;
            // The list is copied so that the copy and the source never share one list; a null list
            // stays null.
            if (peer.Processes != null)
                Processes = new List<string>(peer.Processes);
        }

        /// <summary>
        /// constructor using advanced where columns
        /// </summary>
        public ProcessFilter(int? instance, long? xid, bool instanceOrXid, string process)
            : this(instance, xid, instanceOrXid, process == null ? null : new List<string>() { process })
        {
        }

        /// <summary>
        /// constructor using advanced where columns
        /// </summary>
        public ProcessFilter(int? instance, long? xid, bool instanceOrXid = false
            , List<string> processes = null
            ) : base(instance, xid, instanceOrXid)
        {
            // The list is stored as passed, not copied, so the caller and the filter share it.
            Processes = processes;
        }

        /// <summary>
        /// Construct a ProcessFilter by wrapping
        /// </summary>
        public override ITableFilter ConstructICopy()
        {
            var result = new ProcessFilter(this);
            return result;
        }
        #endregion

        public override object LeafValue
        {
            get { return GetLeafValue(Processes); }
            set { SetLeafValue(ref Processes, value as string); }
        }

        /// <summary>
        /// Gives one filter per process, or a single filter with a null list when there are no
        /// processes, so the result is never empty.
        /// </summary>
        public override List<ITableFilter> GetUniqueFilters()
        {
            var result = new List<ITableFilter>();
            if(Processes != null)
            {
                foreach(var process in Processes)
                {
                    result.Add(new ProcessFilter(Instance, Xid, InstanceOrXid, process));
                }
            }
            else
            {
                result.Add(new ProcessFilter(Instance, Xid, InstanceOrXid, (List<string>)null));
            }
            return result;
        }
    }
}
