using System;

namespace Ixrerio.Data
{
    /// <summary>
    /// A lookup reason for Ixrerio.Data.ReasonDoc
    /// </summary>
    public class Reason
    {
        /// <summary>
        /// Gets the unique identifier
        /// </summary>
        public Int32 ID { get; }

        /// <summary>
        /// Gets the description
        /// </summary>
        public String Description { get; }

        /// <summary>
        /// Gets the old reason type.
        /// </summary>
        public Int32 OldReasonType { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Reason" /> class.
        /// </summary>
        /// <param name="id">The ID</param>
        /// <param name="description">The description</param>
        /// <param name="oldReasonType">The old reason type</param>
        public Reason(Int32 id, String description, Int32 oldReasonType)
        {
            ID = id;
            Description = description;
            OldReasonType = oldReasonType;
        }
    }
}
