/*
 * Progress message: the float Content is the progress value, read back through Progress, while the
 * project code, profile code and GUID sit in settable properties. EnablePausePlay defaults to true
 * when the caller leaves it out.
 */
using System;
using TinyMessenger;

namespace Shared.Messages
{
    public class ProjectProcessMessage : GenericTinyMessage<float>
    {
        public string ProjectGuid { get; set; }
        public string ProjectCode { get; set; }
        public string ProfileCode { get; set; }
        public float Progress { get { return this.Content; } }
        public bool EnablePausePlay { get; set; }

        public ProjectProcessMessage(object sender, string projectCode, string profileCode, string projectGuid, float progress, bool enablePausePlay = true) : 
            base(sender, progress)
        {
            EnablePausePlay = enablePausePlay;
            ProjectCode = projectCode;
            ProfileCode = profileCode;
            ProjectGuid = projectGuid;
        }
    }
}
