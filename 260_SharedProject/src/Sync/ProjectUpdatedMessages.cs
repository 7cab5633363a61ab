using Shared.IoC;
using Shared.Messages;
using TinyMessenger;
using Ixrerio.Interface.ITables;

namespace Shared.Project.Sync
{
    /// <summary>
    /// InsuredName is not set by the constructor and stays null unless assigned before publishing.
    /// </summary>
    public class ProjectUpdatedMessage : BaseProjectMessage
    {
        public ProjectUpdatedMessage(object sender, EstimateKeyPlus estKey) : base(sender, estKey)
        {

        }

        public string InsuredName { get; set; }
    }

    /// <summary>
    /// Keyed by the original estimate key, so subscribers can match the estimate by its old guid.
    /// The replacement document travels as raw bytes.
    /// </summary>
    public class ProjectUpdatedWithNewGuidMessage : GenericTinyMessage<EstimateKeyPlus>
    {
        public byte[] NewEstimateData { get; private set; }
        
        public int? InstanceId { get; private set; }

        public string UserCode { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sender">A sender which publishes this message</param>
        /// <param name="originalEstKey">Estimate key of original estimate identified by original guid and instance</param>
        /// <param name="newEstimateData">Contains estimate document with new guid, new instance and preserved claim user code</param>
        /// <param name="instanceId">New instance of an estimate - useful when original guid and instance ids changes</param>
        /// <param name="userCode">Last insured name of an estimate with suffix in case of user identification change</param>
        public ProjectUpdatedWithNewGuidMessage(object sender, EstimateKeyPlus originalEstKey, byte[] newEstimateData, int? instanceId = null, string userCode = null) : base(sender, originalEstKey)
        {
            // The array reference is stored as given, so changing the array after publishing
            // changes what subscribers read.
            NewEstimateData = newEstimateData;
            InstanceId = instanceId;
            // InstanceId and UserCode are null when the publisher omits them. Subscribers need to
            // handle both cases.
            UserCode = userCode;
        }
    }
    
    /// <summary>
    /// A message published when an estimate XML document has changed but no new guid and instance has been created
    /// </summary>
    public class ProjectUpdatedWithNewCodeMessage : GenericTinyMessage<EstimateKeyPlus>
    {
        /// <summary>
        /// This has the same shape as ProjectUpdatedWithNewGuidMessage. Subscribers tell the two
        /// cases apart only by the message type.
        /// </summary>
        public byte[] NewEstimateData { get; private set; }
        
        public int? InstanceId { get; private set; }

        public string UserCode { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sender">A sender which publishes this message</param>
        /// <param name="originalEstKey">Estimate key of original estimate identified by original guid</param>
        /// <param name="newEstimateData">Contains estimate document with the same guid, new instance and changed claim user code</param>
        /// <param name="instanceId">Currently same instance as original estimate key</param>
        /// <param name="userCode">Last insured name of an estimate with suffix in case of user identification change</param>
        public ProjectUpdatedWithNewCodeMessage(object sender, EstimateKeyPlus originalEstKey, byte[] newEstimateData, int? instanceId = null, string userCode = null) : base(sender, originalEstKey)
        {
            NewEstimateData = newEstimateData;
            InstanceId = instanceId;
            UserCode = userCode;
        }
    }
}
