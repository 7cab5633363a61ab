namespace Core.Interface.ITables
{
    using System.Runtime.Serialization;

    [DataContract]
    public class UserDataObject
    {
        #region Data Members

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public byte[] Doc { get; set; }

        [DataMember]
        public bool Result { get; set; }

        /// <summary>
        /// Caller-supplied text stored alongside the doc. It can be compared to detect a
        /// conflicting save from another machine.
        /// </summary>
        [DataMember]
        public string Description { get; set; } // Embedded information. Useful to guard against concurrency issues when a user logs on multiple machines.

        #endregion
    }
}
