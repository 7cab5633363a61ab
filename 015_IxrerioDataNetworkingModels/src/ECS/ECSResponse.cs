/*
 * ECS reply holding one ClaimInfo per claim, plus a response-wide error code, message and
 * parameters separate from each claim's own error fields.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Ixrerio.Data.NetworkingModels.ECS;

namespace Ixrerio.Data.NetworkingModels.ECS
{
    public class ECSResponse
    {
        public List<ClaimInfo> ClaimsInfo { get; set; }
        public List<Object> ErrorParams { get; set; }
        public string ErrorMessage { get; set; }
        public ErrorCode ErrorCode { get; set; }
    }
}
