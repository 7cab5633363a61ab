/*
 * Checks that deleting a document whose download failed removes it from the download manager's
 * failed list, so the next UpdateAllDocuments lists nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixrerio.Data.NetworkingModels;
using Shared.Documents;
using Shared.Project.Documents;
using Xunit;

namespace Ixrerio.Tests
{
    public class SharedProjectDocumentsTests
    {
        /// <summary>
        /// The model reads only the two lists here; the start, fail and complete calls do nothing.
        /// </summary>
        class DownloadsStandIn : IDocumentDownloadManager
        {
            public List<DocumentDownloadMeta> CurrentDownloads { get; } = new List<DocumentDownloadMeta>();
            public List<DocumentDownloadMeta> FailedDownloads { get; } = new List<DocumentDownloadMeta>();
            public void StartDownload(DocumentDownloadMeta document) { }
            public void DocumentFailedDownload(DocumentDownloadMeta doc, Exception exception = null) { }
            public void DocumentCompletedDownload(DocumentDownloadMeta doc) { }
        }

        [Fact]
        public void DeletingAFailedDownloadDropsItFromTheFailedList()
        {
            string folder = Path.Combine(Path.GetTempPath(), "documents-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var downloads = new DownloadsStandIn();
                // The failed entry's ProjectGUID matches the model's, and no file is written at
                // its path.
                downloads.FailedDownloads.Add(new DocumentDownloadMeta
                {
                    Element = new DocumentListElement { Code = "RPT", Description = "Report" },
                    ProjectGUID = "G1",
                    FilePath = Path.Combine(folder, "RPT.Report.1.pdf")
                });
                // Nulls fill constructor slots this test does not use; ProjectGUID G1 lets the
                // model pick up the failed entry.
                var model = new DocumentsModel(null, EstimateBuilder.Estimate("P1"), null, downloads, new System.IO.Abstractions.FileSystem(), folder) { ProjectGUID = "G1" };

                // The first update brings the failed entry into AllDocuments, so there is an entry
                // at index 0 to delete.
                model.UpdateAllDocuments();
                model.DeleteDocument(model.AllDocuments[0]);
                model.UpdateAllDocuments();

                Assert.Empty(downloads.FailedDownloads);
                Assert.Empty(model.AllDocuments);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
