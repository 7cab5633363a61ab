/*
 * One group instance, holding its control responses in a dictionary keyed by string.
 */
using System.Collections.Generic;

namespace VALDANOR.Forms.Responses.Data
{
    public class ResponseGroupInstanceDTO
    {
        public string Id { get; set; }

        public Dictionary<string, ControlResponseUnionDTO> Responses { get; set; }
    }
}
