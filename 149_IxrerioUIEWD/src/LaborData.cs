/*
 * Lists the labor components of a summary item as editable hours and turns each hours edit into a
 * new direct yield on a working copy of the item. Reading LaborTable runs SetData once. SetData
 * copies the summary item into ModifiedItem, sets _qty and adds one row per assembly whose
 * component Div is "L" or "H". Each row records the position of its activity and assembly.
 * ChangeValue uses those positions to walk back to the same assembly, changes its yield and
 * reprices the copy. GetItemTotal, GetUnitCost, GetOrigLaborHoursTotal and IsValid all read
 * ModifiedItem, so LaborTable must be read before any of them.
 */
using Core.Sys;
using System.Data;
using Ixrerio.Busi.Transfer;
using Core.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
namespace Ixrerio.UI.EWD
{
  public class LaborData
    {
      /// <summary>
      /// Original hours below this count as zero in ChangeValue, which then picks the
      /// quantity-based yield formula.
      /// </summary>
      private const double MIN_HOURS = 0.001;

      /// <summary>
      /// Smallest new yield ChangeValue accepts; anything lower is rejected and leaves the item
      /// unchanged.
      /// </summary>
      private const double MIN_DIRECT = 0.001;
      // Minimum amount for equipment/direct amount/items

      private DataTable _data;

      /// <summary>
      /// Source of the estimate data used for quantity lookups, component hours, display text and
      /// price decimal places.
      /// </summary>
      private EDPL _edpl;

      /// <summary>
      /// When not null, the marked quantity lookup replaces the total one. It is also passed to
      /// every component-hours lookup.
      /// </summary>
      private GroupMarks _groupMarks;

      /// <summary>
      /// The summary item whose copy is edited; its ID keys every hours lookup.
      /// </summary>
      private SumItemDoc _sumItem;
      /// <summary>
      /// Item quantity filled by SetData; used in the extended price and in the yield formula for
      /// zero-hour components.
      /// </summary>
      private double _qty;
      /// <summary>
      /// Only stores references; no table or item copy exists until LaborTable is first read.
      /// </summary>
      public LaborData(EDPL ewd, SumItemDoc sumItem, GroupMarks groupMarks)
      {
          _edpl = ewd;
          _groupMarks = groupMarks;
          _sumItem = sumItem;
      }
      /// <summary>
      /// Was the labor hours modified?
      /// </summary>
      public bool IsModified
      {
          get;
          // Only ChangeValue sets this, and only to true, once a new yield is accepted.
          private set;
      }
      /// <summary>
      /// The modified item
      /// </summary>
      public TransferItemDoc ModifiedItem
      {
          get;
          // Null until SetData runs; each SetData run replaces it with a fresh copy of the summary
          // item.
          private set;
      }
      /// <summary>
      /// Rebuilds the rows and the item copy. Columns are created once and kept on later runs, so
      /// bound views keep the same schema.
      /// </summary>
      private void SetData()
      {
          if (_data == null)
          {
              // Create the table and columns if this is the first time
              _data = new DataTable("ItemLabor");
              _data.Columns.Add("LaborType", typeof(string));
              _data.Columns.Add("LaborHours", typeof(string));
              _data.Columns.Add("ActIndex", typeof(int));// index to the activities sublist in TransferItemDoc
              _data.Columns.Add("AssemIndex", typeof(int));// index to the assemblies sublist in uiTransferActivityDoc
          }
          else
          {
              // Get rid of the old data
              _data.Rows.Clear();
          }
          // Only the quantity is kept; the amount from the lookup is not used.
          double itemAmt;
          if (_groupMarks != null)
              _edpl.ED.QuickLookup.GetSumItemMarkedQtyAndAmt(_groupMarks, _sumItem.ID, out _qty, out itemAmt);
          else
              _edpl.ED.QuickLookup.GetSumItemTotalQtyAndAmt(_sumItem.ID, out _qty, out itemAmt);

          // Clone the item, then change the qty and labor hours.
          ModifiedItem = TransferItemDoc.Create();
          // Copies the summary item's activities and assemblies into the working item that later
          // edits change.
          ModifiedItem.GetFromSum(_edpl.ED, _sumItem);

          TransferItemActivitiesDoc trActs = ModifiedItem.ItemActivities;
          TransferItemActivityDoc trAct;
          // With no activities the table keeps its columns but has no rows.
          if (!trActs.GetFirst(out trAct))
              return;

          // Counts every activity, not just those with labor, so the stored index matches the
          // position ChangeValue counts to.
          int actIndex = 0;
          TransferItemAssembliesDoc trAssems;
          TransferItemAssemblyDoc trAssem = null;
          do
          {
              trAssems = trAct.ItemAssemblies;
              if (trAssems.GetFirst(out trAssem))
              {
                  // Also counts assemblies that are skipped as non-labor. For example, a labor
                  // assembly that comes third gets index 2, even if it is the only row added.
                  int assemIndex = 0;
                  do
                  {
                      // Get the labor components. If not a labor component,  skip it.
                      string cmpType = trAssem.Component.Div;
                      if (cmpType == "L" || cmpType == "H")
                      {
                          TransferComponentDoc cmp = trAssem.Component;
                          // Hours come from the project totals in the estimate data, not from the
                          // copy, so they show the current figures.
                          double hours = _edpl.ED.GetTotalComponentQtyAsUsedInProjAccum(
                              _sumItem.ID, cmp.RefID, trAct.Act, _groupMarks, false);
                          // Rounded to two places, the same way ChangeValue rounds before it
                          // compares against the edited value.
                          hours = SysMath.Round(hours, 2);//round hours

                          string tt = cmp.Desc;
                          string pp = cmp.Code;

                          DataRow newRow = _data.NewRow();
                          // Display text is built from the division, code and description through
                          // the translator.
                          newRow["LaborType"] = _edpl.ED.Xm8State.Translator.CmpDescToDisplay(
                              cmpType, pp, tt);
                          // Stored as fixed-point text in the current culture, because the column
                          // is string typed.
                          newRow["LaborHours"] = hours.ToString("F");
                          newRow["ActIndex"] = actIndex;
                          newRow["AssemIndex"] = assemIndex;
                          _data.Rows.Add(newRow);
                      }
                      ++assemIndex;
                  }
                  while (trAssems.GetNext(ref trAssem));
              }
              ++actIndex;
          }
          while (trActs.GetNext(ref trAct));
      }
      /// <summary>
      /// Builds the table on first read only. Later reads return the same table without refreshing
      /// it.
      /// </summary>
      public DataTable LaborTable
      {
          get
          {
              if (_data == null)
                  SetData();
              return _data;
          }
      }

