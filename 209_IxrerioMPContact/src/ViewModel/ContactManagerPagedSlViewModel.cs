/*
 * Hosts a company list and a contact list and shows one of them at a time, according to a
 * six-entry selection shared by both lists' comboboxes. The CloseWindow actions of both lists are
 * routed to this class's CloseWindow event, and each list's combobox change callback is
 * ChangeFilterInViewModels, so a choice made in either list switches visibility, syncs both
 * comboboxes and sets the shown list's filter. The constructor starts on index 0.
 */
using System;

using Core.Sys.MVVM;
using Core.Busi;
using Core.Data.Res;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Contact.Model;

namespace Ixrerio.MP.Contact.ViewModel
{
    #region ContactManagerPagedSlViewModel
    public class ContactManagerPagedSlViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Constructors
        public ContactManagerPagedSlViewModel(IXm8State state, bool okAndCancelvisible)
        {
            _state = state;

            CompanySl = new CompanyPagedSlViewModel(_state, okAndCancelvisible);
            // CloseWindow on each list forwards to this class's CloseWindow event through
            // BeforeCloseWindow.
            CompanySl.CloseWindow += BeforeCloseWindow;
            // Assigned rather than added, so this replaces any earlier callback on the list.
            CompanySl.CompanyChangeFilterInViewModels = ChangeFilterInViewModels;

            ContactSl = new ContactPagedSlViewModel(_state, okAndCancelvisible);
            ContactSl.CloseWindow += BeforeCloseWindow;
            ContactSl.ContactChangeFilterInViewModels = ChangeFilterInViewModels;

            IsContactSlVisible = true;
            // Index 0 shows the contact list with type REFERENCE and leaves the company filter
            // unset, so the company list stays empty until a company entry is chosen.
            ChangeFilterInViewModels(0);
        }
        #endregion

        #region Properties
        public CompanyPagedSlViewModel CompanySl { get; set; }
        public ContactPagedSlViewModel ContactSl { get; set; }
        #endregion

        #region SL ChangeFilters and WindowClose

        private void BeforeCloseWindow()
        {
            SysAction.RunAction(CloseWindow);
        }

        public void ChangeFilterInViewModels(int selectedIndex)
        {
            // Each case sets ChangingItems on both lists, sets both combobox indexes to the same
            // value, then clears ChangingItems; without that guard each index setter would call
            // this method again. The chosen list is then made visible and given its filter. E.g.
            // index 3 shows the company list with filter "Contractor", whose setter refreshes it.
            // An index outside 0 to 5 changes nothing.
            switch (selectedIndex)
            {
                case CROSSREFERENCED_ESTIMATES:
                    ContactSl.ChangingItems = true; 
                    CompanySl.ChangingItems = true;
                    ContactSl.MultiSelectComboboxSelectedIndex = 0;
                    CompanySl.MultiSelectComboboxSelectedIndex = 0;
                    ContactSl.ChangingItems = false; 
                    CompanySl.ChangingItems = false;

                    IsCompanySlVisible = false;
                    IsContactSlVisible = true;
                    // Cross-referenced estimates reuse the contact list with the REFERENCE contact
                    // type.
                    ContactSl.ContactDataHandler.Type = ContactTypeEnum.REFERENCE;
                    break;
                case CONTACTS:
                    ContactSl.ChangingItems = true; 
                    CompanySl.ChangingItems = true;
                    ContactSl.MultiSelectComboboxSelectedIndex = 5;
                    CompanySl.MultiSelectComboboxSelectedIndex = 5;
                    ContactSl.ChangingItems = false; 
                    CompanySl.ChangingItems = false;

                    IsCompanySlVisible = false;
                    IsContactSlVisible = true;
                    ContactSl.ContactDataHandler.Type = ContactTypeEnum.Contact;
                    break;
                case COMPANIES:
                    ContactSl.ChangingItems = true; 
                    CompanySl.ChangingItems = true;
                    ContactSl.MultiSelectComboboxSelectedIndex = 1;
                    CompanySl.MultiSelectComboboxSelectedIndex = 1;
                    ContactSl.ChangingItems = false; 
                    CompanySl.ChangingItems = false;

                    IsCompanySlVisible = true;
                    IsContactSlVisible = false;
                    // These strings are what CompanyPagedSlViewModel compares in CreateCompanyDoc
                    // and GetTitle; "Company" falls to their default case.
                    CompanySl.CompanyDataHandler.CompanyFilter = "Company";
                    break;
                case REFERENCE:
                    ContactSl.ChangingItems = true; 
                    CompanySl.ChangingItems = true;
                    ContactSl.MultiSelectComboboxSelectedIndex = 2;
                    CompanySl.MultiSelectComboboxSelectedIndex = 2;
                    ContactSl.ChangingItems = false; 
                    CompanySl.ChangingItems = false;

                    IsCompanySlVisible = true;
                    IsContactSlVisible = false;
                    CompanySl.CompanyDataHandler.CompanyFilter = "Reference";
                    break;
                case CONTRACTORS:
                    ContactSl.ChangingItems = true; 
                    CompanySl.ChangingItems = true;
                    ContactSl.MultiSelectComboboxSelectedIndex = 3;
                    CompanySl.MultiSelectComboboxSelectedIndex = 3;
                    ContactSl.ChangingItems = false; 
                    CompanySl.ChangingItems = false;

                    IsCompanySlVisible = true;
                    IsContactSlVisible = false;
                    CompanySl.CompanyDataHandler.CompanyFilter = "Contractor";
                    break;
                case AGENCIES:
                    ContactSl.ChangingItems = true; 
                    CompanySl.ChangingItems = true;
                    ContactSl.MultiSelectComboboxSelectedIndex = 4;
                    CompanySl.MultiSelectComboboxSelectedIndex = 4;
                    ContactSl.ChangingItems = false;
                    CompanySl.ChangingItems = false;

                    IsCompanySlVisible = true;
                    IsContactSlVisible = false;
                    CompanySl.CompanyDataHandler.CompanyFilter = "Agency";
                    break;
            }
        }
        #endregion
       
        #region WireUp
        /// <summary>
        /// Only one list is shown at a time; ChangeFilterInViewModels sets both flags together.
        /// </summary>
        public bool IsCompanySlVisible { get { return _isCompanySlVisible; } set { _isCompanySlVisible = value; OnChange(()=>IsCompanySlVisible); } }
        public bool IsContactSlVisible { get { return _isContactSlVisible; } set { _isContactSlVisible = value; OnChange(() => IsContactSlVisible); } }

        public event Action CloseWindow;
        #endregion //WireUp
        #region Fields
        private IXm8State _state;

        private bool _isCompanySlVisible, _isContactSlVisible;

        /// <summary>
        /// The values match the positions of CompanyPagedSlViewModel's combobox labels, so the same
        /// index means the same entry in both lists.
        /// </summary>
        private const int CROSSREFERENCED_ESTIMATES = 0;
        private const int COMPANIES = 1;
        private const int REFERENCE = 2;
        private const int CONTRACTORS = 3;
        private const int AGENCIES = 4;
        private const int CONTACTS = 5;
        #endregion //Fields
    }
    #endregion
}
