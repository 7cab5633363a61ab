using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
    /// <summary>
    /// A specific type of internal lock in Shared_Locks!
    /// Only useful with CORE SQL.
    /// 
    /// Not exactly an ISelectorItem but follows the general idea
    /// </summary>
    [DataContract]
    public class SharedLocksSelectionItem
    {
        #region ITable_fields

        /// <summary>
        /// Application code as an int rather than ApplicationEnum.
        /// </summary>
        [DataMember]
        public int Application { get; set; }

        /// <summary>
        /// Name of the computer holding the lock.
        /// </summary>
        [DataMember]
        public string Computer { get; set; }

        #endregion //ITable_fields
    }

    /// <summary>
    /// Represents commonly-known SharedLock Objects.
    /// </summary>
    public class SharedLockObjects
    {
        /// <summary>
        /// An object as the result of executing InitLockAccess within DBInfoSQL.
        /// </summary>
        public const string SHARED_INSTANCE_DATA = "SID";

        /// <summary>
        /// An object as the result of executing InitLockAccess within DBInfoSQL.
        /// </summary>
        public const string SUITE = "STE";

        /// <summary>
        /// An object as the result of executing InitLockAccess within DBInfoSQL.
        /// </summary>
        public const string XNET_CONNECT = "XNT";

        /// <summary>
        /// An object as the result of successfully executing TryAcquireCARESLock within CoreIndex.
        /// </summary>
        public const string IN_USE = "USE";

        /// <summary>
        /// An object as the result of successfully executing InitLogin.
        /// </summary>
        public const string LOGIN = "LOG";

        /// <summary>
        /// An object as the result of successfully executing XNetConnect.
        /// </summary>
        public const string CONNECTED = "XNET_CONNECT";
    }
}
