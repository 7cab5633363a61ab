/*
 * Carries the assignment name, project type, name and profile code for a service call, as a data
 * contract whose four properties are all serialized.
 */
#region Using directives

using System.Runtime.Serialization;
using Core.Sys;

#endregion

namespace Ixrerio.Data
{
    [DataContract]
    public class EstimateInformationNeededForServiceCall
    {
        [DataMember]
        public string AssignmentName { get; set; }
        [DataMember]
        public int ProjectType { get; set; }
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ProfileCode { get; set; }
    }
}
