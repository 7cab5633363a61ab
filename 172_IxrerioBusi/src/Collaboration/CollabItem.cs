/*
 * Base for imported collaboration items, holding ID, line number and import status; StatusString
 * reports any status other than Imported as not imported.
 */
using Ixrerio.Data.Res;
namespace Ixrerio.Busi.Collaboration
{
    public class CollabItem
    {
        public int ID { get; set; }
        public int LineNumber { get; set; }
        public CollabImportStatus Status { get; set; }
        public string StatusString
        {
            get { return 
                Status == CollabImportStatus.Imported 
                ? RS.EWD2_IMPORTED 
                : RS.EWD2_NOT_IMPORTED; }
        }
        public bool NotImported
        {
            get { return Status != CollabImportStatus.Imported; }
        }
    }
}
