/*
 * Data contract "Entity" in the empty namespace; both members are required when read.
 */
using System.Runtime.Serialization;

namespace Core.Data.XCMil
{
    [DataContract(Name = "Entity", Namespace = "")]
    internal class Entity
    {
        [DataMember(IsRequired = true)]
        internal string Name { get; set; }
        [DataMember(IsRequired = true)]
        internal int UseCount { get; set; }
    }
}
