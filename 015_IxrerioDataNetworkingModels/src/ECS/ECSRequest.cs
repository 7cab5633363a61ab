/*
 * ECS request body carrying a list of ProjectMetadata entries, each a project code with its type.
 */
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using Jalterel.Core.Project;

namespace Ixrerio.Data.NetworkingModels.ECS
{
    public class ECSRequest
    {
        public List<ProjectMetadata> Projects { get; set; }
    }
}
