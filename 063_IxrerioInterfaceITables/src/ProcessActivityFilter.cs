using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using System.Collections.Generic;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class describes an Ixrerio Instructions.Process and Instructions.Activity where clause
    /// </summary>

    [Serializable()]
    [DataContract()]
    public class ProcessActivityFilter : InstanceOrXidFilter
    {
        #region public members

        [DataMember()]
        public string Process;

        [DataMember()]
        public List<string> Activities;
        #endregion

        #region constructors

        /// <summary>
        /// Construct a ProcessActivityFilter
        /// </summary> 
        public ProcessActivityFilter() : base()
        {
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a ProcessActivityFilter that is a copy of the source
        /// </summary>
        public ProcessActivityFilter(ProcessActivityFilter peer)
            : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
        {
            // A null peer leaves every field unset, so copying null gives the same result as the
            // default constructor.
            if (peer == null) return;
            Process = peer.Process;
            // The list is copied so that changing the copy's activities never changes the source
            // filter; a null list stays null.
            if (peer.Activities != null)
                Activities = new List<string>(peer.Activities);
        }

        /// <summary>
        /// constructor using advanced where columns
        /// </summary>
        public ProcessActivityFilter(int? instance, long? xid, bool instanceOrXid, string process, string activity)
            : this(instance, xid, instanceOrXid, process, activity == null ? null : new List<string>() { activity })
        {
        }

        /// <summary>
        /// constructor using advanced where columns
        /// </summary>
        public ProcessActivityFilter(int? instance, long? xid, bool instanceOrXid = false, string process = null
            , List<string> activities = null
            ) : base(instance, xid, instanceOrXid)
        {
            Process = process;
            // The list is stored as passed, not copied, so the caller and the filter share it.
            Activities = activities;
        }

        /// <summary>
        /// Construct a ProcessActivityFilter by wrapping
        /// </summary>
        public override ITableFilter ConstructICopy()
        {
            var result = new ProcessActivityFilter(this);
            return result;
        }
        #endregion

        public override object LeafValue
        {
            // The activity list is the leaf of this filter, so a caller setting a single value
            // narrows it to one activity.
            get { return GetLeafValue(Activities); }
            set { SetLeafValue(ref Activities, value as string); }
        }

        /// <summary>
        /// Splits the filter into one filter per activity, each keeping the same instance, xid and
        /// process; two activities such as "A" and "B" give two filters.
        /// </summary>
        public override List<ITableFilter> GetUniqueFilters()
        {
            var result = new List<ITableFilter>();
            if(Activities != null)
            {
                foreach(var activity in Activities)
                {
                    result.Add(new ProcessActivityFilter(Instance, Xid, InstanceOrXid, Process, activity));
                }
            }
            else
            {
                // With no activity list, one filter is still returned, so the caller always gets
                // at least one entry.
                result.Add(new ProcessActivityFilter(Instance, Xid, InstanceOrXid, Process, (List<string>)null));
            }
            return result;
        }
    }
}
