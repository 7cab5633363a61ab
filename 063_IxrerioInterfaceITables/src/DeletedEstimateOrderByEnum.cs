using System.Runtime.Serialization;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Sort order for deleted estimates.
    /// </summary>
    [DataContract]
    public enum DeletedEstimateOrderByEnum
    {
        /// <summary>
        /// The only sort order; zero keeps it as the default value.
        /// </summary>
        [EnumMember]
        Timestamp = 0
    }
}
