using System.Collections.Generic;

namespace Shared.Project.Personnel
{
    /// <summary>
    /// The project's FEMA contacts, addressed by index. Editing calls should not be made while
    /// IsReadOnly is true.
    /// </summary>
    public interface IFemaContactsModel
    {
        /// <summary>
        /// A bool that represents if the contact's name and loan number are to be
        /// included in the report or not.
        /// </summary>
        bool HideFromReport { get; set; }

        /// <summary>
        /// When true, the contact list cannot be edited.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Delete a FEMA contact by index.
        /// </summary>
        /// <param name="index">The index of the FEMA contact to delete</param>
        void DeleteContact(int index);

        /// <summary>
        /// A list of FEMA contacts.
        /// </summary>
        /// <returns>Returns the list of FEMA contacts.</returns>
        List<IFemaContact> GetContactList();

        /// <summary>
        /// Saves a new contact with the desired name and loan number to the
        /// estimate data.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="loanNumber"></param>
        void SaveNewContact(string name, string loanNumber);

        /// <summary>
        /// Saves an existing contact with the desired name and loan number to the
        /// estimate data. It will overwrite any existing contact with the
        /// given index, or create a new one if the index is out of bounds.
        /// </summary>
        void SaveContact(int index, string name, string loanNumber);
    }
}
