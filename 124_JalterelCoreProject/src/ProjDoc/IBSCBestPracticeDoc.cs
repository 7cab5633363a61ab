/*
 * A record of a user action on a best practice identified by code: who acted, when, their
 * justification and any new trade.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IBSCBestPracticeDoc
    {
        string BSCCode { get; set; }
        string Name { get; set; }
        DateTime Date { get; set; }
        string User { get; set; }
        BPUserAction Action { get; set; }
        string Justification { get; set; }
        string NewTrade { get; set; }
    }
}
