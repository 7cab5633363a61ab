/*
 * Per-claim result inside an ECSResponse: original and current project codes, claim number and
 * project id, plus this claim's own error code, message and mixed-type error parameters.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels.ECS;

namespace Ixrerio.Data.NetworkingModels.ECS
{
    public class ClaimInfo
    {
        public string OrigProjCode { get; set; }
        public string ClaimNumber { get; set; }
        public string ProjCode { get; set; }
        public string ProjectId { get; set; }
        public List<Object> ErrorParams { get; set; }
        public string ErrorMessage { get; set; }
        public ErrorCode ErrorCode { get; set; }
    }
}
