/*
 * Data-contract holder for a type of loss: its code and description, their display forms and its
 * group. Every property carries DataMember, so all five take part in serialization.
 */
namespace Core.Data
{
    // ================================================================================================================
    [System.Runtime.Serialization.DataContract]
    public class TypeOfLossInfo
    {
        [System.Runtime.Serialization.DataMember]
        public string Code { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Desc { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string CodeToDisplay { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string DescToDisplay { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Jalterel.Core.Project.TypeOfLossGroupEnum Group { get; set; }
    }
}
