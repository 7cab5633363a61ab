using System.Collections.ObjectModel;

using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.ViewModel
{
    /// <summary>
    /// This class wraps the paged smart list data handler used in the project smartlist
    /// for use with the export control.  It retrieves the total row count, and provides
    /// the rows of each batch through the paged data completed callback.
    /// 
    /// The original data handler should be initialized prior to being fed to this class for 
    /// wrapping.  This class borrows the query parameters from the original paged query.
    /// </summary>
    public class ExcelExportProjectSmartListDataHandler : PagedSmartListDataHandler
    {
        private IXm8State _xm8State;
        private IPagedSmartListDataHandler _dataHandler;

        public ExcelExportProjectSmartListDataHandler(IXm8State xm8State, IPagedSmartListDataHandler dataHandler)
        {
            _xm8State = xm8State;
            _dataHandler = dataHandler;
        }

        /// <summary>
        /// Requests a single row just to read the total count that the query reports.
        /// </summary>
        public void GetTotalRowsAsync(System.Action<int> onComplete)
        {
            PagedQueryParams queryParams = GetPagedQueryParams();
            // The first-row and max-row settings are written into the wrapped handler's query
            // parameters. If those are shared rather than copied, they change the original query.
            queryParams.MaxRows = 1;
            queryParams.FirstRow = 1;

            // Hook event handler that on the completed event, which returns the estimated number of rows
            // that the query parameters are set to retrieve.
            System.EventHandler<GetPagedDataCompletedEventArgs> onGetDataComplete = null;
            // The handler removes itself on the first completion. Overlapping calls would each
            // consume whichever completion arrives first.
            onGetDataComplete = (o, args) =>
            {
                // Unhook handler as it is no longer needed.  This is a one-time call here.
                GetPagedDataCompleted -= onGetDataComplete;
                SysAction.RunAction(onComplete, args.QueryParams.TotalRows);
            };

            // Hook event handler
            GetPagedDataCompleted += onGetDataComplete;

            // Initiate async data retrieval
            GetPagedData(queryParams);

            return;
        }

        public override PagedQueryParams GetPagedQueryParams()
        {
            return _dataHandler.GetPagedQueryParams();
        }

        public override void OnGetPagedData()
        {
            // The query is copied so that the async call works on a snapshot. The cast requires
            // the most recent query to be an EstimatePagedQueryParams.
            var queryParams = new EstimatePagedQueryParams((EstimatePagedQueryParams)MostRecentQuery);
            _xm8State.Xm8Tables.Estimate.GetFilterSelectionItemsAsync(queryParams, (list, returnParams) =>
            {
                // A reply for an older search string is dropped, so stale results never reach the
                // export. A null reply is dropped as well, and no completion is raised.
                if ((returnParams != null) && (returnParams.SearchString == MostRecentQuery.SearchString))
                {
                    var rows = new ObservableCollection<IPagedSmartListRow>();
                    if (list != null)
                    {
                        foreach (var estimateSelectionItem in list)
                        {
                            rows.Add(RowFromSelectionItem(estimateSelectionItem));
                        }
                    }

                    OnGetPagedDataCompleted(rows, returnParams);
                }
            });
        }

        private ProjectSLRow RowFromSelectionItem(EstimateSelectionItem item)
        {
            return new ProjectSLRow
            {
                Item = item,
                Name = item.Name,
                Desc = item.Description,
                Label = (int)item.LabelColor,
                Status = (int)item.ProjectStatus,
                StatusDisplay = ProjectSmartListModel.GetProjectStatus(item.ProjectStatus, item.AssignmentName, item.Collaborate, item.ProgressLock),
                ProjectType = (int)item.ProjectType,
                ProjectTypeDisplay = ProjectSmartListModel.GetTypeDisplay(item.ProjectType, item.ValuationType),
#if false // No version of EstimateSelectionItem or ProjectSLRow holds the type-of-loss group; nothing creates this handler.
                TOLGroup = (int)item.TOLGroup,
                TOLGroupDisplay = TypeOfLossGroup.GroupToDisplay(item.TOLGroup),
#endif
                LCMType = (int)item.LCMType,
                JobType = item.JobType,
                LineItemTotal = item.TotalLineItems,
                GrandTotal = item.GrandTotal,
                GrandTotalDisplay = ProjectSmartListModel.GetGrandTotalDisplay(item.GrandTotal, item.CurrencyID, _xm8State.CurrencyInfo.Currencies),
                ID = item.User,
                Estimator = item.Estimator,
                BranchFileNum = item.BranchFile,
                Company = item.ProfileCompany,
                ClaimNum = item.Extra,
                ProfileCode = item.Profile,
                ProfileDisplay = ProjectSmartListModel.GetProfileName(item.Profile, _xm8State.CoreTables),
                CreationDate = item.Created,
                LastModified = item.Modified,
                HomePhone = ProjectSmartListModel.GetPhoneDisplay(item.Extra2, _xm8State),
                Flags = item.Flags,
                AsgnName = item.AssignmentName,
                ProgressLock = item.ProgressLock,
                IsUnOpened = item.Unopened,
                ValuationType = item.ValuationType,
                ValuationId = item.ValuationId,
#if false // No version of EstimateSelectionItem or ProjectSLRow holds it; nothing creates this handler.
                ValuationIsSquareFootageUse = item.ValuationIsSquareFootageUse,
#endif
            };
        }
    }
}
