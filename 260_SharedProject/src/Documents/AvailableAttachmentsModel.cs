/*
 * Builds a sorted list of PDF attachments for one estimate from two sources: the estimate
 * document's manually attached files and its generated attachments. UpdateAvailableDocumentsAsync
 * checks the estimate data first. It then replaces Documents with a fresh list, appends the manual
 * entries followed by the generated ones, and sorts the result by Description. The static
 * HasManuallyAttachedDocs and HasXAAttachedDocs checks use the same filters as the two list
 * builders, so each one tells whether that source would add any entries. The estimate data given
 * to the constructor is not checked until an update runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Pricelist.Extensions.PLDoc;
using Core.Sys.XactDocs;

namespace Shared.Project.Documents
{
    public class AvailableAttachmentsModel : IAvailableDocumentsModel
    {
        /// <summary>
        /// Compared case-insensitively, so ".PDF" and ".Pdf" also match.
        /// </summary>
        private const string PDFExtension = ".pdf";
        
        /// <summary>
        /// May be null at construction; ValidateData rejects it only when an update runs.
        /// </summary>
        private EstData _estimateData;
        /// <summary>
        /// Each update assigns a new list, so a caller still holding the old reference keeps the
        /// stale contents.
        /// </summary>
        public List<DocumentListElement> Documents { get; private set; }

        public AvailableAttachmentsModel(EstData estimateData)
        {
            Documents = new List<DocumentListElement>();
            _estimateData = estimateData;
        }

        public static bool HasManuallyAttachedDocs(EstData estimateData)
        {
            // Any stops at the first PDF it finds and returns false for an empty collection.
            return estimateData.EstimateDoc.AttachedDocs.Any(doc => {
                return IsManuallyAttachedDocument(doc);
            });
        }

        public static bool HasXAAttachedDocs(EstData estimateData)
        {
            // Uses the same filter as GetXAAttachedDocsList and returns on the first match.
            foreach (AttachmentDoc doc in estimateData.EstimateDoc.Attachments.Items)
            {
                if (IsXAAttachedDocument(doc))
                {
                    return true;
                }
            }

            return false;
        }

        public async System.Threading.Tasks.Task<List<DocumentListElement>> UpdateAvailableDocumentsAsync()
        {
            // Throws before Documents is reassigned, so a failed update leaves the previous list
            // in place.
            ValidateData();

            Documents = new List<DocumentListElement>();
            Documents.AddRange(GetManuallyAttachedDocsList());
            Documents.AddRange(GetXAAttachedDocsList());
            // Entries from both sources are interleaved by a culture-sensitive string comparison,
            // e.g. a generated "Invoice" sorts ahead of a manual "Photos".
            Documents.Sort((a, b) => a.Description.CompareTo(b.Description));
            return Documents;
        }

        private IList<DocumentListElement> GetManuallyAttachedDocsList()
        {
            var attachedDocs = _estimateData.EstimateDoc.AttachedDocs;

            IList<DocumentListElement> attachedDocsList = new List<DocumentListElement>();

            foreach (var attachedDoc in attachedDocs)
            {
                if (IsManuallyAttachedDocument(attachedDoc))
                {
                    // The description is the file name without its extension, so "Roof Photos.pdf"
                    // becomes "Roof Photos".
                    var docListElement = new DocumentListElement
                    {
                        Code = attachedDoc.GetExistingAttachmentFile(),
                        Description = Path.GetFileNameWithoutExtension(attachedDoc.Filename)
                    };
                    attachedDocsList.Add(docListElement);
                }
            }

            return attachedDocsList;
        }

        private IList<DocumentListElement> GetXAAttachedDocsList()
        {
            var xaDocs = _estimateData.EstimateDoc.Attachments;
            IList<DocumentListElement> attachedDocsList = new List<DocumentListElement>();
            
            foreach (AttachmentDoc xaDoc in xaDocs.Items)
            {
                if (IsXAAttachedDocument(xaDoc))
                {
                    var docListElement = new DocumentListElement
                    {
                        Code = xaDoc.GetExistingAttachmentFile(CreateAttachmentOptions.None),
                    };

                    // Prefers the attachment's Name. When that is null, empty or whitespace, it
                    // falls back to the original file name, so a Name of "  " with "report.pdf"
                    // gives "report".
                    if (!string.IsNullOrWhiteSpace(xaDoc.Name))
                    {
                        docListElement.Description = xaDoc.Name;
                    }
                    else
                    {
                        docListElement.Description = Path.GetFileNameWithoutExtension(xaDoc.OrigFilename);
                    }
                    attachedDocsList.Add(docListElement);
                }
            }

            return attachedDocsList;
        }

        /// <summary>
        /// This method is used to validate that the document data has estimate.
        /// </summary>
        private void ValidateData()
        {
            if (_estimateData == null)
            {
                throw new InvalidOperationException("Estimate Data must not be null.");
            }
        }

        /// <summary>
        /// Given the manually attached document file, check the extension and 
        /// determine whether it is a valid PDF file.
        /// </summary>
        /// <param name="doc">Manually attached document.</param>
        /// <returns>True if PDF file, false otherwise.</returns>
        private static bool IsManuallyAttachedDocument(AttachedDocument doc)
        {
            // GetExtension takes only the last dot segment, so "a.b.pdf" yields ".pdf". A name
            // with no extension yields an empty string, which does not match.
            var extension = Path.GetExtension(doc.Filename);
            return extension.Equals(PDFExtension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Given the XA generated document file, check the extension and 
        /// determine whether it is a valid PDF file.
        /// </summary>
        /// <param name="doc">XA generated document.</param>
        /// <returns>True if generated PDF file, false otherwise.</returns>
        private static bool IsXAAttachedDocument(AttachmentDoc doc)
        {
            var extension = Path.GetExtension(doc.OrigFilename);

            // The generated check runs first, using the file reference's legacy ID. The extension
            // is compared only when that check passes.
            return doc.GetIsXactNetGenerated(doc.FileReference.LegacyID) && extension.Equals(PDFExtension, StringComparison.OrdinalIgnoreCase);
        }
    }
}
