using Shared.Documents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Jalterel.Core.Project.Extensions.ProjDoc;
using System.IO.Abstractions;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project.Documents
{
    /// <summary>
    /// Manages the documents stored under the base path: local files, downloads in progress and
    /// failed downloads. It also uploads and deletes documents and resequences the estimate.
    /// </summary>
    public class DocumentsModel
    {
        // for reading file names
        private const int IDIndex = 0;
        /// <summary>
        /// Local file names follow the pattern ID.Description.FileTime, split on '.'.
        /// </summary>
        private const int DescriptionIndex = 1;
        private const int DateIndex = 2;

        private readonly string _basePath;
        private readonly IXm8EstimateOperations _estimateOperations;
        private readonly EstData _estimateData;

        /// <summary>
        /// Underlying file system that we are doing file IO with.
        /// </summary>
        public IFileSystem FileSystem { get; private set; }

        /// <summary>
        /// Return current downloads from the Document Download Manager.
        /// </summary>
        public List<DocumentDownloadMeta> CurrentDownloads => DownloadManager.CurrentDownloads;

        /// <summary>
        /// Return failed downloads from the Document Download Manager.
        /// </summary>
        public List<DocumentDownloadMeta> FailedDownloads => DownloadManager.FailedDownloads;
        
        /// <summary>
        /// List of documents that are currently downloaded to the device.
        /// </summary>
        public List<DocumentModel> CurrentDocuments { get; private set; }

        /// <summary>
        /// List of all documents (even those that are undergoing download).
        /// </summary>
        public List<DocumentModel> AllDocuments { get; private set; }

        public bool IsAssignment => _estimateData.EstimateDoc.Info.IsAsgn();

        public IAvailableDocumentsModel AvailableDocuments { get; private set; }

        /// <summary>
        /// The guid for this project
        /// </summary>
        public string ProjectGUID { get; set; }
        public string ProjectCode { get; set; }
        public string ProfileCode { get; set; }

        public bool IsFEMAFloodProject => _estimateData.EstimateDoc.Info.IsFemaFlood();

        private IDocumentDownloadManager DownloadManager { get; set; }

        public DocumentsModel(IXm8EstimateOperations estimateOperations, 
            EstData estimateData, IAvailableDocumentsModel availableDocuments, IDocumentDownloadManager downloadManager,
            IFileSystem fileSystem, string basePath)
        {
            _estimateOperations = estimateOperations;
            _estimateData = estimateData;
            FileSystem = fileSystem;
            _basePath = basePath;

            AvailableDocuments = availableDocuments;

            DownloadManager = downloadManager;

            CurrentDocuments = new List<DocumentModel>();
            AllDocuments = new List<DocumentModel>();
        }

        /// <summary>
        /// Updates the list of current documents.
        /// </summary>
        public void UpdateCurrentDocuments()
        {
            UpdateDocumentsFromFileSystem(CurrentDocuments);
            CurrentDocuments.Sort();
        }

        /// <summary>
        /// Updates list of all documents, including current ones.
        /// </summary>
        public void UpdateAllDocuments()
        {
            // Downloads in progress and failed downloads are both filtered by ProjectGUID.
            UpdateDocumentsFromFileSystem(AllDocuments);

            // include docs that are currently being downloaded
            CurrentDownloads.Where(meta => meta.ProjectGUID == ProjectGUID).ToList().ForEach((meta) =>
            {
                AllDocuments.Add(new DocumentModel()
                {
                    ID = meta.Element.Code,
                    Description = meta.Element.Description,
                    ProjectCode = meta.ProjectCode,
                    InsuredName = _estimateData.EstimateDoc.Contacts.Client?.Name,
                    Date = meta.Date,
                    URI = meta.FilePath,
                    State = DocumentModel.DocumentState.IsDownloading
                });
            });

            // include docs that have failed downloading for some reason
            AllDocuments.AddRange(
                from meta in FailedDownloads 
                where meta.ProjectGUID == ProjectGUID 
                select new DocumentModel()
                {
                    ID = meta.Element.Code,
                    Description = meta.Element.Description,
                    ProjectCode = meta.ProjectCode,
                    InsuredName = _estimateData.EstimateDoc.Contacts.Client?.Name,
                    Date = meta.Date,
                    URI = meta.FilePath,
                    State = DocumentModel.DocumentState.IsFailedDownload
                }
            );

            AllDocuments.Sort();
        }

        /// <summary>
        /// Creates a download request for the given document and starts it through the download manager.
        /// </summary>
        /// <param name="document">DocumentListElement object from the carrier list.</param>
        /// <param name="cultureCode">CultureCode for this document.</param>
        /// <returns>The download request that was started.</returns>
        public DocumentDownloadMeta StartDocumentDownload(DocumentListElement document, string cultureCode = null)
        {
            var meta = new DocumentDownloadMeta
            {
                Element = document,
                ProjectGUID = this.ProjectGUID,
                ProjectCode = this.ProjectCode,
                ProfileCode = this.ProfileCode,
                CultureCode = cultureCode,
                FileSystem = this.FileSystem,
                BasePath = _basePath
            };

            DownloadManager.StartDownload(meta);

            return meta;
        }

        /// <summary>
        /// Purpose of the this method is to take a DocumentModel and upload it to the cloud.
        /// </summary>
        /// <param name="document">DocumentModel to upload</param>
        /// <returns>A <see cref="System.Threading.Tasks.Task"/> for the method.</returns>
        public async System.Threading.Tasks.Task UploadDocumentAsync(DocumentModel document)
        {
            var uploadRequest = new UploadDocumentRequest
            {
                DocumentBytes = FileSystem.File.ReadAllBytes(document.URI),
                DocName = document.Description,
                DocTitle = document.Description,
                Ext = ".pdf",
                AttachToEstimate = false,
            };

            var projectApi = NetworkApi.Resolve<IProjectApi>();
            await projectApi.Execute(t => t.UploadDocument(ProjectGUID, uploadRequest));
        }

        /// <summary>
        /// Determines whether the download message has content and was sent by this model's download manager.
        /// </summary>
        /// <returns><c>true</c> if this instance should handle download message the specified message; otherwise, <c>false</c>.</returns>
        /// <param name="message">Message.</param>
        public bool ShouldHandleDownloadMessage(DocumentDownloadMessage message) => message.Content != null && message.Sender == DownloadManager;

        /// <summary>
        /// Deletes a downloaded document.
        /// </summary>
        /// <param name="index">Document index in the currentDocuments list.</param>
        public void DeleteDocument(int index)
        {
            // An index outside the list is ignored silently.
            if (index >= 0 && index < CurrentDocuments.Count)
            {
                DeleteDocument(CurrentDocuments[index]);
            }
        }

        /// <summary>
        /// Deletes a downloaded document.  It will delete the document as well as remove it
        /// from the list.  If there is a failed download as well, it will remove it from
        /// the list of failed downloads
        /// </summary>
        /// <param name="doc">DocumentModel object to delete.</param>
        public void DeleteDocument(DocumentModel doc)
        {
            // A document with a URI that is not a failed download is deleted from disk. Any other
            // is treated as a failed download and dropped from the manager's failed list.
            if (doc.State != DocumentModel.DocumentState.IsFailedDownload && !string.IsNullOrEmpty(doc.URI))
            {
                FileSystem.File.Delete(doc.URI);
            }
            else
            {
                // A match needs the date, code, description and file path all to be equal.
                var failedDoc = FailedDownloads.Find(m => IsSameItem(doc, m));
                if (failedDoc != null)
                {
                    FailedDownloads.Remove(failedDoc);
                }
            }
            // The document is removed by reference, so it must be the same instance held in the
            // lists.
            CurrentDocuments.Remove(doc);
            AllDocuments.Remove(doc);
        }

        private bool IsSameItem(DocumentModel doc, DocumentDownloadMeta meta) => doc.Date.Equals(
            meta.Date) && doc.ID == meta.Element.Code && doc.Description == meta.Element.Description && doc.URI == meta.FilePath;

        /// <summary>
        /// This method will populate a given list of DocumentModels with data from
        /// the the file system.
        /// </summary>
        /// <param name="list">List to populate.</param>
        private void UpdateDocumentsFromFileSystem(List<DocumentModel> list)
        {
            list.Clear();
            var fileURIs = FileSystem.Directory.GetFiles(_basePath);
            foreach (var fileURI in fileURIs)
            {
                var fileName = FileSystem.Path.GetFileName(fileURI);
                var formattedName = fileName.Split('.');
                var doc = new DocumentModel();
                // Because of the split on '.', a file name with fewer than two dots makes the
                // later indexes throw IndexOutOfRangeException. A description containing a dot
                // would move the date part.
                doc.ID = formattedName[IDIndex];
                doc.Description = formattedName[DescriptionIndex];
                doc.ProjectCode = ProjectCode;
                doc.InsuredName = _estimateData?.EstimateDoc?.Contacts?.Client?.Name;
                try
                {
                    // If the date part cannot be parsed, Date stays at DateTime.MinValue and the
                    // document is still listed.
                    doc.Date = DateTime.FromFileTime(Convert.ToInt64(formattedName[DateIndex]));
                }
                catch
                {
                    Console.WriteLine("UpdateDocumentsFromFileSystem: failed to get date from file");
                }

                doc.URI = FileSystem.Path.Combine(_basePath, fileName);
                doc.State = DocumentModel.DocumentState.IsLocal;
                list.Add(doc);
            }
        }

        /// <summary>
        /// Resequences the estimate's line numbers
        /// </summary>
        public void ResequenceLineNumbers()
        {
            _estimateData.ResequenceWithCheckForCustomCategoryOrder();
            // Resequencing changes the estimate, so the cached list of available documents is
            // cleared to make the next update rebuild it.
            AvailableDocuments.Documents.Clear();
            _estimateOperations.SaveEstimate(_estimateData);
        }

        /// <summary>
        /// Sorts the estimate's line items by price list for a FEMA flood project and saves the estimate.
        /// </summary>
        public void ResequenceFEMAFloodProject()
        {
            SortLineItems.SortItemsByPlDoc(_estimateData);
            AvailableDocuments.Documents.Clear();
            _estimateOperations.SaveEstimate(_estimateData);
        }
    }
}
