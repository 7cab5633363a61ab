/*
 * A response carrying a project's raw ProjectEstData bytes together with its code, client name,
 * status, checkout user and last sync time, on top of BaseResponse.
 */
using Jalterel.Core.Project;
using Core.Sys;
using System;

namespace Ixrerio.Data.NetworkingModels
{
    public class ProjectResponse : BaseResponse
    {
        public byte[] ProjectEstData { get; set; }
        public String ProjectCode { get; set; }
        public String ClientName { get; set; }
        public ProjectStatus ProjectStatus { get; set; }
        public String CheckedOutBy { get; set; }
        public XWDateTime DateTimeLastSynced { get; set; }
    }
}
