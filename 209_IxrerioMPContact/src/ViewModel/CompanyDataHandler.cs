/*
 * Supplies paged rows of companies to a smart list: the sort column picks the query order, and
 * each page is fetched from the company table under the current CompanyFilter and turned into
 * CompanyPagedSlRow objects. Setting CompanyFilter requests a refresh, and an empty filter yields
 * an empty page without touching the table.
 */
using System.Collections.ObjectModel;

using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Contact;
using Ixrerio.Data.SmartListRows;

namespace Ixrerio.MP.Contact.ViewModel
{
	public class CompanyDataHandler : PagedSmartListDataHandler
	{
        public string CompanyFilter 
        { 
            get { return _companyFilter; } 
            // Any assignment, even of the same value, stores the filter first and then refreshes
            // with SwitchTableUpdated, so the refresh sees the new value.
            set 
            { 
                _companyFilter = value;
                Refresh( RefreshPagedDataEventArgs.RefreshReason.SwitchTableUpdated );
            } 
        } //THIS IS CHECKED AND USED ON OnEdit() AND OnDelete()
		public CompanyDataHandler(ICompany companyTable)
		{
			_companyTable = companyTable;
		}

		/// <summary>
		/// Gets the paged query params
		/// </summary>
		/// <returns></returns>
        public override PagedQueryParams GetPagedQueryParams()
        {
            var query = new CompanyPagedQueryParams();

            // Unknown columns fall back to Code; e.g. SortColumn "Name" orders by Code, while
            // "Email" orders by EmailAscending.
            switch (this.SortColumn)
            {
                case CODE: query.OrderBy = CompanyOrderByEnum.Code; break;
                case EMAIL: query.OrderBy = CompanyOrderByEnum.EmailAscending; break;
                default: query.OrderBy = CompanyOrderByEnum.Code; break;
            }

            return query;
        }

        /// <summary>
        /// Call a Database method to get a certain number of rows
        /// </summary>
        public override void OnGetPagedData()
        {
            // A null or empty filter completes at once with an empty row collection and
            // MostRecentQuery, so no table call is made.
            if (string.IsNullOrEmpty(CompanyFilter))
            {
                this.OnGetPagedDataCompleted(new ObservableCollection<IPagedSmartListRow>(), MostRecentQuery);
                return;
            }

            _companyTable.GetPagedSelectionItemsAsync(CompanyFilter, (CompanyPagedQueryParams)MostRecentQuery,
            (companies, returnedParams) =>
            {
                var pStatuses = new ObservableCollection<IPagedSmartListRow>();
                foreach (var iI in companies)
                {
                    var pSlT = new CompanyPagedSlRow()
                    {
						Code = iI.Code,
						Name = iI.Name,
						XnetAddress = iI.XactNetAddress,
						PhoneNum = iI.Phone,
						Street = iI.Street,
						City = iI.City,
						State = iI.State,
						ZipPostal = iI.PostalCode,
						Country = iI.Country
                    };

                    pStatuses.Add(pSlT);
                }
                // Completes with the params the table handed back rather than MostRecentQuery.
                this.OnGetPagedDataCompleted(pStatuses, (PagedQueryParams)returnedParams);
            });
        }

		#region Fields
		private readonly ICompany _companyTable;
        private string _companyFilter;
      
		#endregion

		#region Constants

        private const string CODE = "Code";
        private const string EMAIL = "Email";

		#endregion
	}
}
