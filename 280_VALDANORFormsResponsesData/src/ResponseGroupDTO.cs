/*
 * Groups instances in a dictionary, with GroupInstanceOrder as a separate list that records their
 * order.
 */
using System.Collections.Generic;

namespace VALDANOR.Forms.Responses.Data
{
    public class ResponseGroupDTO
    {
        public ResponseGroupDTO()
        {
            // A new group counts as shown until a caller sets IsShown to false.
            IsShown = true;
        }

        public string Id { get; set; }

        public bool IsShown { get; set; }

        public List<string> GroupInstanceOrder { get; set; }

        public Dictionary<string, ResponseGroupInstanceDTO> GroupInstances { get; set; }
    }
}
