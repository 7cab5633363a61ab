// Written for the build: the hub message that a program update was downloaded (041's instance page and 103's
// notifications presenter publish it after DesktopUpdateModel.DownloadUpdateAsync; 103 shows the update notice on it).
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;
using TinyMessenger;

namespace Ixrerio.MP.Proj.Model
{
    public class DesktopUpdateMessage : TinyMessageBase
    {
        public DownloadUpdateResult DownloadUpdateResult { get; }
        public List<VersionInformation> UpdateVersions { get; }

        public DesktopUpdateMessage(object sender, DownloadUpdateResult downloadUpdateResult, List<VersionInformation> updateVersions)
            : base(sender)
        {
            DownloadUpdateResult = downloadUpdateResult;
            UpdateVersions = updateVersions;
        }
    }
}
