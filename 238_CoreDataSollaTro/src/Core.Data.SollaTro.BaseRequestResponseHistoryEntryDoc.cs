/*
 * Concrete pass-through history entry that hands the caller's tag straight to the shared
 * history-entry base.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class BaseRequestResponseHistoryEntryDoc : BaseHistoryEntryDoc
    {
        public BaseRequestResponseHistoryEntryDoc(XMLTag tag) : base(tag)
        {
        }
    }
}
