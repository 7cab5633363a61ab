/*
 * Groups imported collaboration items under their history entry document and bundles those groups
 * with payment-tracker info and an import timestamp.
 */
using Ixrerio.Busi.PaymentTracker;
using Core.Sys;
using System.Collections.Generic;
using Core.Data.SollaTro;
namespace Ixrerio.Busi.Collaboration
{
    public class ImportDocData
    {
        public List<CollabItem> Items { get; set; }
        public BaseHistoryEntryDoc ImportDoc { get; set; }
    }
    public class ImportData
    {
        public List<ImportDocData> DocData { get; set; }
        public PTInfo PayTrackInfo { get; set; }
        XWDateTime _importDateTime;
        public XWDateTime ImportDateTime
        {
            // Created on first read and kept afterwards; assigning null makes the next read create
            // a new one.
            get { return _importDateTime ?? ( _importDateTime = new XWDateTime(true)); }
            set { _importDateTime = value; }
        }
    }
}
