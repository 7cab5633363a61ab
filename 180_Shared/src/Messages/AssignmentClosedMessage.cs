namespace Shared.Messages
{
    //Used to signal that we should remove a project from our open assignments.
    public class AssignmentClosedMessage : BaseProjectMessage
    {
        /// <summary>
        /// The project code is carried as the message content.
        /// </summary>
        public AssignmentClosedMessage(object sender, string projectCode, string profileCode) :
            base(sender, projectCode, profileCode) { }
    }
}
