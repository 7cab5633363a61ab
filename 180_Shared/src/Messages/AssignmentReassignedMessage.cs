namespace Shared.Messages
{
    //Used to signal that we should update an open project to a specific instance.
    public class AssignmentReassignedMessage : BaseProjectMessage
    {
        /// <summary>
        /// Carries the project GUID and instance number the open project should switch to.
        /// </summary>
        public AssignmentReassignedMessage(object sender, string projectCode, string profileCode, string projectGUID, int instance) :
            base(sender, projectCode, profileCode)
        {
            ProjectGUID = projectGUID;
            Instance = instance;
        }

        public string ProjectGUID { get; }
        public int Instance { get; }
    }
}
