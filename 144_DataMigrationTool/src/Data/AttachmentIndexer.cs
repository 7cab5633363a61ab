/*
 * Sorts the files of one project found in the cache into backup actions, matching each file name
 * against the project's image documents and attached documents. The constructor builds the lookup
 * tables: image and annotation file names to image ID, image ID to its document and file names,
 * and attachment file names to their documents. PopulateBackupActions rebuilds the action list
 * from a set of files, and PerformBackupActions then runs each action in the order it was added.
 * An image and its annotation arrive as separate files, so both are routed into the same
 * XssImageBackupAction for that image ID.
 */
using System.Collections.Generic;
using System.IO;
using Shared.Util;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace DataMigrationTool.Data
{
    public class AttachmentIndexer
    {
        private readonly string _attachmentDirectory;
        /// <summary>
        /// Item1 is the image document, Item2 its annotation file name and Item3 its image file
        /// name; either name may be null when the document has no such reference.
        /// </summary>
        private readonly Dictionary<int, System.Tuple<IImageDoc, string, string>> _projImageDocInfo = new DefaultValueDictionary<int, System.Tuple<IImageDoc, string, string>>();
        private readonly Dictionary<string, int> _imageIdDictionary = new Dictionary<string, int>();
        private readonly Dictionary<string, IAttachedDocument> _attachedDocsDictionary = new Dictionary<string, IAttachedDocument>();
        private readonly List<AbstractBackupAction> _listOfBackupActions = new List<AbstractBackupAction>();
        /// <summary>
        /// One image action per image ID, so the second file of an image reuses the action created
        /// by the first.
        /// </summary>
        private readonly Dictionary<int, XssImageBackupAction> _listOfImageBackupActions = new DefaultValueDictionary<int, XssImageBackupAction>();

        public AttachmentIndexer(string attachmentDirectory, IProjImagesDoc projImagesDoc, IAttachedDocuments attachedDocuments)
        {
            _attachmentDirectory = attachmentDirectory;
            IndexImages(projImagesDoc);
            IndexAttachments(attachedDocuments);
        }

        public void PopulateBackupActions(List<FileInfo> attachmentsNotArchived)
        {
            // Both collections are cleared before the null check, so a call with null also
            // discards the actions from any earlier call.
            _listOfImageBackupActions.Clear();
            _listOfBackupActions.Clear();

            if (attachmentsNotArchived == null)
            {
                return;
            }

            foreach (var attachment in attachmentsNotArchived)
            {
                var fileName = attachment.Name;
                // Image names are checked first, so a name found in both indexes is handled as an
                // image; files found in neither index are skipped.
                if (_imageIdDictionary.ContainsKey(fileName))
                {
                    UpdateImageBackupAction(attachment);
                }
                else if (_attachedDocsDictionary.ContainsKey(fileName))
                {
                    // The copy is named after the attached document's Filename, not after the
                    // cache file's own name.
                    _listOfBackupActions.Add(new XssBackupAction(attachment.FullName, _attachmentDirectory, _attachedDocsDictionary[fileName].Filename));
                }
            }
        }

        public void PerformBackupActions()
        {
            foreach (var backupAction in _listOfBackupActions)
            {
                backupAction.PerformSafeCopy();
            }
        }

        private void UpdateImageBackupAction(FileInfo imageFileInfo)
        {
            var fileName = imageFileInfo.Name;
            var imageId = _imageIdDictionary[fileName];
            var imageName = _projImageDocInfo[imageId].Item1.Type;
            // Reuses the action already registered for this image ID; otherwise a new action takes
            // the image document's Type as the target base name.
            var imageBackupAction = _listOfImageBackupActions.ContainsKey(imageId) ? _listOfImageBackupActions[imageId] : new XssImageBackupAction(_attachmentDirectory, imageName);
            if (!_listOfImageBackupActions.ContainsKey(imageId))
            {
                _listOfImageBackupActions.Add(imageId, imageBackupAction);
            }

            // The flag is true when this file's name equals the annotation name stored for the
            // image, so it fills the annotation slot; any other match fills the image slot.
            imageBackupAction.AddXssImage(imageFileInfo.FullName, _projImageDocInfo[_imageIdDictionary[fileName]].Item2 == fileName);

            // Stops the shared image action from being queued a second time when its second file
            // arrives.
            if (!_listOfBackupActions.Contains(imageBackupAction))
            {
                _listOfBackupActions.Add(imageBackupAction);
            }
        }

        private void IndexAttachments(IAttachedDocuments attachedDocs)
        {
            foreach (var doc in attachedDocs.Items)
            {
                // Dictionary.Add throws on a duplicate or null cache file name, which aborts
                // construction of the indexer.
                _attachedDocsDictionary.Add(doc.FileReference.XssFileName, doc);
            }
        }

        private void IndexImages(IProjImagesDoc projImagesDoc)
        {
            _projImageDocInfo.Clear();
            _imageIdDictionary.Clear();

            foreach (var projImageDoc in projImagesDoc.Items)
            {
                var annotationImageFileName = projImageDoc.AnnotationImageReference?.XssFileName;
                var imageFileName = projImageDoc.ImageReference?.XssFileName;
                var projKey = projImageDoc.ID;
                // Add throws if two image documents share an ID.
                _projImageDocInfo.Add(projKey, new System.Tuple<IImageDoc, string, string>(projImageDoc, annotationImageFileName, imageFileName));
                if (!string.IsNullOrEmpty(annotationImageFileName))
                {
                    // Add throws if this name is already mapped, for example when two image
                    // documents point at the same cache file.
                    _imageIdDictionary.Add(annotationImageFileName, projKey);
                }
                if (!string.IsNullOrEmpty(imageFileName))
                {
                    _imageIdDictionary.Add(imageFileName, projKey);
                }
            }
        }
    }
}
