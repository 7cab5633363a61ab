using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project.Personnel
{
    /// <summary>
    /// The insured's mortgagees (ClientDoc.Mortgages) as the personnel page's FEMA contact list: name and loan
    /// number by list index; HideFromReport is the list's "none" flag, which the report reads instead of the
    /// list. Read-only for an estimate that has a parent.
    /// </summary>
    public class MortgageesModel : IFemaContactsModel
    {
        private readonly ContactsDoc _contacts;

        public MortgageesModel(ContactsDoc contacts, bool isReadOnly)
        {
            _contacts = contacts;
            IsReadOnly = isReadOnly;
        }

        private MortgagesDoc Mortgages => _contacts.Client.Mortgages;

        public bool HideFromReport
        {
            get { return Mortgages.NoneChecked; }
            set { Mortgages.NoneChecked = value; }
        }

        public bool IsReadOnly { get; }

        public void DeleteContact(int index)
        {
            if (index >= 0 && index < Mortgages.Count)
            {
                Mortgages.Remove(Mortgages[index]);
            }
        }

        public List<IFemaContact> GetContactList()
        {
            var list = new List<IFemaContact>();
            foreach (MortgageDoc doc in Mortgages)
            {
                list.Add(new FemaContact { Name = doc.Mortgagee, LoanNumber = doc.LoanNumber });
            }
            return list;
        }

        public void SaveNewContact(string name, string loanNumber)
        {
            SaveContact(Mortgages.Count, name, loanNumber);
        }

        public void SaveContact(int index, string name, string loanNumber)
        {
            if (index < 0 || index >= Mortgages.Count)
            {
                Mortgages.Add(new MortgageDoc());
                index = Mortgages.Count - 1;
            }
            MortgageDoc doc = Mortgages[index];
            doc.Mortgagee = name;
            doc.LoanNumber = loanNumber;
        }
    }

    /// <summary>One name and loan number of a FEMA contact list.</summary>
    public class FemaContact : IFemaContact
    {
        public string Name { get; set; }
        public string LoanNumber { get; set; }
    }
}
