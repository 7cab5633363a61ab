/*
 * Builds the list of PDF documents attached to an estimate from two sources: the estimate's
 * attached-document collection, and its attachments collection restricted to items whose own check
 * reports them as generated. UpdateAvailableDocumentsAsync first throws if no estimate data was
 * given, then rebuilds Documents from both lists and sorts the result by Description. The two
 * static Has methods apply the same filters, so a caller can test for content before building the
 * list. Although the update method is async in signature, it does all its work synchronously.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using System.IO;
using System;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using XactProjDocs = Jalterel.Core.Project.ProjDoc;

namespace Shared.Project.Documents
{
    public class AvailableAttachmentsModel : IAvailableDocumentsModel
    {
        /// <summary>
        /// Compared case-insensitively with file extensions, so ".PDF" also qualifies.
        /// </summary>
        private const string PDFExtension = ".pdf";

        /// <summary>
        /// Taken as-is from the constructor; a null value is only rejected when
        /// UpdateAvailableDocumentsAsync calls ValidateData.
        /// </summary>
        private EstData _estimateData;

        public AvailableAttachmentsModel(EstData estimateData)
        {
            this.Documents = new List<DocumentListElement>();
            this._estimateData = estimateData;
        }

        /// <summary>
        /// Each update assigns a new list, so a reference taken earlier keeps its old contents.
        /// </summary>
        public List<DocumentListElement> Documents { get; private set; }

        public static bool HasManuallyAttachedDocs(EstData estimateData)
        {
            // Any stops at the first match, so this is true as soon as one attached document has a
            // .pdf filename.
            return estimateData.EstimateDoc.AttachedDocs.Any(
                doc => IsManuallyAttachedDocument(doc));
        }

        public static bool HasXAAttachedDocs(EstData estimateData)
        {
            foreach (var attachmentDoc in estimateData.EstimateDoc.Attachments.Items)
            {
                // The explicit cast means an item that is not an AttachmentDoc throws
                // InvalidCastException rather than being skipped.
                if (IsXAAttachedDocument((AttachmentDoc)attachmentDoc))
                {
                    return true;
                }
            }
            return false;
        }

        public async Task<List<DocumentListElement>> UpdateAvailableDocumentsAsync()
        {
            ValidateData();
            // A fresh list keeps repeated calls from accumulating duplicates.
            this.Documents = new List<DocumentListElement>();
            this.Documents.AddRange(GetManuallyAttachedDocsList());
            this.Documents.AddRange(GetXAAttachedDocsList());
            // Manual and generated documents are interleaved in one culture-sensitive order, e.g.
            // "Invoice" sorts before "Photos" whichever source each came from.
            this.Documents.Sort((a, b) => a.Description.CompareTo(b.Description));
            return this.Documents;
        }

        private IList<DocumentListElement> GetManuallyAttachedDocsList()
        {
            AttachedDocuments attachedDocs = _estimateData.EstimateDoc.AttachedDocs;
            IList<DocumentListElement> documents = new List<DocumentListElement>();
            foreach (AttachedDocument attachedDoc in attachedDocs)
            {
                if (IsManuallyAttachedDocument(attachedDoc))
                {
                    var newDocument = new DocumentListElement();
                    newDocument.Code = attachedDoc.GetExistingAttachmentFile(CreateAttachmentOptions.None);
                    // The description is the filename without its extension, e.g. "Roof
                    // Report.pdf" becomes "Roof Report".
                    newDocument.Description = Path.GetFileNameWithoutExtension(attachedDoc.Filename);
                    documents.Add(newDocument);
                }
            }
            return documents;
        }

        private IList<DocumentListElement> GetXAAttachedDocsList()
        {
            AttachmentsDoc attachedDocs = _estimateData.EstimateDoc.Attachments;
            IList<DocumentListElement> documents = new List<DocumentListElement>();
            foreach (AttachmentDoc attachmentDoc in attachedDocs.Items)
            {
                if (IsXAAttachedDocument(attachmentDoc))
                {
                    var newDocument = new DocumentListElement();

                    newDocument.Code = attachmentDoc.GetExistingAttachmentFile(CreateAttachmentOptions.None);

                    // The attachment's Name is preferred; a blank or whitespace-only name falls
                    // back to the original filename without extension, e.g. "scan_01.pdf" gives
                    // "scan_01".
                    if (!String.IsNullOrWhiteSpace(attachmentDoc.Name))
                    {
                        newDocument.Description = attachmentDoc.Name;
                    }
                    else
                    {
                        newDocument.Description = Path.GetFileNameWithoutExtension(
                            attachmentDoc.OrigFilename);
                    }

                    documents.Add(newDocument);
                }
            }
            return documents;
        }

        private void ValidateData()
        {
            if (_estimateData == null)
            {
                throw new InvalidOperationException("Estimate Data must not be null.");
            }
        }

        private static bool IsManuallyAttachedDocument(AttachedDocument doc)
        {
            // Path.GetExtension returns only the last extension including the dot, so
            // "a.backup.pdf" qualifies but "a.pdf.txt" does not.
            return Path.GetExtension(doc.Filename).Equals(PDFExtension,
                StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsXAAttachedDocument(AttachmentDoc doc)
        {
            var extension = Path.GetExtension(doc.OrigFilename);

            // Both conditions must hold: the generated check on the file reference's LegacyID, and
            // a .pdf original filename; the extension is only compared when the first check
            // passes.
            return doc.GetIsXactNetGenerated(doc.FileReference.LegacyID) && extension.Equals(PDFExtension,
                StringComparison.OrdinalIgnoreCase);
        }
    }
}
