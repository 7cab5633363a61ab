using Ixrerio.Data.ClaimDoc;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public class SysSettingsRecord
    {
        public ActivitiesDoc                            Activities { get; set; }       // Deserialized Activities data.
        public XWDateTime                               NextRemind { get; set; }       // Date of next reminder for the user.
        /// <summary>
        /// Service pack requests default to on, so a new record asks for them unless it is switched
        /// off explicitly.
        /// </summary>
        private bool                                    _requestServicePacks = true;
        public bool RequestServicePacks
        {
            get { return _requestServicePacks;  }
            set { _requestServicePacks = value; }
        }
    }

    /// <summary>
    /// The wire form keeps the activities as serialized bytes, while SysSettingsRecord holds them
    /// deserialized.
    /// </summary>
    public class SysSettingsRecordDataTransferObject
    {
        [NotNull]
        public byte[] ActivitiesDoc { get; set; }       // Serialized Activities data.
        [NotNull]
        public XWDateTime NextRemind { get; set; }       // Date of next reminder for the user.
        public bool                RequestServicePacks { get; set; }
    }

}
