/*
 * Keeps the attachment fields of a form in step with the image records of an estimate document.
 * Each image in the estimate's project-images element is tied to a form field by a filter id, and
 * to a stored file by an entry in a separate ext-files document, which maps an ext file id to an
 * Xss filename and a file name. RecordAttachedImagesOnForm goes from image elements to ext file
 * entries to field attachments. UpdateEstimateAttachment goes the other way and pushes an
 * attachment's name onto its image. The two upgrade paths rebuild attachment responses from the
 * same two documents and report each rebuilt attachment through an action handler that the caller
 * supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Newtonsoft.Json;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using VALDANOR.Forms.Responses.Data;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.Fields;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Busi.Utils.Legacy;

namespace Ixrerio.Data.Forms
{
    public static class AttachmentUtils
    {
        /// <summary>
        /// Rewrites filter ids on image elements by exact lookup in the map; an image whose filter
        /// id is not a key keeps it unchanged.
        /// </summary>
        internal static void UpgradeFilterIds(Dictionary<string, string> newFilterIdByOriginalFilterId, Document estimateDoc)
        {
            // With nothing to remap, the image scan is skipped.
            if (newFilterIdByOriginalFilterId.Count == 0) return;

            var projImagesEl = estimateDoc.HeadElement.FindChildElement(ProjImagesDoc.TAG_NAME);
            var projImageEl = projImagesEl?.FirstChild;

            while (projImageEl != null)
            {
                var originalFilterId = projImageEl.GetStringAttribute(ProjImageDoc.ATTR_FILTER_ID);
                if (newFilterIdByOriginalFilterId.ContainsKey(originalFilterId))
                {
                    projImageEl.SetAttributeValue(ProjImageDoc.ATTR_FILTER_ID, newFilterIdByOriginalFilterId[originalFilterId]);
                }
                projImageEl = projImageEl.NextSib;
            }
        }

        /// <summary>
        /// Moves images from one form id to another by replacing text inside each matching filter
        /// id. For example, originalId "A1" with newId "B2" turns "Form_A1" into "Form_B2". Replace
        /// swaps every occurrence of originalId in the string, not only the one after the prefix.
        /// </summary>
        public static void UpdateImageFiltersToUseNewFormId(string newId, string originalId, Document estimateDoc)
        {
            var projImagesEl = estimateDoc.HeadElement.FindChildElement(ProjImagesDoc.TAG_NAME);
            var projImageEl = projImagesEl?.FirstChild;

            while (projImageEl != null)
            {
                var originalFilterId = projImageEl.GetStringAttribute(ProjImageDoc.ATTR_FILTER_ID);

                // Uses the looser check, so a filter id that holds originalId anywhere, not only
                // after "Form_", is rewritten.
                if (DoesImageFilterIdBelongToFormWithIdIncldOldCheck(originalFilterId, originalId))
                {
                    var newFilterId = originalFilterId.Replace(originalId, newId);
                    projImageEl.SetAttributeValue(ProjImageDoc.ATTR_FILTER_ID, newFilterId);
                }

                projImageEl = projImageEl.NextSib;
            }
        }

        /// <summary>
        /// Like DoesImageFilterIdBelongToFormWithId, but also accepts a filter id that contains the
        /// form id anywhere. Empty inputs and filter ids starting with "-" never match.
        /// </summary>
        static bool DoesImageFilterIdBelongToFormWithIdIncldOldCheck(string filterId, string formIdInEst)
        {
            if (string.IsNullOrEmpty(filterId) || string.IsNullOrEmpty(formIdInEst) || filterId.StartsWith("-"))
                return false;

            return filterId.StartsWith("Form_" + formIdInEst) || filterId.Contains(formIdInEst);
        }

        /// <summary>
        /// True only when the filter id begins with "Form_" followed by the form id. For example,
        /// form id "A1" matches "Form_A1x" but not "Image_A1". Empty inputs and ids starting with
        /// "-" return false.
        /// </summary>
        public static bool DoesImageFilterIdBelongToFormWithId(string filterId, string formIdInEst)
        {
            if (string.IsNullOrEmpty(filterId) || string.IsNullOrEmpty(formIdInEst) || filterId.StartsWith("-"))
                return false;

            return filterId.StartsWith("Form_" + formIdInEst);
        }

        /// <summary>
        /// Copies the attachment's name onto the estimate image that shows its file. The
        /// attachment's AlternateStorageFileId is looked up as an Xss filename in the ext-files
        /// document. That entry's ext file id is then matched against each image's image attribute,
        /// and only the first matching image is renamed. An attachment without an Xss id, or whose
        /// file has no ext-files entry, leaves the estimate untouched.
        /// </summary>
        public static void UpdateEstimateAttachment(Attachment attachment, Document estimateDocXml, Document extFilesDocXml)
        {
            if (string.IsNullOrEmpty(attachment.AlternateStorageFileId))
                return;

            var extFileInfoEl = GetExtFileInfoByXssIdFromExtFileDoc(attachment.AlternateStorageFileId, extFilesDocXml);
            if (extFileInfoEl == null)
                return;

            var extFileId = extFileInfoEl.GetStringAttribute(XactDoc.DOC_TAG_EXT_FILE_ID);

            var projImageEls = estimateDocXml.HeadElement.FindChildElement(ProjImagesDoc.TAG_NAME)?.FirstChild;
            while (projImageEls != null)
            {
                if (projImageEls.GetStringAttribute(ImageDoc.ATTR_IMAGE) == extFileId)
                {
                    SetName(projImageEls, attachment);
                    return;
                }
                projImageEls = projImageEls.NextSib;
            }
        }

        static void SetName(Element image, Attachment attachment)
        {
            // Writes only when the name differs, so an unchanged name leaves the element as it
            // was.
            if (image.GetStringAttribute(ImageDoc.ATTR_TYPE) != attachment.Name)
                image.SetAttributeValue(ImageDoc.ATTR_TYPE, attachment.Name);
        }

        /// <summary>
        /// Scans the top-level entries of the ext-files document and returns the first whose Xss
        /// filename equals xssId. It returns null when none matches or the document is null,
        /// because the loop ends with the element at null.
        /// </summary>
        static Element GetExtFileInfoByXssIdFromExtFileDoc(string xssId, Document extFiledocument)
        {
            var extFileInfoEl = extFiledocument?.HeadElement?.FirstChild;
            while (extFileInfoEl != null)
            {
                if (extFileInfoEl.GetStringAttribute(XactDoc.DOC_TAG_EXT_FILE_XSS_FILENAME) == xssId)
                {
                    return extFileInfoEl;
                }

                extFileInfoEl = extFileInfoEl.NextSib;
            }

            return extFileInfoEl;
        }

        /// <summary>
        /// Brings the AttachImage fields of a form that is not completed in line with the images
        /// the estimate assigns to them. Each field's filter id is built from the form id, instance
        /// id and field id. Images carrying that filter id are collected with their thumbnails,
        /// given Xss ids and filenames from the ext-files document, and grouped per filter id. Each
        /// field is then reconciled against its group.
        /// </summary>
        public static void RecordAttachedImagesOnForm(Form form, XactDoc estimateXactDoc)
        {
            if (form.IsCompleted || !HasAttachmentFields(form))
                return;

            var formFieldByFilterIds = new Dictionary<string, FormField>();
            // Add throws if two fields yield the same filter id, so each form, instance and field
            // combination must map to a distinct id.
            form.Groups.ForEach(group => group.Instances.ForEach(instance => instance.Fields.Where(field => field.Component == "AttachImage").ForEach(attachmentField => { formFieldByFilterIds.Add(JalterelUtils.GetImageFilterId(form.FormId.ToString(), instance.Id, attachmentField.Id), attachmentField); })));

            var estimateDoc = estimateXactDoc.GetDOM();
            var extFilesDoc = estimateXactDoc.GetDOMForExtFiles();
            // Holds both image and thumbnail entries keyed by ext file id. The next call fills in
            // their Xss ids in place, so every later step shares these same objects.
            var extFileInfoByExtFileId = GetExtFileInfoByExtFileId(estimateDoc, formFieldByFilterIds);
            SetXssFileIdsForExtFiles(extFileInfoByExtFileId, extFilesDoc);

            var imageExtFileInfosByFilterId = new Dictionary<string, List<ExtFileInfo>>();
            // Only image entries are grouped; thumbnails are reached through each image's
            // ThumbnailId.
            extFileInfoByExtFileId.Values.Where(f => f.IsImage).ForEach(image =>
            {
                if (!imageExtFileInfosByFilterId.ContainsKey(image.FilterId))
                {
                    imageExtFileInfosByFilterId.Add(image.FilterId, new List<ExtFileInfo>());
                }

                imageExtFileInfosByFilterId[image.FilterId].Add(image);
            });

            imageExtFileInfosByFilterId.Values.ForEach(imageList => imageList.ForEach(image => {
                // An entry under the thumbnail id was added alongside its image, so this lookup
                // finds it. Its XssId is only set when the ext-files document had a matching
                // entry.
                image.ThumbnailXssId = extFileInfoByExtFileId[image.ThumbnailId].XssId;
            }));

            // Fields with no images in the estimate still go through reconciliation, which then
            // removes their Xss-backed attachments.
            formFieldByFilterIds.ForEach(kvp => RecordAttachmentsOnFormField(imageExtFileInfosByFilterId, kvp.Value as AttachmentField, kvp.Key));
        }

        /// <summary>
        /// Reconciles one field against the estimate images for its filter id. Existing attachments
        /// matched by Xss id get the image's name and description. Unmatched images become new
        /// attachments, added in one batch. Xss-backed attachments with no image left are removed.
        /// </summary>
        private static void RecordAttachmentsOnFormField(Dictionary<string, List<ExtFileInfo>> imageExtFileInfosByFilterId, AttachmentField formField, string filterId)
        {
            List<ExtFileInfo> imageExtFileInfos = imageExtFileInfosByFilterId.ContainsKey(filterId) ? imageExtFileInfosByFilterId[filterId] : new List<ExtFileInfo>();

            // Value is created only when there is something to add. When it is null and there are
            // no images, the loop below does not run and the null-conditional call skips the
            // removal pass.
            if (formField.Value == null && imageExtFileInfos.Count > 0)
                formField.Value = new List<Attachment>();

            var addAttachmentRequests = new List<AddAttachmentFromXssRequest>();


            imageExtFileInfos.ForEach(fileInfo =>
            {
                Attachment attachmentRecord = formField.Value.FirstOrDefault(a => a.AlternateStorageFileId == fileInfo.XssId);
                if (attachmentRecord != null)
                {
                    attachmentRecord.Name = fileInfo.Name;
                    attachmentRecord.Description = fileInfo.Description;
                }
                else
                {
                    addAttachmentRequests.Add(new AddAttachmentFromXssRequest(fileInfo.Filename, fileInfo.Name, fileInfo.XssId, fileInfo.ThumbnailXssId, fileInfo.Description, formField.Root.FormId.ToString()));
                }
            });


            // Batched so that AddAttachmentsFromXss is called once per field, and not at all when
            // every image already has an attachment.
            if (addAttachmentRequests.Count > 0)
            {
                formField.AddAttachmentsFromXss(addAttachmentRequests);
            }

            // possible that the image was deleted from the estimate; remove attachments accordingly
            List<Attachment> attachmentsToRemove = new List<Attachment>();
            formField.Value?.ForEach(attachment =>
            {
                // Attachments with no Xss id are never removed here.
                if (!string.IsNullOrEmpty(attachment.AlternateStorageFileId) && !imageExtFileInfos.Any(fileInfo => fileInfo.XssId == attachment.AlternateStorageFileId))
                {
                    attachmentsToRemove.Add(attachment);
                }
            });
            // Removals are gathered first and applied afterwards, so the Value list is not changed
            // while it is being enumerated.
            attachmentsToRemove.ForEach(formField.RemoveXssAttachment);

        }

        public static bool HasAttachmentFields(Form form)
        {
            return form.Groups.Any(group => group.Instances.Any(instance => instance.Fields.Any(field => field.Component == "AttachImage")));
        }

        /// <summary>
        /// Maps each AttachImage field's filter id to a display label made of the group name, the
        /// instance number when the group has more than one instance, and the field label. For
        /// example, the second instance of group "Rooms" with field "Photos" gives "Rooms (2) :
        /// Photos", while a single-instance group gives "Rooms : Photos".
        /// </summary>
        public static Dictionary<string, string> GetImageSubFoldersById(Form form, string cultureCode)
        {
            var imageSubFoldersById = new Dictionary<string, string>();

            foreach (var group in form.Groups)
            {
                // Numbering restarts at 1 for each group and advances once per instance, whether
                // or not that instance has AttachImage fields.
                var orderNumber = 1;

                foreach (var instance in group.Instances)
                {
                    instance.Fields.Where(field => field.Component == "AttachImage").ForEach(field =>
                    {
                        var imageSubFolder = JalterelUtils.GetImageFilterId(form.FormId.ToString(), instance.Id, field.Id);

                        // Fields whose label has no translations are skipped, and the first label
                        // for a filter id wins.
                        if (field.Label.Translations != null && !imageSubFoldersById.ContainsKey(imageSubFolder))
                        {
                            imageSubFoldersById.Add(imageSubFolder, group.Name.Render(cultureCode) + (group.Instances.Count > 1 ? $" ({orderNumber})" : "") + " : " + field.Label.Render(cultureCode));
                        }
                    });

                    ++orderNumber;
                }
            }

            return imageSubFoldersById;
        }

        /// <summary>
        /// Builds ext-file entries for every image whose filter id belongs to one of the given
        /// fields. Each such image yields an image entry carrying its name, plain-text description
        /// and thumbnail id, plus a separate thumbnail entry. When the same ext file id appears on
        /// several images, the first image seen keeps it.
        /// </summary>
        static Dictionary<string, ExtFileInfo> GetExtFileInfoByExtFileId(Document estimateDocument, Dictionary<string, FormField> formFieldsByFilterIds)
        {
            var extFileInfoByExtFileId = new Dictionary<string, ExtFileInfo>();

            var projImagesEl = estimateDocument.HeadElement.FindChildElement(ProjImagesDoc.TAG_NAME);
            var projImageEl = projImagesEl?.FirstChild;

            while (projImageEl != null)
            {
                var filterId = projImageEl.GetStringAttribute(ProjImageDoc.ATTR_FILTER_ID);
                if (formFieldsByFilterIds.ContainsKey(filterId))
                {
                    var imageId = projImageEl.GetStringAttribute(ImageDoc.ATTR_IMAGE);
                    var thumbnailId = projImageEl.GetStringAttribute(ImageDoc.ATTR_ICON_IMAGE);
                    var name = projImageEl.GetStringAttribute(ImageDoc.ATTR_TYPE);
                    var description = projImageEl.FindChildElement(ImageDoc.ATTR_DESC)?.Value;
                    if (!string.IsNullOrEmpty(description))
                    {
                        // The description element is converted from RTF to plain text before it
                        // reaches the form.
                        description = RtfParser.PlainTextFromRtf(description);
                    }

                    var imageExtFileInfo = new ExtFileInfo(imageId, isImage: true, filterId: filterId, thumbnailId: thumbnailId) { Description = description, Name = name };
                    var thumbnailExtFileInfo = new ExtFileInfo(thumbnailId, isImage: false, filterId: filterId);

                    if (!extFileInfoByExtFileId.ContainsKey(imageId))
                    {
                        extFileInfoByExtFileId.Add(imageId, imageExtFileInfo);
                    }

                    if (!extFileInfoByExtFileId.ContainsKey(thumbnailId))
                    {
                        extFileInfoByExtFileId.Add(thumbnailId, thumbnailExtFileInfo);
                    }
                }

                projImageEl = projImageEl.NextSib;
            }

            return extFileInfoByExtFileId;
        }

        /// <summary>
        /// Fills XssId and Filename on entries by matching ext file ids in the ext-files document.
        /// The counter starts at the number of entries and drops with each match, so the scan stops
        /// once as many matches as entries have been found. Entries that are never matched are left
        /// as they were.
        /// </summary>
        static void SetXssFileIdsForExtFiles(Dictionary<string, ExtFileInfo> extFileInfoByExtFileId, Document extFilesDoc)
        {
            var extFileInfoMatchCheckDownCounter = extFileInfoByExtFileId.Count;
            var extFileInfoEl = extFilesDoc?.HeadElement?.FirstChild;
            while (extFileInfoEl != null && extFileInfoMatchCheckDownCounter > 0)
            {
                var extFileId = extFileInfoEl.GetStringAttribute(XactDoc.DOC_TAG_EXT_FILE_ID);

                if (extFileInfoByExtFileId.ContainsKey(extFileId))
                {
                    extFileInfoByExtFileId[extFileId].XssId = extFileInfoEl.GetStringAttribute(XactDoc.DOC_TAG_EXT_FILE_XSS_FILENAME);
                    extFileInfoByExtFileId[extFileId].Filename = extFileInfoEl.GetStringAttribute(XactDoc.DOC_TAG_EXT_FILE_NAME);
                    --extFileInfoMatchCheckDownCounter;
                }

                extFileInfoEl = extFileInfoEl.NextSib;
            }
        }

        /// <summary>
        /// Finds the field holding the attachment with the given id and returns that field's filter
        /// id, or null when no attachment field holds it.
        /// </summary>
        public static string GetFilterIdForAttachment(Form form, string attachmentId)
        {
            AttachmentField match = null;
            // List.ForEach cannot break, so each level returns early once a match is set. The
            // first matching field in group, instance and field order wins.
            form.Groups.ForEach(group =>
            {
                if (match != null)
                    return;
                group.Instances.ForEach(instance =>
                {
                    if (match != null)
                        return;
                    instance.Fields.ForEach(field =>
                    {
                        if (match != null)
                            return;
                        if (field is AttachmentField attachmentField && attachmentField.Value?.FirstOrDefault(a => a.AttachmentId == attachmentId) != null)
                        {
                            match = attachmentField;
                        }
                    });
                });
            });

            return match != null ? JalterelUtils.GetImageFilterId(form.FormId.ToString(), match.ParentInstance.Id, match.Id) : null;
        }

        #region Responses(<=2314)/Events  attachment upgrade
        /// <summary>
        /// Rebuilds every attachment of the responses that have attachments. Attachment ImageIds
        /// are treated as Xss filenames, resolved to ext-file entries, and enriched with name and
        /// description from the estimate. Each response's list is then replaced with full
        /// attachment responses, and an add action is raised for every attachment in the rebuilt
        /// lists.
        /// </summary>
        internal static void UpgradeAttachmentResponses(FormResponseDTO responseDTO, Document estimateDoc, Document extFilesDoc, Guid formId, long xidCurrentUser, Func<APIFormAction, bool> handleFormAction)
        {
            var responsesToUpgrade = new List<ControlResponseUnionDTO>();
            responseDTO.Groups.ForEach(group =>
            {
                group.Value.GroupInstances.ForEach(instance =>
                {
                    instance.Value.Responses.ForEach(responseKvp =>
                    {
                        var response = responseKvp.Value;
                        if (response.AttachmentsValue != null && response.AttachmentsValue.Count > 0)
                        {
                            responsesToUpgrade.Add(response);
                        }
                    });
                });
            });

            // Each distinct ImageId becomes a key with a null value; FillExtFileInfo replaces the
            // value for keys it finds in the ext-files document.
            var extFileInfoByXssFileId = new Dictionary<string, ExtFileInfo>();
            responsesToUpgrade.ForEach(response =>
            {
                response.AttachmentsValue.ForEach(attachment =>
                {
                    if (!extFileInfoByXssFileId.ContainsKey(attachment.ImageId))
                        extFileInfoByXssFileId.Add(attachment.ImageId, null);
                });
            });

            FillExtFileInfo(extFileInfoByXssFileId, extFilesDoc);

            // remove image paths with incomplete ext file info
            var removeIfNoExtFileInfoFound = new List<string>();
            extFileInfoByXssFileId.ForEach(kvp =>
            {
                if (kvp.Value == null)
                    removeIfNoExtFileInfoFound.Add(kvp.Key);
            });
            removeIfNoExtFileInfoFound.ForEach(xssFileId => extFileInfoByXssFileId.Remove(xssFileId));

            // Must run after the null entries are removed, because FillImageInfo reads the Id of
            // every value.
            FillImageInfo(extFileInfoByXssFileId, estimateDoc);

            responsesToUpgrade.ForEach(response =>
            {
                UpgradeImageResponse(response, formId.ToString(), xidCurrentUser, extFileInfoByXssFileId);
            });

            // Actions are sent only after all responses are rebuilt, so each action uses the
            // AttachmentId of the rebuilt attachment.
            responsesToUpgrade.ForEach(response =>
            {
                response.AttachmentsValue.ForEach(a =>
                {
                    SendAddAttachmentAPIFormAction(a, formId, handleFormAction);
                });
            });
        }
        #endregion Responses(<=2314)/Events  attachment upgrade

        #region Responses(>=2315)/Events  attachment upgrade
        /// <summary>
        /// Collects responses holding at least one attachment with a null AttachmentId; groups
        /// whose GroupInstances is null are skipped.
        /// </summary>
        internal static List<ControlResponseUnionDTO> GetResponsesToUpgradePostFormUpgrade(FormResponseDTO formData)
        {
            var responsesToUpgrade = new List<ControlResponseUnionDTO>();
            formData.Groups.Values.ForEach(g =>
            {
                if (g.GroupInstances != null)
                    g.GroupInstances.Values.ForEach(instance =>
                    {
                        instance.Responses.Values.Where(IsAttachmentUpgradeNeeded).ForEach(responsesToUpgrade.Add);
                    });
            });

            return responsesToUpgrade;
        }

        static bool IsAttachmentUpgradeNeeded(ControlResponseUnionDTO response)
        {
            return response.AttachmentsValue != null && response.AttachmentsValue.Any(IsAttachmentUpgradeNeeded);
        }

        static bool IsAttachmentUpgradeNeeded(AttachmentResponseDTO a) { return a.AttachmentId == null; }

        /// <summary>
        /// Follows the same flow as UpgradeAttachmentResponses, but only attachments without an
        /// AttachmentId are resolved and rebuilt. The others stay in place, and add actions are
        /// sent only for the rebuilt ones.
        /// </summary>
        internal static void UpgradeAttachmentResponsesPostFormUpgrade(List<ControlResponseUnionDTO> responsesToUpgrade, Document estimateDoc, Document extFilesDoc, Guid formId, long xidCurrentUser, Func<APIFormAction, bool> handleFormAction)
        {
            var extFileInfoByXssFileId = new Dictionary<string, ExtFileInfo>();
            responsesToUpgrade.ForEach(response =>
            {
                response.AttachmentsValue.Where(IsAttachmentUpgradeNeeded).ForEach(attachment =>
                {
                    if (!extFileInfoByXssFileId.ContainsKey(attachment.ImageId))
                        extFileInfoByXssFileId.Add(attachment.ImageId, null);
                });
            });

            FillExtFileInfo(extFileInfoByXssFileId, extFilesDoc);

            // remove image paths with incomplete ext file info
            var removeIfNoExtFileInfoFound = new List<string>();
            extFileInfoByXssFileId.ForEach(kvp =>
            {
                if (kvp.Value == null)
                    removeIfNoExtFileInfoFound.Add(kvp.Key);
            });
            removeIfNoExtFileInfoFound.ForEach(xssFileId => extFileInfoByXssFileId.Remove(xssFileId));

            FillImageInfo(extFileInfoByXssFileId, estimateDoc);

            var attachmentsUpgraded = new List<AttachmentResponseDTO>();
            responsesToUpgrade.ForEach(response =>
            {
                UpgradeImageResponsePostFormUpgradeAndTrackUpdates(response, formId.ToString(), xidCurrentUser, extFileInfoByXssFileId, ref attachmentsUpgraded);
            });

            attachmentsUpgraded.ForEach(a =>
            {
                SendAddAttachmentAPIFormAction(a, formId, handleFormAction);
            });
        }
        #endregion Responses(>=2315)/Events  attachment upgrade

        /// <summary>
        /// Reports one attachment as added, pointing at its Xss storage by ImageId. With a null
        /// handler nothing is sent, and the handler's result is not used.
        /// </summary>
        static void SendAddAttachmentAPIFormAction(AttachmentResponseDTO attachment, Guid formId, Func<APIFormAction, bool> handleFormAction)
        {
            var actionData = new AddAttachmentAPIFormAction(formId, attachment.AttachmentId)
            {
                AlternateStorageId = attachment.ImageId,
                AlternateStorage = AlternateStorageType.Xss
            };

            handleFormAction?.Invoke(actionData);
        }

        /// <summary>
        /// Replaces the null placeholder for each Xss filename found in the ext-files document with
        /// a new image entry holding the ext file id, filename and Xss id. As in
        /// SetXssFileIdsForExtFiles, the scan ends once as many matches as keys have been found.
        /// </summary>
        static void FillExtFileInfo(Dictionary<string, ExtFileInfo> extFileInfoByXssFileId, Document extFilesDoc)
        {
            var extFileInfoMatchCheckDownCounter = extFileInfoByXssFileId.Count;
            var extFileInfoEl = extFilesDoc?.HeadElement?.FirstChild;
            while (extFileInfoEl != null && extFileInfoMatchCheckDownCounter > 0)
            {
                var xssFileId = extFileInfoEl.GetStringAttribute(XactDoc.DOC_TAG_EXT_FILE_XSS_FILENAME);

                if (extFileInfoByXssFileId.ContainsKey(xssFileId))
                {
                    var id = extFileInfoEl.GetStringAttribute(XactDoc.DOC_TAG_EXT_FILE_ID);

                    extFileInfoByXssFileId[xssFileId] = new ExtFileInfo(id: id, isImage: true, filterId: null, thumbnailId: null) { Filename = extFileInfoEl.GetStringAttribute(XactDoc.DOC_TAG_EXT_FILE_NAME), XssId = xssFileId};
                    --extFileInfoMatchCheckDownCounter;
                }

                extFileInfoEl = extFileInfoEl.NextSib;
            }
        }

        /// <summary>
        /// Copies name and plain-text description from estimate images onto the entries, matching
        /// an image's image attribute to an entry's ext file id. Every value must be non-null and
        /// ext file ids must be distinct, or building the inverse map throws.
        /// </summary>
        static void FillImageInfo(Dictionary<string, ExtFileInfo> extFileInfoByXssFileId, Document estimateDoc)
        {
            // Inverse map from ext file id back to Xss filename, so each image element costs one
            // lookup.
            var extFileInfoByImageId = extFileInfoByXssFileId.ToDictionary(kvp => kvp.Value.Id, kvp => kvp.Key);

            var projImageEl = estimateDoc.HeadElement.FindChildElement(ProjImagesDoc.TAG_NAME)?.FirstChild;
            while (projImageEl != null)
            {
                var imageId = projImageEl.GetStringAttribute(ImageDoc.ATTR_IMAGE);
                if (extFileInfoByImageId.ContainsKey(imageId))
                {
                    var extFileInfo = extFileInfoByXssFileId[extFileInfoByImageId[imageId]];
                    extFileInfo.Name = projImageEl.GetStringAttribute(ImageDoc.ATTR_TYPE);
                    var description = projImageEl.FindChildElement(ImageDoc.ATTR_DESC)?.Value;
                    if (!string.IsNullOrEmpty(description))
                    {
                        description = RtfParser.PlainTextFromRtf(description);
                    }

                    extFileInfo.Description = description;
                }

                projImageEl = projImageEl.NextSib;
            }
        }

        /// <summary>
        /// An attachment without ext file info is dropped from the response by continue, and the
        /// loop carries on with the rest.
        /// </summary>
        static void UpgradeImageResponse(ControlResponseUnionDTO response, string formId, long xidCurrentUser, Dictionary<string, ExtFileInfo> extFileInfoByXssFileId)
        {
            if (response.AttachmentsValue == null || response.AttachmentsValue.Count == 0)
                return;

            var attachments = new List<AttachmentResponseDTO>();
            foreach (var a in response.AttachmentsValue)
            {
                if (!extFileInfoByXssFileId.ContainsKey(a.ImageId)) // check earlier, we should have this value
                    continue;

                if (extFileInfoByXssFileId[a.ImageId] == null)
                    continue;

                var extFileInfo = extFileInfoByXssFileId[a.ImageId];
                var attachmentResponse = JalterelUtils.GetFullAttachmentResponseDTO(new AddAttachmentFromXssRequest(extFileInfo.Filename, extFileInfo.Name, extFileInfo.XssId, a.ThumbnailId, extFileInfo.Description, formId), xidCurrentUser);
                attachments.Add(attachmentResponse);
            };

            response.AttachmentsValue = attachments;
        }

        /// <summary>
        /// Keeps attachments that already have an AttachmentId unchanged and in their original
        /// order, and rebuilds the rest. Each rebuilt attachment is also added to
        /// attachmentsUpgraded so the caller can report it, while attachments that cannot be
        /// resolved are dropped from the response.
        /// </summary>
        static void UpgradeImageResponsePostFormUpgradeAndTrackUpdates(ControlResponseUnionDTO response, string formId, long xidCurrentUser, Dictionary<string, ExtFileInfo> extFileInfoByXssFileId, ref List<AttachmentResponseDTO> attachmentsUpgraded)
        {
            if (response.AttachmentsValue == null || response.AttachmentsValue.Count == 0)
                return;

            var attachments = new List<AttachmentResponseDTO>();
            foreach (var a in response.AttachmentsValue)
            {
                if (IsAttachmentUpgradeNeeded(a) == false)
                {
                    attachments.Add(a);
                    continue;
                }

                if (!extFileInfoByXssFileId.ContainsKey(a.ImageId))
                    continue;

                if (extFileInfoByXssFileId[a.ImageId] == null)
                    continue;

                var extFileInfo = extFileInfoByXssFileId[a.ImageId];
                var attachmentResponse = JalterelUtils.GetFullAttachmentResponseDTO(new AddAttachmentFromXssRequest(extFileInfo.Filename, extFileInfo.Name, extFileInfo.XssId, a.ThumbnailId, extFileInfo.Description, formId), xidCurrentUser);
                attachments.Add(attachmentResponse);
                attachmentsUpgraded.Add(attachmentResponse);
            };

            response.AttachmentsValue = attachments;
        }

        /// <summary>
        /// True when the filter id starts with "Form_" followed by the estimate id of any completed
        /// form. FormsDoc is cast to ICollectionDoc&lt;IFormDoc&gt;, which throws if it does not
        /// implement that interface.
        /// </summary>
        public static bool DoesImageFilterIdBelongToCompletedForm(string filterId, FormsData formsData)
        {
            if (string.IsNullOrEmpty(filterId) || filterId.StartsWith("-"))
                return false;

            return ((ICollectionDoc<IFormDoc>)formsData.FormsDoc).Items.Any(f => f.IsCompleted && filterId.StartsWith("Form_" + f.IdInEst));
        }
    }
}
