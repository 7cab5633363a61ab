/*
 * Data-contract pair of integer replacement type and weight, stored in MilTypeReplacementList.
 */
namespace Core.Data.XCMil
{
    using System.Runtime.Serialization;

    [DataContract]
    public class MilTypeReplacement
    {
        [DataMember]
        public int ReplacementType { get; set; }

        [DataMember]
        public int ReplacementWeight { get; set; }
    }
}
