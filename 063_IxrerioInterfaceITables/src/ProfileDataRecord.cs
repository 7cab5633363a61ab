using System;
using System.Runtime.Serialization;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Full size profile data record
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class ProfileDataRecord : ProfileDataSelectionItem
    {
        #region instance data
        /// <summary>
        /// the bytes of a 2 zip file of the profile data
        /// </summary>
        [DataMember()]
        public byte[] Bytes { get; set; }
        #endregion
    }
}
