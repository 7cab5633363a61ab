/*
 * Describes a program version: the current and target versions as text, a file name, a build
 * number, timestamps, a Mandatory flag, a release notes link and the RegionInformation it applies
 * to.
 */
using System;

namespace Ixrerio.Data.NetworkingModels
{
    public class VersionInformation
    {
        public string CurrentVersion { get; set; }
        public string TargetVersion { get; set; }
        public string FileName { get; set; }
        public int BuildNumber { get; set; }

        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
        public bool Mandatory { get; set; }

        public RegionInformation RegionInformation { get; set; }

        public string ReleaseNotesUrl { get; set; }
    }
}
