/*
 * Links an attachments control to an image folder. The folder id is resolved once at construction
 * from the group instance and the control's subfolder name, while ImageCount queries the estimate
 * document afresh on each read.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.CustomForms.Models
{
    using Core.Sys.NoRes;

    public class JsonControlAttachmentsModel : JsonControlBaseModel
    {
        public JsonControlAttachmentsModel([NotNull] JsonFormControl control, JsonGroupModel parentGroup, JsonFormHelper formHelper, EstData estData) :
            base(control, parentGroup, formHelper, estData)
        {
            FolderId = FormHelper.FormEstData.GetImageFolderId(parentGroup.InstanceId, _control.ImageSubfolderName);
        }

        public string FolderId { get; }

        public int ImageCount
        {
            get { return FormHelper.FormEstData.GetImageCount(_estData.EstimateDoc.GetDOM(), FolderId); }
        }

        /// <summary>
        /// Both validation hooks are empty, so this control never raises a required alert.
        /// </summary>
        internal override void ValidateForRequired() {}

        public override void ValidateAnswer() {}
    }
}
