/*
 * Keeps a signature as raw bytes directly on the response answer, with no JsonAnswerUtils call,
 * and re-checks the required rule before asking the form helper to refresh and save.
 */
using Core.Sys.NoRes;

using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.CustomForms.Models
{
    /// <summary>
    /// Viewmodel for controls formId Signature, type Signature in CustomForms.json
    /// </summary>
    public class JsonControlSignatureModel : JsonControlBaseModel
    {
        public JsonControlSignatureModel(
            [NotNull] JsonFormControl control,
    
            JsonGroupModel parentGroup,
            JsonFormHelper formHelper,
            EstimateData.EstData estData) 
            : base(control, parentGroup, formHelper, estData)
        {
        }

        public byte[] Answer
        {
            get => _responseAnswer.SignatureAnswer;
            // No equality check is made, so every assignment, even of the same bytes, triggers
            // validation and a refresh and save.
            set
            {
                _responseAnswer.SignatureAnswer = value;
                ValidateForRequired();
                FormHelper.RefreshFormAndSaveAfterAnswerChange(_parentGroup.GroupId, _parentGroup.InstanceId, Id);
            }
        }
    }
}
