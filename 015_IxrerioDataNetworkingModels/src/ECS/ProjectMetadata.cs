/*
 * Pairs a project code with its Jalterel ProjectType; ECSRequest sends a list of these.
 */
using Newtonsoft.Json.Serialization;
using Jalterel.Core.Project;

namespace Ixrerio.Data.NetworkingModels.ECS
{
    public class ProjectMetadata
    {
        public string ProjectCode { get; set; }
        public ProjectType ProjectType { get; set; }
    }
}
