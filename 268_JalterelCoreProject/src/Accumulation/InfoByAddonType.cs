/*
 * Accumulates RCV amounts for an item's activity across calls, split by extended-price type into
 * ContSuppMaterial, NonContSuppMaterial, labor, Equipment and SoftCosts. Labor goes to
 * HomeownerLabor or ContractorLabor according to the item's Homeowner flag. Each Add also feeds
 * the component list. Through AddItemToNonComponentAmounts, it records per-item lines in the
 * non-component lists for each cost kind the activity covers without components.
 * GetUnitCostAndAmount supplies each such line's amount and unit cost, and the lists are created
 * on first access.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    public class InfoByAddonType
    {
        public double ContSuppMaterial { get; private set; }
        public double NonContSuppMaterial { get; private set; }
        public double ContractorLabor { get; private set; }
        public double HomeownerLabor { get; private set; }
        public double Equipment { get; private set; }
        public double SoftCosts { get; private set; }

        private ComponentList _compList;
        private NonComponentInfoList _nonCompRetLabor;
        private NonComponentInfoList _nonCompHOLabor;
        private NonComponentInfoList _nonCompCSMaterial;
        private NonComponentInfoList _nonCompNCSMaterial;
        private NonComponentInfoList _nonCompEquip;

        public void Add(string actCode, RepairedByBreakdown totals, Settings settings, ITransferContainerWithItem trContainer)
        {
            var trItem = trContainer.Item;

            // One values object serves every sum. Only epType changes between calls, so act and
            // vType stay fixed.
            ActBDCalcSumValues values = new ActBDCalcSumValues();

            values.act = actCode;
            values.vType = ValueType.RCV;
            values.epType = ExtPriceType.MatContSupply;

            // Totals add across calls, so one instance can sum several activities or items.
            ContSuppMaterial += totals.CalculateSum(values);

            values.epType = ExtPriceType.MatNonContSupply;
            NonContSuppMaterial += totals.CalculateSum(values);

            values.epType = ExtPriceType.Labor;
            double labTot = totals.CalculateSum(values);

            // Each item's labor goes to exactly one of the two totals.
            if (trItem.Homeowner)
            {
                HomeownerLabor += labTot;
            }
            else
            {
                ContractorLabor += labTot;
            }

            values.epType = ExtPriceType.Equipment;
            Equipment += totals.CalculateSum(values);

            values.epType = ExtPriceType.SoftCosts;
            SoftCosts += totals.CalculateSum(values);

            CompList.Add(settings, trContainer, actCode);
            AddItemToNonComponentAmounts(actCode, totals, trContainer);
        }

        private void AddItemToNonComponentAmounts(string actCode, RepairedByBreakdown rbBD, ITransferContainerWithItem trContainer)
        {
            ITransferItemDoc trItem = trContainer.Item;

            var trAct = trItem.ItemActivities.GetByActivity(actCode);
            // An activity code not found on the item adds no non-component lines.
            if (trAct != null)
            {
                bool labUsed;
                bool matUsed;
                bool eqUsed;

                // The out flags show which cost kinds are already covered by components. Only the
                // uncovered kinds are recorded as non-component lines below.
                trAct.ComponentTypesUsed(trContainer.Container, out labUsed, out matUsed, out eqUsed);

                // This quantity is the divisor for every unit cost computed below.
                double qty = trItem.Qty;
                // Starts null. The first GetUnitCostAndAmount call creates the values object, and
                // later calls reuse it through ref.
                ActBDCalcSumValues actValues = null;

                double unitCost;
                double amt;

                if (!labUsed)
                {
                    var homeowner = trItem.Homeowner;

                    // Both branches pass the same flag to GetLabTotal and differ only in which
                    // list receives the line.
                    if (trItem.Homeowner)
                    {
                        if (GetUnitCostAndAmount(ref actValues, actCode, qty, ExtPriceType.Labor, rbBD, trAct.GetLabTotal(homeowner), out unitCost, out amt))
                        {
                            NonCompHOLaborList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
                        }
                    }
                    else
                    {
                        if (GetUnitCostAndAmount(ref actValues, actCode, qty, ExtPriceType.Labor, rbBD, trAct.GetLabTotal(homeowner), out unitCost, out amt))
                        {
                            NonCompRetLaborList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
                        }
                    }
                }

                if (!matUsed)
                {
                    // NonCompContSuppMaterialList and NonCompNonContSuppMaterialList are checked
                    // separately, so one item can add a line to both.
                    if (GetUnitCostAndAmount(ref actValues, actCode, qty, ExtPriceType.MatContSupply, rbBD, trAct.MatCS, out unitCost, out amt))
                    {
                        NonCompContSuppMaterialList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
                    }
                    if (GetUnitCostAndAmount(ref actValues, actCode, qty, ExtPriceType.MatNonContSupply, rbBD, trAct.MatNCS, out unitCost, out amt))
                    {
                        NonCompNonContSuppMaterialList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
                    }
                }

                if (!eqUsed)
                {
                    if (GetUnitCostAndAmount(ref actValues, actCode, qty, ExtPriceType.Equipment, rbBD, trAct.Equipment, out unitCost, out amt))
                    {
                        NonCompEquipList.Add(trItem.Desc, trItem.Unit, unitCost, qty, trItem.Cat, trItem.Sel, amt, trItem.PaidIfIncurred);
                    }
                }
            }
        }

        /// <summary>
        /// Sums the RCV amount for one price type. When the amount is positive, it derives a unit
        /// cost and returns true so the caller records a line.
        /// </summary>
        static private bool GetUnitCostAndAmount(ref ActBDCalcSumValues cValues, string actCode,
            double qty, ExtPriceType extPriceType, RepairedByBreakdown rbBD, double divTotal, out double unitCost, out double amt)
        {
            // The values object is built once per caller. act and vType are set here, and only
            // epType changes afterwards.
            if (cValues == null)
            {
                cValues = new ActBDCalcSumValues();
                cValues.act = actCode;
                cValues.vType = ValueType.RCV;
            }

            cValues.epType = extPriceType;
            amt = rbBD.CalculateSum(cValues);

            unitCost = 0;
            // Zero or negative amounts, within SysMath tolerance, return false with unitCost 0, so
            // no line is added.
            if (SysMath.CompareDoubles(amt, 0) > 0)
            {
                // An amount of 150 over a quantity of 3 gives a unit cost of 50. With a quantity
                // of zero the division is skipped and the divTotal argument is used instead.
                unitCost = SysMath.CompareDoubles(qty, 0) != 0 ? amt / qty : divTotal;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each list property creates its list on first access, so reads never return null. A cost
        /// kind that is never touched has no list object until it is read.
        /// </summary>
        public ComponentList CompList
        {
            get
            {
                if (_compList == null)
                {
                    _compList = new ComponentList();
                }
                return _compList;
            }
        }

        public NonComponentInfoList NonCompRetLaborList
        {
            get
            {
                if (_nonCompRetLabor == null)
                {
                    _nonCompRetLabor = new NonComponentInfoList();
                }
                return _nonCompRetLabor;
            }
        }

        public NonComponentInfoList NonCompHOLaborList
        {
            get
            {
                if (_nonCompHOLabor == null)
                {
                    _nonCompHOLabor = new NonComponentInfoList();
                }
                return _nonCompHOLabor;
            }
        }

        public NonComponentInfoList NonCompContSuppMaterialList
        {
            get
            {
                if (_nonCompCSMaterial == null)
                {
                    _nonCompCSMaterial = new NonComponentInfoList();
                }
                return _nonCompCSMaterial;
            }
        }

        public NonComponentInfoList NonCompNonContSuppMaterialList
        {
            get
            {
                if (_nonCompNCSMaterial == null)
                {
                    _nonCompNCSMaterial = new NonComponentInfoList();
                }
                return _nonCompNCSMaterial;
            }
        }

        public NonComponentInfoList NonCompEquipList
        {
            get
            {
                if (_nonCompEquip == null)
                {
                    _nonCompEquip = new NonComponentInfoList();
                }
                return _nonCompEquip;
            }
        }
    }
}
