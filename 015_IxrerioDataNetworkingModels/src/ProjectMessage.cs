/*
 * A smart-object message about one project, identified by its id, name and profile code. The
 * caller sets SmartObjectType through the constructor.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ProjectMessage : SmartObjectMessage
    {
        public ProjectMessage(int type) : base(type)
        {
        }

        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string ProfileCode { get; set; }
    }
}
