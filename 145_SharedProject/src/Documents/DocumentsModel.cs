/*
 * Keeps two document lists for one project. One holds the files in a base folder on disk; the
 * other holds the same files plus this project's in-flight and failed downloads, taken from a
 * download manager. Each update call rebuilds and sorts its list from scratch, and a deletion
 * removes the item from both lists. The model also starts downloads and uploads for the project
 * and can resequence the estimate's line items, emptying the available documents list and saving
 * the estimate afterwards. ProjectGUID, ProjectCode and ProfileCode are settable and are read when
 * filtering downloads and building requests, so they need to be set before those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Documents;
using Shared.Networking.Api;
using Shared.Util;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Data.NetworkingModels;
using System.IO;
using Ixrerio.Data.Contact;
using System.IO.Abstractions;
using TinyMessenger;
using Jalterel.Core.Project;


namespace Shared.Project.Documents
{
    public class DocumentsModel
    {
        /// <summary>
        /// Positions in a file name split on '.', which is expected to read ID.Description.FileTime
        /// followed by anything else; for example, "A1.Estimate.&lt;filetime&gt;.pdf" gives the ID
        /// "A1" and the description "Estimate".
        /// </summary>
        private const int IDIndex = 0;
        private const int DescriptionIndex = 1;
        private const int DateIndex = 2;
        /// <summary>
        /// Folder scanned for local documents, and handed to each download as its target base path.
        /// </summary>
        private readonly string _basePath;
        private readonly IXm8EstimateOperations _estimateOperations;
        private readonly EstData _estimateData;

        public IFileSystem FileSystem { get; private set; }

        IDocumentDownloadManager DownloadManager { get; set; }

        public List<DocumentModel> CurrentDocuments { get; private set; }
        public List<DocumentModel> AllDocuments { get; private set; }

        /// <summary>
        /// Read straight from the manager on each access; these lists cover all projects until
        /// filtered by ProjectGUID.
        /// </summary>
        public List<DocumentDownloadMeta> CurrentDownloads => DownloadManager.CurrentDownloads;

        public List<DocumentDownloadMeta> FailedDownloads => DownloadManager.FailedDownloads;

        public bool IsAssignment => _estimateData.EstimateDoc.Info.IsAsgn;

        public IAvailableDocumentsModel AvailableDocuments { get; private set; }

        public string ProjectGUID { get; set; }

        public string ProjectCode { get; set; }

        public string ProfileCode { get; set; }
        
        public bool IsFEMAFloodProject => _estimateData.EstimateDoc.Info.IsFemaFlood;

        public DocumentsModel(
            IXm8EstimateOperations estimateOperations,
            EstData estimateData,
            IAvailableDocumentsModel availableDocuments,
            IDocumentDownloadManager downloadManager,
            IFileSystem fileSystem,
            string basePath
        )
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
        /// Disk files only; downloads in progress or failed are not included.
        /// </summary>
        public void UpdateCurrentDocuments()
        {
            UpdateDocumentsFromFileSystem(CurrentDocuments);
            CurrentDocuments.Sort();
        }

        /// <summary>
        /// Rebuilds the list from disk, appends this project's downloading and failed entries
        /// marked by their state, and sorts the merged list with DocumentModel's default
        /// comparison.
        /// </summary>
        public void UpdateAllDocuments()
        {
            UpdateDocumentsFromFileSystem(AllDocuments);
            // In-flight downloads are filtered by project, like the failed ones below.
            CurrentDownloads.Where(meta => meta.ProjectGUID == ProjectGUID).ToList().ForEach(meta =>
                AllDocuments.Add(new DocumentModel()
                {
                    ID = meta.Element.Code,
                    Description = meta.Element.Description,
                    ProjectCode = meta.ProjectCode,
                    InsuredName = _estimateData.EstimateDoc.Contacts.Client?.Name,
                    Date = meta.Date,
                    URI = meta.FilePath,
                    State = DocumentModel.DocumentState.IsDownloading
                })
            );
            // Failed entries carry their intended file path, which DeleteDocument uses to match
            // them back to the manager's list.
            AllDocuments.AddRange(FailedDownloads.Where(meta => meta.ProjectGUID == ProjectGUID).Select(meta =>
                new DocumentModel()
                {
                    ID = meta.Element.Code,
                    Description = meta.Element.Description,
                    ProjectCode = meta.ProjectCode,
                    InsuredName = _estimateData.EstimateDoc.Contacts.Client?.Name,
                    Date = meta.Date,
                    URI = meta.FilePath,
                    State = DocumentModel.DocumentState.IsFailedDownload
                }));
            AllDocuments.Sort();
        }

        /// <summary>
        /// The meta carries the project identifiers, file system and base path the manager needs to
        /// place the file, and it is returned so the caller can track that download.
        /// </summary>
        public DocumentDownloadMeta StartDocumentDownload(DocumentListElement document, string cultureCode = null)
        {
            var meta = new DocumentDownloadMeta()
            {
                Element = document,
                ProjectGUID = ProjectGUID,
                ProjectCode = ProjectCode,
                ProfileCode = ProfileCode,
                CultureCode = cultureCode,
                FileSystem = FileSystem,
                BasePath = _basePath
            };
            DownloadManager.StartDownload(meta);
            return meta;
        }

        public async Task UploadDocumentAsync(DocumentModel document)
        {
            // The whole file is read into memory. The description is used as both name and title,
            // and the extension sent is always .pdf, whatever the file is.
            var uploadRequest = new UploadDocumentRequest()
            {
                DocumentBytes = FileSystem.File.ReadAllBytes(document.URI),
                DocName = document.Description,
                DocTitle = document.Description,
                Ext = ".pdf",
                AttachToEstimate = false
            };

            await NetworkApi.Resolve<IProjectApi>().Execute(t => t.UploadDocument(ProjectGUID, uploadRequest));
        }

        /// <summary>
        /// Accepts only messages that have content and were sent by this model's own download
        /// manager.
        /// </summary>
        public bool ShouldHandleDownloadMessage(DocumentDownloadMessage message)
            => message.Content != null && message.Sender == DownloadManager;

        /// <summary>
        /// The index refers to CurrentDocuments; an out-of-range index does nothing.
        /// </summary>
        public void DeleteDocument(int index)
        {
            if (index >= 0 && index < CurrentDocuments.Count)
            {
                DeleteDocument(CurrentDocuments[index]);
            }
        }

        /// <summary>
        /// A document with a file path that is not a failed download is removed from disk; any
        /// other is dropped from the failed list instead.
        /// </summary>
        public void DeleteDocument(DocumentModel doc)
        {
            if (doc.State != DocumentModel.DocumentState.IsFailedDownload && !string.IsNullOrEmpty(doc.URI))
            {
                FileSystem.File.Delete(doc.URI);
            }
            else
            {
                var failedDownload = FailedDownloads.Find(m => IsSameItem(doc, m));
                if (failedDownload != null)
                {
                    FailedDownloads.Remove(failedDownload);
                }
            }

            // Removed from both lists; a list that does not hold the document is left unchanged.
            CurrentDocuments.Remove(doc);
            AllDocuments.Remove(doc);
        }

        /// <summary>
        /// A failed download matches only when the date, code, description and file path are all
        /// equal.
        /// </summary>
        private bool IsSameItem(DocumentModel doc, DocumentDownloadMeta meta)
        {
            return doc.Date.Equals(meta.Date) && doc.ID == meta.Element.Code && doc.Description == meta.Element.Description && doc.URI == meta.FilePath;
        }

        /// <summary>
        /// Clears the list first so repeated updates do not duplicate entries, then turns each file
        /// in the folder into a local document.
        /// </summary>
        private void UpdateDocumentsFromFileSystem(List<DocumentModel> list)
        {
            list.Clear();

            var files = FileSystem.Directory.GetFiles(_basePath);
            foreach (var file in files)
            {
                var fileName = FileSystem.Path.GetFileName(file);
                var arr = fileName.Split('.');
                var doc = new DocumentModel();
                doc.ID = arr[IDIndex];
                doc.Description = arr[DescriptionIndex];
                doc.ProjectCode = ProjectCode;
                doc.InsuredName = _estimateData?.EstimateDoc?.Contacts?.Client?.Name;
                try
                {
                    // The third part is read as a Windows file time; if it is missing or not a
                    // number, the error is logged and Date keeps its default.
                    doc.Date = DateTime.FromFileTime(Convert.ToInt64(arr[DateIndex]));
                }
                catch
                {
                    Console.WriteLine("UpdateDocumentsFromFileSystem: failed to get date from file");
                }
                // The path is rebuilt from the base folder and the bare file name.
                doc.URI = FileSystem.Path.Combine(_basePath, fileName);
                doc.State = DocumentModel.DocumentState.IsLocal;
                list.Add(doc);
            }
        }

        /// <summary>
        /// Renumbers the estimate's line items, then empties the available documents list and saves
        /// the estimate; ResequenceFEMAFloodProject follows the same steps but reorders with
        /// SortItemsByPlDoc instead.
        /// </summary>
        public void ResequenceLineNumbers()
        {
            _estimateData.ResequenceLineNumbers();
            AvailableDocuments.Documents.Clear();
            _estimateOperations.SaveEstimate(_estimateData);
        }

        public void ResequenceFEMAFloodProject()
        {
            Ixrerio.Busi.EstimateData.SortLineItems.SortItemsByPlDoc(_estimateData);
            AvailableDocuments.Documents.Clear();
            _estimateOperations.SaveEstimate(_estimateData);
        }
    }
}
