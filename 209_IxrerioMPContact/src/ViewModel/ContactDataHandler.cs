/*
 * Supplies the rows for a paged contact smart list. GetPagedQueryParams turns the list's sort
 * column key into a contact ordering. OnGetPagedData asks the contact table asynchronously for one
 * page of the current contact type. It maps each result to a ContactPagedSlRow and hands the page
 * back through OnGetPagedDataCompleted. Setting Type starts a refresh, which reruns the query.
 * When Type is All, an empty page is returned and the table is not queried.
 */
using System;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Core.Busi;
using Core.Data;

namespace Ixrerio.MP.Contact.ViewModel
{
    public class ContactDataHandler : PagedSmartListDataHandler
    {
        #region Construction

        /// <summary>
        /// Starts at All, so pages stay empty until a caller sets a specific type.
        /// </summary>
        public ContactDataHandler(IContact contactTable)
        {
            _contactTable = contactTable;
            _contactType = ContactTypeEnum.All;
        }
        #endregion

        #region Public methods

        public ContactTypeEnum Type
        {
            get { return _contactType; }
            // The refresh runs on every set, even when the new value equals the current one.
            set
            {
                _contactType = value;
                Refresh(RefreshPagedDataEventArgs.RefreshReason.THREAD);
            }
        }

        /// <summary>
        /// A sort key that matches no column, including an unset one, falls back to
        /// TypeAndFileName, the same as the Code column; for example, a SortColumn of "PhoneNum"
        /// gives the Phone ordering.
        /// </summary>
        public override PagedQueryParams GetPagedQueryParams()
        {
            var param = new ContactPagedQueryParams();
            switch (SortColumn)
            {
                case CodeCode:
                    param.OrderBy = ContactOrderByEnum.TypeAndFileName;
                    break;
                case NameCode:
                    param.OrderBy = ContactOrderByEnum.NameOrLocation;
                    break;
                case XAddressCode:
                    param.OrderBy = ContactOrderByEnum.XactNetAddress;
                    break;
                case PhoneCode:
                    param.OrderBy = ContactOrderByEnum.Phone;
                    break;
                case CompanyCode:
                    param.OrderBy = ContactOrderByEnum.Company;
                    break;
                case PositionCode:
                    param.OrderBy = ContactOrderByEnum.Position;
                    break;
                default:
                    param.OrderBy = ContactOrderByEnum.TypeAndFileName;
                    break;
            }
            return param;
        }

        public override void OnGetPagedData()
        {
            // Completing with an empty collection still ends the request, so the list is never
            // left waiting for data.
            if (this.Type == ContactTypeEnum.All)
            {
                OnGetPagedDataCompleted(new ObservableCollection<IPagedSmartListRow>(), MostRecentQuery);
                return;
            }
            // MostRecentQuery is cast to ContactPagedQueryParams, which holds because
            // GetPagedQueryParams is the method that builds the query object.
            _contactTable.GetPagedSelectionItemsAsync(new[] { this.Type }, (ContactPagedQueryParams)MostRecentQuery,
                delegate(ObservableCollection<ContactSelectionItem> items, ContactPagedQueryParams returnParams)
                {

                    var list = new ObservableCollection<IPagedSmartListRow>();
                    // A null result still produces a completion, with an empty page.
                    if (items != null)
                    {
                        ContactPagedSlRow contactPagedRow;
                        foreach (var item in items)
                        {//Map to _smartList rows
                            // The Type text is read from the field when the reply arrives, so if
                            // Type changed after the request, the rows carry the newer type name.
                            contactPagedRow = new ContactPagedSlRow
                            {
                                Code = item.Code,
                                Name = item.Name,
                                XnetAddress = item.XactNetAddress,
                                Company = item.Company,
                                PhoneNum = item.Phone,
                                Position = item.Position,
                                Type = _contactType.ToString()
                            };
                            list.Add(contactPagedRow);
                        }
                    }
                    // Passes the parameters returned by the table rather than MostRecentQuery, so
                    // the paging state matches what was actually fetched.
                    OnGetPagedDataCompleted(list, returnParams);
                }
            );
        }
        #endregion

        #region Private Data

        private ContactTypeEnum _contactType;
        private IContact _contactTable;
        /// <summary>
        /// These keys equal the ContactPagedSlRow property names used in the mapping above, and
        /// they must match the column keys that SortColumn reports.
        /// </summary>
        private const string CodeCode = ("Code");
        private const string NameCode = ("Name");
        private const string XAddressCode = ("XnetAddress");
        private const string PhoneCode = ("PhoneNum");
        private const string CompanyCode = ("Company");
        private const string PositionCode = ("Position");
        #endregion

    }
}
