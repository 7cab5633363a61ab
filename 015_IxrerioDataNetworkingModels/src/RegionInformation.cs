/*
 * Ties a Region to an EnvironmentType, with an Enabled flag and a list of instance ids to exclude.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data.NetworkingModels
{
    public class RegionInformation
    {
        public Region Region { get; set; }
        public EnvironmentType EnvironmentType { get; set; }
        public bool Enabled { get; set; }
        public List<int> InstancesToExclude { get; set; }
    }
}
