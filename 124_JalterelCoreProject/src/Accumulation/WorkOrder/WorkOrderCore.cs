/*
 * Ties a work order document to two estimate data objects: the connected one it was created from
 * and one built for the work order itself. GetSummaryItemInfo prices a summary item activity
 * through the work order data. GetLaborHours, which the group pass in WorkOrderAccum also uses,
 * totals that activity's labor hours.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.WorkOrder;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.WorkOrder;

namespace Jalterel.Core.Project.Accumulation.WorkOrder
{
	public class WorkOrderCore
	{
		//==================================================
		public IWorkOrderProjDoc WorkOrderDoc { get; protected set; }
		//==================================================
		public EstDataBase WorkOrderED { get; private set; }  // estData of the workorder
		//==================================================
		public EstDataBase ConnectedED { get; private set; }

		//==================================================
		public WorkOrderCore(EstDataBase connectedED)
		{
			ConnectedED = connectedED;
			// A new work order document is created from the connected data, then the work order's
			// own data is built around it. The second constructor does the same with a supplied
			// document.
			WorkOrderDoc = connectedED.CreateNewWorkOrderProjDoc();
			WorkOrderED = connectedED.CreateNewWorkOrderEstData(WorkOrderDoc);
		}

		public WorkOrderCore(EstDataBase connectedED, IWorkOrderProjDoc projDoc)
		{
			ConnectedED = connectedED;
			WorkOrderDoc = projDoc;
			WorkOrderED = connectedED.CreateNewWorkOrderEstData(WorkOrderDoc);
		}

		public void GetSummaryItemInfo(ISumItemDoc sumItem, string act, out double labHours, out double qty, out double unitPrice, out string priceNote, out double total)
		{
			labHours = 0.0;

			int tmpPD;
			ITransferContainerWithItem trItem = WorkOrderED.CreateNewTransferContainerWithItem();
			// The item is filled from the summary entry first because its unit price, activities
			// and assemblies are read below.
			trItem.Item.GetFromSum( trItem.Container, WorkOrderED.GetGeneralDataProvider().GetTranslator(), WorkOrderED.Estimate, sumItem, act, ItemFlags.SumFill );
			WorkOrderED.GetExtendedSummaryInfo(sumItem.ID, act, null, true, false, out tmpPD, out qty, out total, trItem.Item);
						
			string catCode = (act == "-") ? WorkOrderDoc.EmbeddedPL.CategoryForRemove : sumItem.Cat;

			priceNote = "";
			IWorkOrderSumItemDoc woSumItem;
			// The price note comes from the work order category entry for this summary item, filed
			// under the removal category for "-" activities.
			if (WorkOrderDoc.WorkOrderInfo.EstAttributes.Categories.Get(catCode, sumItem.ID, out woSumItem))
			{
				priceNote = woSumItem.PriceNote;
			}

			// If we have a price note, we don't want a price...
			if (priceNote.Length > 0)
			{
				total = 0;
				unitPrice = 0;
			}
			else
			{
				// We know this is total, but still max 2 decimals.
				total = SysMath.Round( total, 2 );
				unitPrice = trItem.Item.GetUnitPrice( act, WorkOrderED.GetUnitPriceDecPlaces() );
			}

			ITransferItemActivityDoc trActDoc = trItem.Item.ItemActivities.GetByActivity(act);
			// Hours stay 0 when the filled item has no entry for this activity.
			if (trActDoc != null)
			{
				labHours = GetLaborHours(trItem, trActDoc, qty, sumItem.IsCredit);
			}
		}

		//==========================================
		internal static double GetLaborHours(ITransferContainerWithItem trItem, ITransferItemActivityDoc trActDoc, double itemQty, bool isCredit)
		{
			ITransferItemAssembliesDoc asmts = trActDoc.ItemAssemblies;
			double labHours = 0;
			foreach (ITransferItemAssemblyDoc asmt in asmts.Items)
			{
				string cmpDiv = trItem.Container.Components
					.GetByID(asmt.CmpID)
					.GetDiv();
				// Only assemblies whose component division is "L" or "H" count, and each adds its
				// quantity for the item quantity. For example, 1.234 and 0.5 give 1.734, which
				// rounds to 1.73, or -1.73 for a credit item.
				if (cmpDiv == "L" || cmpDiv == "H")
				{
					labHours += asmt.GetQty(trItem.Container, itemQty);
				}
			}

			labHours = SysMath.Round(labHours, 2);

			if (isCredit)
			{
				labHours = -labHours;
			}
			return labHours;
		}
	}
}