      /// <summary>
      /// Extended price of the working copy at its own activity and _qty, negated for credit items.
      /// For example, 150.00 becomes -150.00.
      /// </summary>
      public double GetItemTotal()
      {
          double extPrice = ModifiedItem.GetExtendedPrice(ModifiedItem.Act, _qty, _edpl.ED.QuickLookup.UnitPriceDecPlaces);
          if (ModifiedItem.CreditItem)
              extPrice *= -1;
          return extPrice;
      }

      /// <summary>
      /// Reads the copy's structure but takes hours from the estimate data, so edits made through
      /// ChangeValue do not change this total.
      /// </summary>
      public double GetOrigLaborHoursTotal()
      {
          double origHoursTotal = 0.0;
          TransferItemActivitiesDoc trActs = ModifiedItem.ItemActivities;
          TransferItemActivityDoc trAct;
          if (trActs.GetFirst(out trAct))
          {
              TransferItemAssembliesDoc trAssems;
              TransferItemAssemblyDoc trAssem = null;
              do
              {
                  trAssems = trAct.ItemAssemblies;
                  if (trAssems.GetFirst(out trAssem))
                  {
                      do
                      {
                          // Get the labor components. If not a labor component,  skip it.
                          string cmpType = trAssem.Component.Div;
                          if (cmpType == "L" || cmpType == "H")
                          {
                              origHoursTotal += _edpl.ED.GetTotalComponentQtyAsUsedInProjAccum(
                                  _sumItem.ID, trAssem.Component.RefID, trAct.Act, _groupMarks, false);
                          }
                      }
                      while (trAssems.GetNext(ref trAssem));
                  }
              }
              while (trActs.GetNext(ref trAct));
          }
          // Only the sum is rounded, so it can differ from the shown rows. For example, 1.004 +
          // 1.004 = 2.008 gives 2.01, while each row shows 1.00.
          return SysMath.Round(origHoursTotal, 2);
          //round hours
      }

      /// <summary>
      /// Unit price at the item's single activity, negated for credit items like GetItemTotal.
      /// </summary>
      public double GetUnitCost()
      {
          // assuming that the act does not vary inside item
          // it is the case for the equipment change
          double unitPrice = ModifiedItem.GetUnitPrice(ModifiedItem.Act, _edpl.ED.QuickLookup.UnitPriceDecPlaces);
          if (ModifiedItem.CreditItem)
              unitPrice *= -1;
          return unitPrice;
      }

      /// <summary>
      /// Validity of the changes.
      /// </summary>
      public bool IsValid(out string errorMsg, double labTotal)
      {
          // An unedited item skips every limit check and reports no error.
          if (!IsModified)
          {
              errorMsg = Ixrerio.Data.Res.RS.EWD2_NO_ERROR;
              return true; // If not modified, this is valid
          }
          // Get item total
          double itemTotal = ModifiedItem.GetExtendedPrice(ModifiedItem.Act, _qty, _edpl.ED.QuickLookup.UnitPriceDecPlaces);
          if (ModifiedItem.CreditItem)
              itemTotal *= -1;
          const double MAX_AMOUNT = 99999999.99;
          const double MAX_HR_AMT = 9999999.99;
          // Checks run in order: item total limit, then the caller's labor total, then sign. The
          // first one that fails sets the message.
          if (itemTotal > MAX_AMOUNT)
          {
              errorMsg = Ixrerio.Data.Res.RS.EWD2_ITEM_TOTAL_EXCEEDS_MAX;
              return false;
          }
          if (labTotal > MAX_HR_AMT)
          {
              errorMsg = Ixrerio.Data.Res.RS.EWD2_LABOR_HRS_EXCEED_MAX;
              return false;
          }
          if (SysMath.IsNegative(itemTotal))
          {
              errorMsg = Ixrerio.Data.Res.RS.EWD2_LABOR_HRS_UNIT_NEGATIVE;
              return false;
          }
          errorMsg = Ixrerio.Data.Res.RS.EWD2_NO_ERROR;
          return true;
      }

