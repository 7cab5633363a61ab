using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Assignment import result with the ids of projects that already exist.
    /// </summary>
    public class GetAssignmentResponse: BaseResponse
    {
        public List<string> ExistingProjectIds { get; set; }

        public string UpdatedMfn { get; set; }

        public override string ToString()
        {
            // A null ExistingProjectIds is shown as empty; base.ToString gives only the type name.
            return $"{base.ToString()} UpdatedMfn: {UpdatedMfn}  ExistingProjectIds: {string.Join(",", (ExistingProjectIds ?? new List<string>()).Select(item => item).ToArray())}";
        }
    }
}
