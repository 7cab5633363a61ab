/*
 * Makes a default name for a new work order that does not clash with the project's existing work
 * orders.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;



namespace Ixrerio.MP.WorkOrder.Model
{
public class WorkOrderNameAddModel : IModel
{
  public WorkOrderNameAddModel (ProjWorkOrdersDoc workOrdersDoc)
  {
    WorkOrdersDoc = workOrdersDoc;
    // The starting name is the current local time, formatted as year-month-day-hourminute.
    string woName = DateTime.Now.ToString ("yyyy'-'MM'-'dd'-'HHmm");

    // While the name is taken, SysString.IncrementCode is applied with 20 and the result is
    // checked again.
    while (!workOrdersDoc.IsNameAvailable (woName))
      SysString.IncrementCode (ref woName, 20);

    WorkOrderText = woName;
  }

#region Properties

  public ProjWorkOrdersDoc WorkOrdersDoc { get; set; }
  public bool? DialogResult { get; set; }
  public string WorkOrderText { get; set; }

#endregion
}

}
