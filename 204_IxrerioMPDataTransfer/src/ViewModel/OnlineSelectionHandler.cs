/*
 * Builds the grid selection for retrieving data from the online service. The base is fixed to the
 * Retrieve action and the Online destination. A new DataTransferService serves as the data
 * retriever. GetGridControllers picks the set of grid controllers from the selection filter. Every
 * controller shares one retriever and the instance number.
 */
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers;
using System.Collections.ObjectModel;
using Core.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.Res;
using Core.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
	internal class OnlineSelectionHandler : SelectionHandlerBase
    {
        /// <summary>
        /// This cap is set only on the project and price-list grids. The other grids get no row
        /// limit here.
        /// </summary>
        private const int MAX_ONLINE_SELECTABLE_ROWS = 5;

        public OnlineSelectionHandler([NotNull] IXm8State xm8State, int instanceToRetrieveFrom, TransferSelectionEnum selectionFilter = TransferSelectionEnum.TransferSelectionAllItems)
            : base(xm8State, XfrAction.Retrieve, XfrDestinationType.Online, selectionFilter, instanceToRetrieveFrom)
		{
		}

		public override string Description
		{
			// A null Target is shown as an empty string in the description.
			get { return RS.DATA_TRANSFER_RETRIEVE_FROM_ONLINE((Target ?? string.Empty)); }
		}

		protected override IDataTransferSelectionRetriever GetDataRetriever()
		{
			// Returns a new service on each call. GetGridControllers calls it once and shares that
			// single instance among all its controllers.
			return new DataTransferService();
		}

		public override ObservableCollection<DataTransferGridControllerBase> GetGridControllers()
        {
			var selectionRetriever = GetDataRetriever();
			// The override shown here never returns null. This guard only matters for a further
			// override, and in that case it yields an empty collection.
			if (selectionRetriever == null)
				return new ObservableCollection<DataTransferGridControllerBase>();

            switch(SelectionFilter)
            {
                // Row selection shows only the capped price-list grid.
                case TransferSelectionEnum.SelectRows:
                    {
                        return new ObservableCollection<DataTransferGridControllerBase>
                        {
                            new PagedDataTransferGridController(Xm8State, new PricelistTransferDataHandler(selectionRetriever, Xm8State, InstanceToRetrieveFrom))
                            {
                                MaximumSelectableRows = MAX_ONLINE_SELECTABLE_ROWS
                            }
                        };
                    }
                // Project selection shows only the capped project grid, with instance list
                // visibility overridden.
                case TransferSelectionEnum.SelectProject:
                    {
                        return new ObservableCollection<DataTransferGridControllerBase>
                        {
                            new ProjectGridController(Xm8State, selectionRetriever, InstanceToRetrieveFrom) 
                            { 
                                MaximumSelectableRows = MAX_ONLINE_SELECTABLE_ROWS, 
                                OverrideInstanceListVisibility = true
                            }
                        };
                    }
                // Any other filter, including the default all-items filter, gets the full set. The
                // project and price-list grids come first, then fifteen uncapped grids covering
                // the other data types.
                default:
                    {
			            var output = new ObservableCollection<DataTransferGridControllerBase>
			            {
				            new ProjectGridController(Xm8State, selectionRetriever, InstanceToRetrieveFrom) 
				            { 
					            MaximumSelectableRows = MAX_ONLINE_SELECTABLE_ROWS, 
					            OverrideInstanceListVisibility = true
				            },

				            new PagedDataTransferGridController(Xm8State, new PricelistTransferDataHandler(selectionRetriever, Xm8State, InstanceToRetrieveFrom))
				            {
					            MaximumSelectableRows = MAX_ONLINE_SELECTABLE_ROWS
				            },

				            new NonPagedGridController<CompanyHeaderRow>(Xm8State, XfrDataType.CompanyHeader, selectionRetriever, InstanceToRetrieveFrom),
				            new NonPagedGridController<ModelStatementRow>(Xm8State, XfrDataType.ModelOpenStatement, selectionRetriever, InstanceToRetrieveFrom),
				            new NonPagedGridController<MacroSLRow>(Xm8State, XfrDataType.Macro, selectionRetriever, InstanceToRetrieveFrom),
				            new NonPagedGridController<SketchTemplateSLRow>(Xm8State, XfrDataType.SketchTemplate, selectionRetriever, InstanceToRetrieveFrom),
				            new NonPagedGridController<ReportTemplateSLRow>(Xm8State, XfrDataType.ReportTemplate, selectionRetriever, InstanceToRetrieveFrom),
				            new PagedDataTransferGridController(Xm8State, new ClaimRepTransferDataHandler(selectionRetriever, Xm8State, InstanceToRetrieveFrom)),
				            new PagedDataTransferGridController(Xm8State, new ContactTransferDataHandler(selectionRetriever, Xm8State, InstanceToRetrieveFrom)),
				            new PagedDataTransferGridController(Xm8State, new ReferenceTransferDataHandler(selectionRetriever, Xm8State, InstanceToRetrieveFrom)),
				            new PagedDataTransferGridController(Xm8State, new AgencyTransferDataHandler(selectionRetriever, Xm8State, InstanceToRetrieveFrom)),
				            new PagedDataTransferGridController(Xm8State, new CompanyTransferDataHandler(selectionRetriever, Xm8State, InstanceToRetrieveFrom)),
				            new NonPagedGridController<PLFilterSLRow>(Xm8State, XfrDataType.PLFilter, selectionRetriever, InstanceToRetrieveFrom),
				            new NonPagedGridController<ActivityImportSLRow>(Xm8State, XfrDataType.ProcessActivity, selectionRetriever, InstanceToRetrieveFrom),
				            new PagedDataTransferGridController(Xm8State, new ContractorTransferDataHandler(selectionRetriever, Xm8State, InstanceToRetrieveFrom)),	
				            new SystemGridController(Xm8State, XfrDataType.System, selectionRetriever, InstanceToRetrieveFrom),
				            new NonPagedGridController<XfrNoteTemplateSLRow>(Xm8State, XfrDataType.NoteTemplate, selectionRetriever, InstanceToRetrieveFrom)
			            };

			            // The three project-management grids are appended only when that feature
			            // is available. This gives twenty controllers instead of seventeen.
			            if (Xm8State.IsAvailable(AvailableEnum.ProjectManagement))
			            {
				            output.Add(new NonPagedGridController<TemplateSLRow>(Xm8State, XfrDataType.ProjMgmtTemplate, selectionRetriever,
					            InstanceToRetrieveFrom));
				            output.Add(new NonPagedGridController<ResourcesSLRow>(Xm8State, XfrDataType.ProjMgmtResource, selectionRetriever,
					            InstanceToRetrieveFrom));
				            output.Add(new NonPagedGridController<SchedulesSLRow>(Xm8State, XfrDataType.ProjMgmtSchedule, selectionRetriever,
					            InstanceToRetrieveFrom));
			            }

			            // New controllers are built on every call, so no selection state carries
			            // over between calls.
			            return output;
                    }
            }
        }
    }
}
