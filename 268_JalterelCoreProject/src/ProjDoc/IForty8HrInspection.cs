using System;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Holds a single date and time.
    /// </summary>
    public interface IForty8HrInspection
    {
        /// <summary>
        /// Retrieve/Set the date, current DST, and time zone when the supplement report was created. 
        /// </summary>
        DateTime DateTimeEmCrewDispatched { get; set;}
    }
}
