/*
 * Plain holder pairing an instance and a name with a last-updated time.
 */
using Core.Sys;

namespace Core.Interface.ITables
{
    public class ReportTemplateDocSyncItem
    {
        public int Instance { get; set; }

        public string Name { get; set; }

        public XWDateTime LastUpdated { get; set; }
    }
}
