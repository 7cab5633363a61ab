/*
 * Carries a single read-write download date and time.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IXIDownloadDoc 
    {
        DateTime DownloadDateTime { get; set; }
    }
}
