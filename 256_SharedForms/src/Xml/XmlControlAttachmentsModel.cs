/*
 * Exposes an attachments question as a list of image file names. The list comes from the estimate
 * document's image docs whose FilterID equals the question's ImageFolderId. Writing a list hands
 * the chosen names to the form's photo response helper, which retags image docs and then syncs
 * form responses for the filter ids it changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Claims.Services.FormBuilder.Data.Enums;
using Core.Sys.XactDocs;
using Shared.Forms.Interface;
using Shared.Forms.Xml;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;

namespace Shared.Forms.Xml
{
    public class XmlControlAttachmentsModel : XmlBaseControlModel, IFormControlAttachmentsModel
    {
        public XmlControlAttachmentsModel(IFormQuestion question, XmlGroupModel parentGroup, XmlFormModel model) : base(question, parentGroup, model)
        {
        }

        public override Xm8ComponentType Type => Xm8ComponentType.Attachments;

        public List<string> SelectedXssFileNames
        {
            get
            {
                // Without a folder id the question owns no images, so the getter returns a new
                // empty list.
                if (String.IsNullOrEmpty(_question.ImageFolderId))
                {
                    return new List<string>();
                }
                return
                    (from doc in ((ProjectDoc)Model.EstData.EstimateDoc).Images.Items.Where(doc => doc.FilterID == _question.ImageFolderId).Cast<ProjImageDoc>()
                        select ((ImageDoc) doc).GetImageFile(false)).ToList();
            }
            set
            {
                if (String.IsNullOrEmpty(_question.ImageFolderId))
                {
                    // A non-empty selection on a preliminary report asks the helper to create its
                    // grouping doc if needed, before the answers are cleared below.
                    if (value.Any() && Model.IsPreliminaryReport)
                    {
                        Model.PhotoResponseHelper.CreatePreliminaryGroupingDocIfNeeded();
                    }
                }

                if (String.IsNullOrEmpty(_question.ImageFolderId))
                {
                    _question.ClearAnswers();
                    return;
                }

                // The helper returns the filter ids whose image docs it changed, and only those
                // ids are passed on to refresh the matching form responses.
                var updatedFilterIds = Model.PhotoResponseHelper.UpdateImageDocsWithFilterIdToMatchList(_question.ImageFolderId, new HashSet<string>(value));
                Model.PhotoResponseHelper.UpdateFormResponsesToMatchImageDocs(updatedFilterIds);
            }
        }
    }
}
