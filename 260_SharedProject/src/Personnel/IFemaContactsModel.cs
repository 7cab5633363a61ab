/*
 * Edits a list of contacts by index, with save, delete and read operations; IsReadOnly and
 * HideFromReport flags go with the list.
 */
using System.Collections.Generic;

namespace Shared.Project.Personnel
{
    public interface IFemaContactsModel
    {
        bool IsReadOnly { get; }
        void DeleteContact(int index);
        List<IFemaContact> GetContactList();
        void SaveNewContact(string name, string loanNumber);

        bool HideFromReport { get; set; }

        void SaveContact(int index, string name, string loanNumber);
    }
}
