/*
 * Builds the export XML for an estimate. It accumulates project amounts once, then fills a
 * JobViewExportDoc with customer and job identity, item lines per category code and cost type,
 * labor hours, add-on totals, permits, sales taxes and a bid-sheet credit line, and returns the
 * saved document as a string. BuildExportXML is the only public entry point. Its helpers must run
 * in the order it calls them, because labor hours are added only to items that BuildCategoryList
 * has already created.
 */
#region Using Directives

using System;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JobViewData
    {
        /// <summary>
        /// Category code used for every line when exporting by project instead of by category, so
        /// all categories merge into PRJ-prefixed items.
        /// </summary>
        private const string BY_PROJ_CODE = "PRJ";

        private EstData _estData;

        public JobViewData(EstData estData)
        {
            _estData = estData;
        }

        public string BuildExportXML(bool byCategory, string dataPath, bool existingCustomer,
            string customerNameOrID, bool existingJob, string jobName, string jobID, bool transferPropInfo)
        {
            var ab = new ProjAB(_estData, ProjAmountsIgnore.IgnoreNone);
            ab.AccumulateProjAmounts();

            var exportDoc = new JobViewExportDoc();
            exportDoc.DataPath = dataPath; // Where 3rd party application can find the data files

            SetCustomerAndJob(exportDoc, existingCustomer, customerNameOrID, existingJob, jobName, jobID, transferPropInfo);
            // Must run before SetLaborHoursAndAddons, which adds hours only to L and B items that
            // already exist.
            BuildCategoryList(exportDoc, ab, byCategory);
            SetLaborHoursAndAddons(exportDoc, ab, byCategory);

            exportDoc.Permits = ab.ProjAmounts.ReportTots.PermitAndFeesTotal;

            if (_estData != null)
            {
                exportDoc.SalesTaxes.Load(_estData, ab);
            }

            // Bid Sheet Credit row
            double bscTotal = ab.ProjAmounts.ReportTots.BSCTotal;
            // Only a nonzero credit gets a row. The row has quantity 0 and the raw unit code HR,
            // unlike the category equipment rows, whose unit goes through the translator.
            if (SysMath.CompareDoubles(bscTotal, 0) != 0)
            {
                exportDoc.Items.Add("BSCL", "HR", 0, bscTotal);
            }

            byte[] bytes;
            exportDoc.Save(out bytes, false, true);
            // ASCIIEncoding decodes any byte above 127 as '?', so non-ASCII text in the saved XML
            // does not survive.
            var encoding = new System.Text.ASCIIEncoding();

            if (bytes != null)
            {
                string projABXML = encoding.GetString(bytes);
                return projABXML;
            }

            return null;
        }

        /// <summary>
        /// Writes either an existing-customer ID or a new customer built from copies of the
        /// estimate client's addresses and contact methods. It then writes either an existing-job
        /// ID or a new job. With transferPropInfo, the new job gets the new customer's "Property"
        /// address, or the "Home" address when there is no "Property" one; if neither is found, no
        /// job address is set.
        /// </summary>
        private void SetCustomerAndJob([NotNull] JobViewExportDoc exportDoc, bool existingCustomer,
            string customerNameOrID, bool existingJob, string jobName, string jobID, bool transferPropInfo)
        {
            if (existingCustomer)
            {
                exportDoc.ExistingCustomerID = customerNameOrID;
            }
            else
            {
                // customerNameOrID holds a name on this branch and an ID on the other.
                exportDoc.NewCustomer.Name = customerNameOrID;
                exportDoc.NewCustomer.Addresses = _estData.Client.Addresses.Copy(); // May have property information
                var methods = _estData.Client.ContactMethods.Copy();
                if (methods != null)
                {
                    exportDoc.NewCustomer.ContactMethods.Assign(methods);
                }
            }

            if (existingJob)
            {
                exportDoc.ExistingJobID = jobID;
            }
            else
            {
                exportDoc.NewJob.Name = jobName;
                exportDoc.NewJob.ID = jobID;

                if (transferPropInfo)
                {
                    var addresses = exportDoc.NewCustomer.Addresses;
                    Ixrerio.Data.Contact.AddressDoc address;
                    addresses.Get("Property", out address);
                    if (address == null)
                    {
                        addresses.Get("Home", out address);
                    }

                    if (address != null)
                    {
                        exportDoc.NewJob.Address = address.Copy();
                    }
                }
            }
        }

        /// <summary>
        /// Goes through each estimate summary item that has accumulated totals, and each activity
        /// total within it. For each, it emits up to five items, one per extended-price type with a
        /// nonzero sum. Each code is the category code plus a letter: L equipment renter, B
        /// equipment, M material, E other charge, G subcontractor. Equal codes coming from
        /// different summary items merge in JVItemsDoc.Add.
        /// </summary>
        private void BuildCategoryList([NotNull] JobViewExportDoc exportDoc, [NotNull] ProjAB ab, bool byCategory)
        {
            SummaryItemInfo summaryItemInfo;
            foreach (Ixrerio.Data.ProjDoc.SumItemDoc sumItemDoc in _estData.SumItems)
            {
                if (ab.ProjAmounts.SummaryItemList.TryGetValue(sumItemDoc.ID, out summaryItemInfo))
                {
                    string unit = sumItemDoc.Unit;
                    double qty = summaryItemInfo.Qty;
                    foreach (var pair in summaryItemInfo.SumTotals)
                    {
                        var actInfo = pair.Value;

                        string categoryCode = sumItemDoc.Cat;
                        if (!byCategory)
                        {
                            // By-project export collapses every category into PRJ; for example,
                            // the materials of all categories add into one PRJM item.
                            categoryCode = BY_PROJ_CODE;
                        }
                        else if (actInfo.ActCode == "-")
                        {
                            // When JobViewExport exports the data, it always puts the subtotalIgnore value in
                            // the budget AMTATT column. Therefore, if there are subtotal-ignore values (IOS-251),
                            // they'll already be included in this "regular" BudgetAmt value that's being written
                            // for the line item in the report doc and are part of the total addition when the
                            // addons are applied during import. Thus we put the markup/margin only amounts in a
                            // special category that will not get its addons applied during the import process.
                            categoryCode = "DMO";
                        }

                        // One options object is reused. Only epType changes between the five sums;
                        // vType stays CappingRestrictionsNotApplied throughout.
                        var options = new ActBDCalcSumValues(); // this is capping at the same level as ItemList.GetNoAddOnTotals() for JTD ( 26292 )
                        options.vType = Ixrerio.Busi.ProjAccum.ValueType.CappingRestrictionsNotApplied;
                        options.epType = ExtPriceType.EquipmentRenter;

                        double equipRenterTotal = actInfo.CalculateSum(options);
                        if (SysMath.CompareDoubles(equipRenterTotal, 0) != 0)
                        {
                            // Equipment lines start with quantity 0 and the translated unit for
                            // HR. SetLaborHoursAndAddons later adds the category's labor hours to
                            // their quantity.
                            const string unitCode = "HR";
                            var code = categoryCode + "L";
                            exportDoc.Items.Add(code, _estData.Translator.UnitCodeToDisplay(unitCode), 0, equipRenterTotal);
                        }

                        options.epType = ExtPriceType.Equipment;
                        double equipTotal = actInfo.CalculateSum(options);
                        if (SysMath.CompareDoubles(equipTotal, 0) != 0)
                        {
                            const string unitCode = "HR";
                            var code = categoryCode + "B";
                            exportDoc.Items.Add(code, _estData.Translator.UnitCodeToDisplay(unitCode), 0, equipTotal);
                        }

                        options.epType = ExtPriceType.MaterialJalterel;
                        double materialTotal = actInfo.CalculateSum(options);
                        // Material, other-charge and subcontractor lines carry the summary item's
                        // own unit and quantity, so repeated codes sum their quantities only while
                        // the units agree.
                        if (SysMath.CompareDoubles(materialTotal, 0) != 0)
                        {
                            var code = categoryCode + "M";
                            exportDoc.Items.Add(code, unit, qty, materialTotal);
                        }

                        options.epType = ExtPriceType.OtherCharge;
                        double otherChargeTotal = actInfo.CalculateSum(options);
                        if (SysMath.CompareDoubles(otherChargeTotal, 0) != 0)
                        {
                            var code = categoryCode + "E";
                            exportDoc.Items.Add(code, unit, qty, otherChargeTotal);
                        }

                        options.epType = ExtPriceType.SubContractor;
                        double subContractorTotal = actInfo.CalculateSum(options);
                        if (SysMath.CompareDoubles(subContractorTotal, 0) != 0)
                        {
                            var code = categoryCode + "G";
                            exportDoc.Items.Add(code, unit, qty, subContractorTotal);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds each category's labor hours to its L and B items, then fills Addon1 and Addon2 from
        /// the report totals. Each add-on is written only when its rounded amount is nonzero.
        /// </summary>
        private void SetLaborHoursAndAddons([NotNull] JobViewExportDoc exportDoc, [NotNull] ProjAB ab, bool byCategory)
        {
            // Becomes true once any category's Addon1 equals the project-level add-on 1 rate. From
            // then on the per-category check is skipped, and Addon1 gets no rate or margin flag.
            bool gotCategoryAddons = false; //Take these margin values from the category addons

            double addon1Rate;
            var prmDoc = _estData.Prm;
            double addon2Rate = prmDoc.Profit;

            // xAPI project abstract has built-in settings
            if (_estData.Xm8State.IsAvailable(AvailableEnum.xAPIProjAB))
            {
                // Example: with xAPIProjAB available and IsMargin true, the rate is Margin; with
                // IsMargin false, it is Markup. Without that feature, it is Overhead.
                addon1Rate = (prmDoc.IsMargin) ? prmDoc.Margin : prmDoc.Markup;
            }
            else
            {
                addon1Rate = prmDoc.Overhead;
            }

            foreach (var pair in ab.ProjAmounts.CategoryList)
            {
                var categoryInfo = pair.Value;
                string categoryCode = categoryInfo.CatCode;

                // Uses the real category code, so this check must stay before the PRJ substitution
                // below.
                if (_estData.Xm8State.IsAvailable(AvailableEnum.PerCategoryAddons) && !gotCategoryAddons)
                {
                    CategoryAddonDoc catAddonDoc;
                    if (prmDoc.CategoryAddons.Get(categoryCode, out catAddonDoc))
                    {
                        gotCategoryAddons = SysMath.CompareDoubles(catAddonDoc.Addon1, addon1Rate) == 0;
                    }
                }

                if (!byCategory)
                {
                    categoryCode = BY_PROJ_CODE;
                }

                var laborHours = categoryInfo.LaborHours;
                if (SysMath.CompareDoubles(laborHours, 0) != 0)
                {
                    JVItemDoc itemDoc;
                    if (exportDoc.Items.GetByCode(categoryCode + "L", out itemDoc))
                    {
                        // Hours are rounded to two decimals per category before adding, so 7.456
                        // becomes 7.46. A category with no L or B item gets no hours.
                        itemDoc.Qty += SysMath.Round(categoryInfo.LaborHours, 2);
                    }
                    if (exportDoc.Items.GetByCode(categoryCode + "B", out itemDoc))
                    {
                        itemDoc.Qty += SysMath.Round(categoryInfo.LaborHours, 2);
                    }
                }
            }

            // A nonzero rounded amount is the only trigger. An add-on whose total is zero gets no
            // amount, base or rate written.
            double amount = SysMath.Round(ab.ProjAmounts.ReportTots.Addons1AmountTotal, 2);
            if (SysMath.CompareDoubles(amount, 0) != 0)
            {
                exportDoc.Addon1.Amount = amount;
                exportDoc.Addon1.Base = ab.ProjAmounts.ReportTots.Addons1BaseTotal;

                if (!gotCategoryAddons)
                {
                    exportDoc.Addon1.Rate = addon1Rate;
                    // Margin is reported only when the xAPIProjAB feature is available; otherwise
                    // the flag is false even if the estimate uses margin.
                    exportDoc.Addon1.IsMargin = _estData.Xm8State.IsAvailable(AvailableEnum.xAPIProjAB) && prmDoc.IsMargin;
                }
            }

            amount = SysMath.Round(ab.ProjAmounts.ReportTots.Addons2AmountTotal, 2);
            if (SysMath.CompareDoubles(amount, 0) != 0)
            {
                exportDoc.Addon2.Amount = amount;
                exportDoc.Addon2.Base = ab.ProjAmounts.ReportTots.Addons2BaseTotal;
                // Addon2 always takes the profit rate, with no per-category exception like the one
                // for Addon1.
                exportDoc.Addon2.Rate = addon2Rate;
            }
        }
    }

}