      /// <summary>
      /// Changes one labor hours value, responding to the row that was changed.
      /// </summary>
      public bool ChangeValue([NotNull] DataRow row, double changedVal)
      {
          // Positions written by SetData; the walk below counts activities and assemblies the same
          // way to reach the same assembly.
          int actIndex = (int)row["ActIndex"];
          int assemIndex = (int)row["AssemIndex"];
          TransferItemActivitiesDoc trActs = ModifiedItem.ItemActivities;
          TransferItemActivityDoc trAct;
          if (trActs.GetFirst(out trAct))
          {
              int act = 0;
              do
              {
                  if (act == actIndex)
                  {// Found the right activity.
                      TransferItemAssembliesDoc trAssems = trAct.ItemAssemblies;
                      TransferItemAssemblyDoc trAssem = null;
                      if (trAssems.GetFirst(out trAssem))
                      {
                          int assem = 0;
                          do
                          {
                              if (assem == assemIndex)
                              {// Found the right assembly.
                                  EstData estData = _edpl.ED;
                                  // The original hours are recomputed and rounded to two places
                                  // instead of being read from the row text.
                                  double origVal = estData.GetTotalComponentQtyAsUsedInProjAccum(
                                      _sumItem.ID, trAssem.Component.RefID, trAct.Act, _groupMarks, false);
                                  origVal = SysMath.Round(origVal, 2);
                                  //round hours
                                  // Check for no change (or if set to 0)
                                  if (SysMath.CompareDoubles(origVal, changedVal) == 0
                                      || SysMath.CompareDoubles(changedVal, 0) == 0)
                                      return false;
                                  // Check for min hours
                                  // Calculate new yield and reason code
                                  double newYield;
                                  // A zero original gives no ratio, so the yield comes from
                                  // quantity per hour instead. For example, qty 10 and 4 hours
                                  // give 2.5. With a 20% supplement, 10 / (4 × 0.8) = 3.125.
                                  if (SysMath.CompareDoubles(origVal, MIN_HOURS) < 0)
                                  {
                                      // Was 0 to begin with. Note equip liner yield
                                      // Need to modify qty when doing calculation
                                      double suppValue = 1;
                                      // The supplement rate is a percent that reduces the
                                      // effective hours.
                                      if (trAssem.SuppEvent != null)
                                          suppValue = 1 - (trAssem.SuppEvent.Rate / 100);
                                      newYield = SysMath.Round(_qty / (changedVal * suppValue), 3);
                                  }
                                  else
                                  {
                                      // Is a variation from the original value.
                                      // Adjust yield based on ratio (original to what changed to)
                                      double assemDirectYield = 1;
                                      SumActivityDoc sumAct;
                                      SumAssemblyDoc sumAssembly;
                                      // Looks up the summary activity by code and reads the yield
                                      // of the assembly at the same position. It keeps 1 if none
                                      // is found.
                                      if (_sumItem.SumActivities.Get(trAct.Act, out sumAct)
                                          && sumAct.SumAssemblies.GetFirst(out sumAssembly))
                                      {
                                          int assembliesIndex = 0;
                                          do
                                          {
                                              if (assembliesIndex == assemIndex)
                                              {
                                                  assemDirectYield = sumAssembly.DirectYield;
                                                  break;
                                              }
                                              ++assembliesIndex;
                                          }
                                          while (sumAct.SumAssemblies.GetNext(ref sumAssembly));
                                      }
                                      // The yield scales inversely with hours. For example, yield
                                      // 2, original 5 and new 10 give 1.0. A negative entry with a
                                      // positive yield gives a negative result, which the check
                                      // below rejects.
                                      newYield = SysMath.Round(assemDirectYield * (origVal / changedVal), 3);
                                  }
                                  if (newYield >= MIN_DIRECT)
                                  {
                                      // The copy is repriced from its components before labor
                                      // burden is recomputed, so the burden uses the new prices.
                                      trAssem.DirectYield = newYield;
                                      ModifiedItem.RepriceFromComponents(estData.QuickLookup.UnitPriceDecPlaces);
                                      ModifiedItem.RecomputeLabBurForProjItem(estData);
                                      IsModified = true;
                                      return true;
                                  }
                                  else return false;
                              }
                              ++assem;
                          }
                          while (trAssems.GetNext(ref trAssem));
                      }
                  }
                  ++act;
              }
              while (trActs.GetNext(ref trAct));
          }
          // Reached when the stored indexes match no activity or assembly in the copy.
          return false;
      }
        }
}
