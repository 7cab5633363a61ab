/*
 * Holds a form's stored responses inside an estimate and links image-attachment answers to image
 * files recorded in the estimate documents. Answers are grouped by a folder id made from IdInEst,
 * the group instance id and the first subfolder translation. RecordAttachedImageAnswers gathers
 * those groups, finds matching IMAGES entries in the estimate document, resolves their storage ids
 * from the external-file document and writes the resulting image lists back onto each answer. Two
 * lazily cached flags spare repeated scans of Responses. Instances sort by Title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;
using Newtonsoft.Json;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.CustomForms.Json.Enums;

namespace Ixrerio.Data.CustomForms.Json
{
    public class JsonFormEstData : IJsonFormEstData, IComparable
    {
        /// <summary>
        /// Set only by the template constructor; the parameterless constructor leaves it false.
        /// </summary>
        private readonly bool _newlyCreated;
        /// <summary>
        /// Null until the matching method first runs, then fixed; replacing Responses afterwards
        /// does not refresh either cached flag.
        /// </summary>
        private bool? _hasAttachImageControls;
        private bool? _usesFormDefaultImageFolder;

        public Guid IdInEst { get; set; }

        public string PublishedId { get; set; }

        public string FormTemplateId { get; set; }

        public string Title { get; set; }

        [JsonConverter(typeof(ConcreteTypeConverter<Responses>))]
        public IResponses Responses { get; set; }

        public JsonFormEstData()
        {
        }

        /// <summary>
        /// Builds empty responses from the template, one group per entry of its GroupOrder, and
        /// marks the instance as newly created so InEstDataAtCreation returns false.
        /// </summary>
        public JsonFormEstData(Guid idInEst, IJsonFormTemplate newForm)
        {
            IdInEst = idInEst;
            PublishedId = newForm.Id;
            FormTemplateId = newForm.FormTemplateId;
            Title = newForm.Name.ToString();
            Responses = GetInitialResponses(newForm);
            _newlyCreated = true;
        }

        /// <summary>
        /// With subfolder translations, the id joins the estimate id, the instance id and the first
        /// translation value: guid g, instance "i1" and first translation "Roof" give "g_i1_Roof".
        /// Without them, every answer shares the plain IdInEst, the form's default folder. An empty
        /// Translations dictionary yields "g_i1_", since FirstOrDefault gives null.
        /// </summary>
        public string GetImageFolderId(string instanceId, ITranslatableText subFolderName)
        {
            if (subFolderName?.Translations != null)
            {
                return $"{IdInEst}_{instanceId}_{subFolderName.Translations.Values.FirstOrDefault()}";
            }
            return IdInEst.ToString();
        }

        public int GetImageCount(Document estimateDocument, string folderId)
        {
            return FormHelper.GetImageCount(estimateDocument, folderId);
        }

        /// <summary>
        /// Overwrites AttachedImageIds on every image-attachment answer, in four steps. It groups
        /// answers by folder id and collects IMAGES entries for those folders. It then fills each
        /// entry's storage id from extFileDocument and builds a per-folder list of image answers.
        /// </summary>
        public void RecordAttachedImageAnswers(Document estimateDocument, Document extFileDocument)
        {
            if (!HasAttachImageControls())
            {
                return;
            }
            Dictionary<string, List<IResponseAnswer>> imageAnswersByFolderId = GetImageAnswersByFolderId();
            Dictionary<string, ExtFileInfo> extFileInfoByExtFileId = GetExtFileInfoByExtFileId(estimateDocument, imageAnswersByFolderId);
            // No image in any relevant folder, so every image answer's attachments are cleared to
            // null.
            if (extFileInfoByExtFileId.Count == 0)
            {
                imageAnswersByFolderId.ForEach(delegate (KeyValuePair<string, List<IResponseAnswer>> kvp)
                {
                    kvp.Value.ForEach(delegate (IResponseAnswer answer)
                    {
                        answer.AttachedImageIds = null;
                    });
                });
                return;
            }
            // The scan stops early once as many matches as collected entries have been counted.
            int remainingCount = extFileInfoByExtFileId.Count;
            for (Element extFileElement = extFileDocument.HeadElement.FirstChild; extFileElement != null && remainingCount > 0; extFileElement = extFileElement.NextSib)
            {
                string extFileId = extFileElement.GetStringAttribute(XMLTagStrings.GetTag("id"));
                if (extFileInfoByExtFileId.ContainsKey(extFileId))
                {
                    // An entry whose id never appears in extFileDocument keeps an unset XssId.
                    extFileInfoByExtFileId[extFileId].XssId = extFileElement.GetStringAttribute(XMLTagStrings.GetTag("xssFilename"));
                    remainingCount = checked(remainingCount - 1);
                }
            }
            Dictionary<string, List<IResponseImageAnswer>> responseImageAnswersByFolderId = GetResponseImageAnswersByFolderId(extFileInfoByExtFileId);
            // Answers in a folder with no images get null; answers sharing a folder receive the
            // same list instance.
            imageAnswersByFolderId.ForEach(delegate (KeyValuePair<string, List<IResponseAnswer>> kvp)
            {
                List<IResponseImageAnswer> attachedImageAnswers = responseImageAnswersByFolderId.ContainsKey(kvp.Key) ? responseImageAnswersByFolderId[kvp.Key] : null;
                kvp.Value.ForEach(delegate (IResponseAnswer answer)
                {
                    answer.AttachedImageIds = attachedImageAnswers;
                });
            });
        }

        /// <summary>
        /// True if any answer in any group instance is an image-attachment answer; computed on the
        /// first call and cached.
        /// </summary>
        public bool HasAttachImageControls()
        {
            bool? hasAttachImageControls = _hasAttachImageControls;
            if (!hasAttachImageControls.HasValue)
            {
                _hasAttachImageControls = Responses.Groups.Any((KeyValuePair<string, IResponseGroup> g) => g.Value.GroupInstances.Any((KeyValuePair<string, IResponseGroupInstance> gi) => gi.Value.Answers.Any((KeyValuePair<string, IResponseAnswer> a) => a.Value.AnswerType == AnswerType.ImageAttachments)));
            }
            return _hasAttachImageControls ?? false;
        }

        /// <summary>
        /// True if any image-attachment answer lacks subfolder translations, meaning its images
        /// live in the plain IdInEst folder that GetImageFolderId returns.
        /// </summary>
        public bool UsesFormDefaultImageFolder()
        {
            bool? usesFormDefaultImageFolder = _usesFormDefaultImageFolder;
            if (!usesFormDefaultImageFolder.HasValue)
            {
                _usesFormDefaultImageFolder = Responses.Groups.Any((KeyValuePair<string, IResponseGroup> g) => g.Value.GroupInstances.Any((KeyValuePair<string, IResponseGroupInstance> gi) => gi.Value.Answers.Any((KeyValuePair<string, IResponseAnswer> a) => a.Value.AnswerType == AnswerType.ImageAttachments && a.Value.ImageSubfolderName?.Translations == null)));
            }
            return _usesFormDefaultImageFolder ?? false;
        }

        /// <summary>
        /// Maps each subfolder folder id to its display name in cultureCode; answers without
        /// subfolder translations are skipped, so the default folder is not listed. Instances are
        /// numbered in GroupInstanceOrder, and the number is appended only when the group has more
        /// than one instance: two instances with subfolder "Roof" give "Roof (1)" and "Roof (2)".
        /// The first answer to produce a folder id sets its name.
        /// </summary>
        public Dictionary<string, string> GetImageSubFoldersById(string cultureCode)
        {
            Dictionary<string, string> imageSubFoldersById = new Dictionary<string, string>();
            foreach (IResponseGroup group in Responses.Groups.Values)
            {
                // Numbering restarts at 1 for each group.
                int orderNumber = 1;
                using (List<string>.Enumerator enumerator2 = group.GroupInstanceOrder.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        string instanceId = enumerator2.Current;
                        group.GroupInstances[instanceId].Answers.Values.ForEach(delegate (IResponseAnswer a)
                        {
                            if (a.ImageSubfolderName?.Translations != null && !imageSubFoldersById.ContainsKey(GetImageFolderId(instanceId, a.ImageSubfolderName)))
                            {
                                imageSubFoldersById.Add(GetImageFolderId(instanceId, a.ImageSubfolderName), a.ImageSubfolderName.ToString(cultureCode) + ((group.GroupInstanceOrder.Count > 1) ? $" ({orderNumber})" : ""));
                            }
                        });
                        orderNumber = checked(orderNumber + 1);
                    }
                }
            }
            return imageSubFoldersById;
        }

        /// <summary>
        /// Returns a 1-based position. An instanceId not in the order gives 0, because IndexOf
        /// returns -1, and an unknown groupId throws KeyNotFoundException.
        /// </summary>
        public int GetOrderNumberOfGroupInstance(string groupId, string instanceId)
        {
            return checked(1 + Responses.Groups[groupId].GroupInstanceOrder.IndexOf(instanceId));
        }

        public int GetCountOfGroupInstances(string groupId)
        {
            return Responses.Groups[groupId].GroupInstanceOrder.Count;
        }

        public bool InEstDataAtCreation()
        {
            // Determines if the form's metadata was retrieved from the estimate or if it was initialized
            // for the purpose of creating a new piece of data
            return !_newlyCreated;
        }

        /// <summary>
        /// Groups image-attachment answers by the id GetImageFolderId gives them, so all answers
        /// without subfolder translations fall under IdInEst. Only instances named in
        /// GroupInstanceOrder are visited, and each must exist in GroupInstances.
        /// </summary>
        public Dictionary<string, List<IResponseAnswer>> GetImageAnswersByFolderId()
        {
            Dictionary<string, List<IResponseAnswer>> imageAnswersByFoldersById = new Dictionary<string, List<IResponseAnswer>>();
            foreach (IResponseGroup imageAnswersByGroup in Responses.Groups.Values)
            {
                using (List<string>.Enumerator enumerator2 = imageAnswersByGroup.GroupInstanceOrder.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        string instanceId = enumerator2.Current;
                        imageAnswersByGroup.GroupInstances[instanceId].Answers.Values.Where((IResponseAnswer a) => a.AnswerType == AnswerType.ImageAttachments).ForEach(delegate (IResponseAnswer iAnswer)
                        {
                            string text = GetImageFolderId(instanceId, iAnswer.ImageSubfolderName);
                            if (!imageAnswersByFoldersById.ContainsKey(text))
                            {
                                imageAnswersByFoldersById.Add(text, new List<IResponseAnswer>());
                            }
                            imageAnswersByFoldersById[text].Add(iAnswer);
                        });
                    }
                }
            }
            return imageAnswersByFoldersById;
        }

        /// <summary>
        /// A group id listed twice in GroupOrder makes Dictionary.Add throw.
        /// </summary>
        private Responses GetInitialResponses(IJsonFormTemplate newForm)
        {
            Responses responses = new Responses
            {
                Groups = new Dictionary<string, IResponseGroup>()
            };
            newForm.GroupOrder.ForEach(delegate (string grpId)
            {
                IJsonFormGroup jsonFormGroup = newForm.Groups[grpId];
                responses.Groups.Add(grpId, new ResponseGroup(grpId, jsonFormGroup));
            });
            return responses;
        }

        /// <summary>
        /// Walks the children of the estimate's IMAGES element and keeps only those whose filterID
        /// names a folder that has image answers. Each kept element adds two entries, keyed by
        /// image id and by thumbnail id, and the image entry records its thumbnail id. A repeated
        /// id keeps its first entry.
        /// </summary>
        private Dictionary<string, ExtFileInfo> GetExtFileInfoByExtFileId(Document estimateDocument, Dictionary<string, List<IResponseAnswer>> imageAnswersByFolderId)
        {
            Dictionary<string, ExtFileInfo> extFileInfoByExtFileId = new Dictionary<string, ExtFileInfo>();
            for (Element imageElement = EstPathInterface.GetElementFromDoc(estimateDocument, "IMAGES").FirstChild; imageElement != null; imageElement = imageElement.NextSib)
            {
                string folderId = imageElement.GetStringAttribute(XMLTagStrings.GetTag("filterID"));
                if (!imageAnswersByFolderId.ContainsKey(folderId))
                {
                    continue;
                }
                string imageId = imageElement.GetStringAttribute(XMLTagStrings.GetTag("extFile_image"));
                string thumbnailId = imageElement.GetStringAttribute(XMLTagStrings.GetTag("extFile_iconImage"));
                ExtFileInfo extFileInfo = new ExtFileInfo(imageId, isImage: true, folderId, thumbnailId);
                ExtFileInfo value = new ExtFileInfo(thumbnailId, isImage: false, folderId, null);
                if (!extFileInfoByExtFileId.ContainsKey(imageId))
                {
                    extFileInfoByExtFileId.Add(imageId, extFileInfo);
                }
                if (!extFileInfoByExtFileId.ContainsKey(thumbnailId))
                {
                    extFileInfoByExtFileId.Add(thumbnailId, value);
                }
            }
            return extFileInfoByExtFileId;
        }

        private Dictionary<string, List<IResponseImageAnswer>> GetResponseImageAnswersByFolderId(Dictionary<string, ExtFileInfo> extFileInfoByExtFileId)
        {
            Dictionary<string, List<ExtFileInfo>> imageExtFileInfosByFolderId = new Dictionary<string, List<ExtFileInfo>>();
            // Only image entries are grouped here; thumbnails are reached through each image's
            // ThumbnailId.
            extFileInfoByExtFileId.Values.Where((ExtFileInfo f) => f.IsImage).ForEach(delegate (ExtFileInfo image)
            {
                if (!imageExtFileInfosByFolderId.ContainsKey(image.FolderId))
                {
                    imageExtFileInfosByFolderId.Add(image.FolderId, new List<ExtFileInfo>());
                }
                imageExtFileInfosByFolderId[image.FolderId].Add(image);
            });
            imageExtFileInfosByFolderId.Values.ForEach(delegate (List<ExtFileInfo> imageList)
            {
                imageList.ForEach(delegate (ExtFileInfo image)
                {
                    // The thumbnail's storage id comes from its own entry, filled in during the
                    // extFileDocument scan.
                    image.ThumbnailXssId = extFileInfoByExtFileId[image.ThumbnailId].XssId;
                });
            });
            Dictionary<string, List<IResponseImageAnswer>> responseImageAnswersByFolderId = new Dictionary<string, List<IResponseImageAnswer>>();
            imageExtFileInfosByFolderId.ForEach(delegate (KeyValuePair<string, List<ExtFileInfo>> kvp)
            {
                // One ResponseImageAnswer per image, pairing the image and thumbnail storage ids
                // in the order the entries were enumerated.
                responseImageAnswersByFolderId.Add(kvp.Key, new List<IResponseImageAnswer>(kvp.Value.Select((ExtFileInfo f) => new ResponseImageAnswer(f.XssId, f.ThumbnailXssId)).ToList()));
            });
            return responseImageAnswersByFolderId;
        }

        /// <summary>
        /// Compares Titles with the invariant culture. A null argument returns 1, placing this
        /// instance after it, and an object of another type throws InvalidCastException at the
        /// cast.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            JsonFormEstData r = (JsonFormEstData)obj;
            if (r != null)
            {
                return string.Compare(Title, r.Title, StringComparison.InvariantCulture);
            }
            return 1;
        }
    }
}
