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
        // The selection item has only its all-fields constructor; a new record starts with every field null.
        public ProfileDataRecord()
            : base(null, null, null, null)
        {
        }

        #region instance data
        /// <summary>
        /// the bytes of a 2 zip file of the profile data
        /// </summary>
        [DataMember()]
        public byte[] Bytes { get; set; }
        #endregion
    }
}
