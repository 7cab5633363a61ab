/*
 * Base for TinyMessenger messages about one project: the project code travels as the message
 * Content, with the profile code beside it.
 */
using TinyMessenger;

namespace Shared.Messages
{
    public abstract class BaseProjectMessage : GenericTinyMessage<string>
    {
        protected BaseProjectMessage(object sender, string projectCode, string profileCode)
            : base(sender, projectCode)
        {
            ProfileCode = profileCode;
        }

        /// <summary>
        /// Reads Content, so it returns the projectCode given to the constructor.
        /// </summary>
        public string ProjectCode
        {
            get { return this.Content; }
        }

        public string ProfileCode { get; set; }
    }
}
