using System;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// A relationship held as two free-text fields.
    /// </summary>
    public interface IContactRelationshipDoc
    {
        /// <summary>
        /// Retrieve the string representation of the relationship.
        /// </summary>
        string Type { get; set; }
        /// <summary>
        /// Retrieve the string representation of the name of the person whom the user has a relationship with. 
        /// </summary>
        string Name { get; set; }
    }
}
