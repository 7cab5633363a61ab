/*
 * Contract for showing a price list audit report under a parent window.
 */
using Ixrerio.Busi.PL;

namespace Ixrerio.Busi
{
    public interface IPrintServices
    {
        void DisplayPLAuditReport(object parentWin, PriceList pl);
    }
}
