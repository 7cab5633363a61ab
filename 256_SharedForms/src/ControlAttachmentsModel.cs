/*
 * Links an attachment field to the estimate's image documents. A folder id derived from the form,
 * group instance and field identifies the images. Reading lists the files of matching images, and
 * writing makes the image set and the form responses match a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Shared.Forms.Interface;
using Jalterel.Core.Project.ProjDoc;
using VALDANOR.Forms.Busi.Fields;
using VALDANOR.Forms.Busi.Utils.Legacy;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Shared.Forms
{
    public class ControlAttachmentsModel : ControlBaseModel, IFormControlAttachmentsModel
    {
        private AttachmentField _attachmentField;

        public ControlAttachmentsModel([NotNull] AttachmentField control, GroupModel parentGroup, EstData estData) : base(control, parentGroup, estData)
        {
            FolderId = JalterelUtils.GetImageFilterId(control.Root.FormId.ToString(), parentGroup.InstanceId, control.Id);
            _attachmentField = control;
        }

        public string FolderId { get; }

        public List<string> SelectedXssFileNames
        {
			get
			{
				// Cast throws if an image with this filter id is not a ProjImageDoc.
				return _estData.EstimateDoc.Images.Items.Where(doc => doc.FilterID == FolderId)
					.Cast<ProjImageDoc>()
					.Select(doc => doc.GetImageFile(false)).ToList();
			}
			set
			{
                // Requires the parent group's container to be a GroupContainerModel; otherwise the
                // cast throws.
                FormsPhotoResponseHelper responseHelper = ((GroupContainerModel)_parentGroup.ParentContainer).PhotoResponseHelper;

                // Duplicate names collapse in the set, and a null list makes the HashSet
                // constructor throw.
                var fileNames = new HashSet<string>(value);
                ISet<string> modifiedImageIds = responseHelper.UpdateImageDocsWithFilterIdToMatchList(FolderId, fileNames);
                // Runs after the image update so that only the images it changed have their
                // responses refreshed.
                responseHelper.UpdateFormResponsesToMatchImageDocs(modifiedImageIds);
			}
        }

    }
}
