/*
 * Holds the responses of one group as instances in a dictionary, plus a list giving their order.
 * JsonFormHelper adds and removes instances in both collections together.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    public class ResponseGroup :IResponseGroup
    {
        #region Constructors (2) 

        public ResponseGroup(){}

        public ResponseGroup(string id, IJsonFormGroup group)
        {
            Id = id;

            GroupInstances = new Dictionary<string, IResponseGroupInstance>();
            // A new group always starts with exactly one instance under a fresh GUID id, present
            // in both collections.
            var instanceId = JsonFormUtils.GetNewInstanceId();
            GroupInstanceOrder = new List<string> { instanceId };
            GroupInstances.Add(instanceId, new ResponseGroupInstance(instanceId, group));
            
        }

        #endregion Constructors 

        #region Properties (3) 

        public string Id { get; set; }

        public List<string> GroupInstanceOrder { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ConcreteDictionaryTypeConverter<string, ResponseGroupInstance, IResponseGroupInstance>))]
        public Dictionary<string, IResponseGroupInstance> GroupInstances { get; set; }

        #endregion Properties 

        #region Methods (1) 

        #region Public Methods (1) 

        public bool HasInstanceShown()
        {
            // Returns false when GroupInstances is null or empty, otherwise true if any instance
            // has a shown control.
            return GroupInstances?.Values.Any(i => i.HasControlShown()) ?? false;
        }

        #endregion Public Methods 
        #endregion Methods 
    }
}
