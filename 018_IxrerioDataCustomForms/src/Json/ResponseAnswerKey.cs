/*
 * Names one answer by its group, instance and control ids, the three keys JsonFormUtils.GetAnswer
 * uses in turn; JsonFormHelper builds it for expression sources.
 */
namespace Ixrerio.Data.CustomForms.Json
{
    public class ResponseAnswerKey
    {
        #region Properties (3) 

        public string GroupId { get; }

        public string InstanceId { get; }

        public string ControlId { get; set; }

        #endregion Properties 

        #region Constructors (1) 

        public ResponseAnswerKey(string groupId, string instanceId, string controlId)
        {
            GroupId = groupId;
            InstanceId = instanceId;
            ControlId = controlId;
        }

        #endregion Constructors 
    }
}
