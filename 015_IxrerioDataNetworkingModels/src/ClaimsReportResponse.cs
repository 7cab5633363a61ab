/*
 * Response listing report attachments. Each attachment is described by two ids, a type, a document
 * name and an XWDateTime, held as public fields rather than properties.
 */
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class ClaimReportResponse : BaseResponse
    {
        public List<ReportAttachmentInfo> AttachmentsInfo { get; set; }
    }

    public class ReportAttachmentInfo
    {
        public string XSSId;
        public string ExternalFileId;
        public string Type;
        public string DocName;
        public XWDateTime DateTime;
    }
}
