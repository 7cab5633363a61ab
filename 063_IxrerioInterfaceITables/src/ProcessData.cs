using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class describes a record in the Process table
    /// </summary>

    [Serializable()]
    [DataContract()]
    public class ProcessData : ProcessSelectionItem, ITableData
    {
        #region constructors

        /// <summary>
        /// Construct a Record
        /// </summary>
        public ProcessData() : base()
        {
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a Record that is a copy of the source
        /// </summary>
        public ProcessData(ProcessData peer)
        {            
            // This constructor does not chain to a base copy constructor, so all copying goes
            // through the virtual LoadFrom.
            LoadFrom(peer);
        }

        /// <summary>
        /// construct Data from advanced selection item member
        /// </summary>
        public ProcessData(ProcessSelectionItem item)
            : base(item)
        {
        }
        #endregion

        #region ITableData
        /// <summary>
        /// Copy into self, the values of item, if we can
        /// </summary>
        public virtual void LoadFrom(ITableData item)
        {
            base.LoadFrom(item);
            // Only the base fields are copied; this type adds no fields of its own, so a
            // non-ProcessData item returns early with the base values already loaded.
            var rec = item as ProcessData;
            if (rec == null)
                return;
        }
        #endregion
    }
}
