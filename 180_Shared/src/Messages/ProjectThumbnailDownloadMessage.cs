/*
 * Project message that adds nothing to BaseProjectMessage, so subscribers tell it apart by its
 * type alone.
 */
namespace Shared.Messages
{
    public class ProjectThumbnailDownloadMessage : BaseProjectMessage
    {
        public ProjectThumbnailDownloadMessage(object sender, string projectCode, string profileCode) :
            base (sender, projectCode, profileCode)
        {
        }
    }
}
