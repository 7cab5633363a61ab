/*
 * An HttpResponseMessage extended with a TotalRows count and the returned ProjectRecordInformation
 * collection.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace Ixrerio.Data.NetworkingModels
{
    public class ProjectResponseMessage : HttpResponseMessage
    {
        public int TotalRows { get; set; }
        public IEnumerable<ProjectRecordInformation> ProjectCollection { get; set; }
    }
}
