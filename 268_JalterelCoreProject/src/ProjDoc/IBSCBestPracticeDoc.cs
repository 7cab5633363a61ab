using System;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Holds a single date.
    /// </summary>
    public interface IBSCBestPracticeDoc
    {
        /// <summary>
        /// Retrieve/Set the date of when the white paper was utilized.
        /// </summary>
        DateTime Date { get; set; }
    }
}
