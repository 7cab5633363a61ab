using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// Phone entry. Primary and Alternate are independent flags, and SameAsType names another phone
    /// Type that this one mirrors.
    /// </summary>
    public interface IPhoneDoc
    {
        /// <summary>
        /// Retrieve the string representation of what type of phone the user has.
        /// </summary>
        string Type { get; set; }
        /// <summary>
        /// Retrieve the enum representation of what format the phone number has.
        /// </summary>
        PhoneFormats Format { get; set; }
        /// <summary>
        /// Retrieve the string representation of the actual phone number. 
        /// </summary>
        string Phone { get; set; }
        /// <summary>
        /// Retrieve the string representation of the type the number is similar to.
        /// </summary>
        string SameAsType { get; set; }
        /// <summary>
        /// Retrieve the string representation of the phone's extension number (if applicable).
        /// </summary>
        string Extension { get; set; }
        /// <summary>
        /// Retrieve whether this is the primary phone number.
        /// </summary>
        bool Primary { get; set; }
        /// <summary>
        /// Retrieve whether this is an alternate phone number.
        /// </summary>
        bool Alternate { get; set; }
    }
}
