/*
 * Aerial image record with provider, group and import date; Billable is write-only.
 */
using System;

namespace Jalterel.Core.Project
{
    public interface IAerialImageDoc
    {
        string ProviderID { get; }
        int GroupID { get; }
        bool Billable { set; }
        DateTime DateImported { get; set; }
    }
}
