/*
 * Records an aerial image's provider and ID, group, billable flag, import date and replacement
 * state.
 */
using System;

namespace Jalterel.Core.Project
{
    public interface IAerialImageDoc
    {
        string Provider { get; set; }
        string ProviderID { get; set; }
        int GroupID { get; set; }
        bool Billable { get; set; }
        DateTime DateImported { get; set; }
        bool Replaced { get; set; }
    }
}
