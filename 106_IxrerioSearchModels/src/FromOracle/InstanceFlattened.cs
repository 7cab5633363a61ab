/*
 * Flat row of instance columns that Unflatten turns into an Instance model. It copies the matching
 * scalar values and turns the single-character flags into booleans.
 */
using System;
using Ixrerio.Models.Instances;

namespace Ixrerio.Search.Models.FromOracle
{
    public class InstanceFlattened : IFlattened<Instance>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string XactnetAddress { get; set; }
        public string AccountNumber { get; set; }
        public string KeyCode { get; set; }
        public string CompanyType { get; set; }

        public int MaxUsers { get; set; }
        public char IsPayPerEstimate { get; set; }
        public char IsLocked { get; set; }

        public long CreatedByXid { get; set; }
        public string CreatedByEmail { get; set; }
        public DateTime Created { get; set; }

        /// <summary>
        /// Builds a new Instance on each call, so changing the result does not change this row's
        /// properties.
        /// </summary>
        public Instance Unflatten()
        {
            // Only an uppercase 'Y' counts as true; 'N', lowercase 'y' and the default '\0' of an
            // unset char all become false.
            return new Instance
                   {
                       Id = Id,
                       Name = Name,
                       XactNetAddress = XactnetAddress,
                       AccountNumber = AccountNumber,
                       KeyCode = KeyCode,
                       IsPayPerEstimate = IsPayPerEstimate == 'Y',
                       IsLocked = IsLocked == 'Y',
                       CreatedByXid = CreatedByXid,
                       Created = Created
                   };
        }
    }
}
