/*
 * Edits the client's loss-payee list inside a ContactsDoc in place, addressing entries by list
 * position. Each member reads through LossPayees every time, so it always works on the document's
 * current list.
 */
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project.Personnel
{
    /// <summary>
    /// The insured's loss payees (ClientDoc.LossPayees) as the personnel page's FEMA contact list: name and loan
    /// number by list index; HideFromReport is the list's "none" flag, which the report reads instead of the
    /// list.
    /// </summary>
    public class LossPayeesModel : IFemaContactsModel
    {
        private readonly ContactsDoc _contacts;

        public LossPayeesModel(ContactsDoc contacts)
        {
            _contacts = contacts;
        }

        private LossPayeesDoc LossPayees => _contacts.Client.LossPayees;

        public bool HideFromReport
        {
            get { return LossPayees.NoneChecked; }
            set { LossPayees.NoneChecked = value; }
        }

        public bool IsReadOnly => false;

        /// <summary>
        /// Indexes outside 0..Count-1, negative ones included, do nothing instead of throwing.
        /// </summary>
        public void DeleteContact(int index)
        {
            if (index >= 0 && index < LossPayees.Count)
            {
                LossPayees.Remove(LossPayees[index]);
            }
        }

        /// <summary>
        /// Builds new FemaContact objects, so changing them leaves the document alone; edits go
        /// through SaveContact.
        /// </summary>
        public List<IFemaContact> GetContactList()
        {
            var list = new List<IFemaContact>();
            foreach (LossPayeeDoc doc in LossPayees)
            {
                list.Add(new FemaContact { Name = doc.LossPayee, LoanNumber = doc.LoanNumber });
            }
            return list;
        }

        /// <summary>
        /// Count is always out of range, so SaveContact appends exactly one entry.
        /// </summary>
        public void SaveNewContact(string name, string loanNumber)
        {
            SaveContact(LossPayees.Count, name, loanNumber);
        }

        /// <summary>
        /// An out-of-range index appends a blank entry and fills that: with 2 entries, index 5 or
        /// -1 writes the new entry at index 2.
        /// </summary>
        public void SaveContact(int index, string name, string loanNumber)
        {
            if (index < 0 || index >= LossPayees.Count)
            {
                LossPayees.Add(new LossPayeeDoc());
                index = LossPayees.Count - 1;
            }
            LossPayeeDoc doc = LossPayees[index];
            doc.LossPayee = name;
            doc.LoanNumber = loanNumber;
        }
    }
}
