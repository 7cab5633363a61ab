using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class describes an Ixrerio Instructions.Reminder record
    /// </summary>

    [Serializable()]
    [DataContract()]
    public class ReminderData : ReminderSelectionItem, ITableData
    {
        #region constructors

        /// <summary>
        /// Construct a Record
        /// </summary>
        public ReminderData() : base()
        {
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a Record that is a copy of the source
        /// </summary>
        public ReminderData(ReminderData peer)
        {            
            // Copying goes through the virtual LoadFrom, not through a base copy constructor.
            LoadFrom(peer);
        }

        /// <summary>
        /// construct Data from advanced selection item member
        /// </summary>
        public ReminderData(ReminderSelectionItem item)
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
            // Only base fields are copied; this type adds no fields of its own.
            var rec = item as ReminderData;
            if (rec == null)
                return;
        }
        #endregion
    }
}
