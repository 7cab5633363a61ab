using System;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// A named date on a contact; Type is free text, not an enum.
    /// </summary>
    public interface IContactDateDoc
    {
        /// <summary>
        /// Retrieve the string representation of the name of the particular date.
        /// </summary>
        string Type { get; set; }
        /// <summary>
        /// Retrieve the date of the particular date. 
        /// </summary>
        DateTime Date { get; set; }
    }
}
