/*
 * Computes sales-tax bases and amounts for one transfer item activity by evaluating a tax-base
 * formula whose variables are resolved from the item's labor, material, equipment, overhead,
 * profit and total bases. Evaluate stores the tax number and hold-at-zero mode in fields, then
 * hands the formula to Evaluator.Calculate with this handler, which calls back into EvalVar for
 * each variable name it meets. EvalVar picks EvalVarNew or EvalVarOld from the calculator's
 * CalcHoldAtZeroUsingExtPrice setting. Both scale a base by the quantity given at construction and
 * flip its sign for credit items. Values stored through AddResult answer any variable name the
 * switch does not handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Calculations;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// One handler serves one item activity and one quantity, while the tax number and hold mode
    /// are reset by each Evaluate call, so variables resolved during a call read the values that
    /// call stored.
    /// </summary>
    public class EPDHandler : EvalHandler
    {
        /// <summary>
        /// Selects a material portion to take out of material and total bases, or None to leave
        /// them unchanged.
        /// </summary>
        public enum HoldAtZero { None, MatCS, MatNCS };

        private ExtendedPriceCalculator _epc;
        /// <summary>
        /// Named values from AddResult, consulted only for names that no case of the switch
        /// handles.
        /// </summary>
        private Dictionary<string, double> _resultsVars;
        private ITransferContainerDoc _trContainer;
        private ITransferItemDoc _trItem;
        private ITransferItemActivityDoc _itemAct;
        private double _qty;
        private int _taxNum;
        private HoldAtZero _holdAt;
        private double _baseAmt;

        public EPDHandler(ExtendedPriceCalculator epc, ITransferContainerDoc trContainer,
            ITransferItemDoc trItem, ITransferItemActivityDoc itemAct, double qty)
            : base(EvaluatorFlags.NumericOnly | EvaluatorFlags.StrictImpliedMultiply)
        {
            _epc = epc;
            _resultsVars = new Dictionary<string, double>();
            _trContainer = trContainer;
            _trItem = trItem;
            _itemAct = itemAct;
            _qty = qty;
            _taxNum = 0;
            _holdAt = HoldAtZero.None;
            _baseAmt = 0.0;
        }

        /// <summary>
        /// Evaluates base amount and result for the given sales tax.
        /// </summary>
        /// <param name="stBase">Pre-tax base amount. (A formula that is evaluated by this routine for the result that is returned in baseAmt.)</param>
        /// <param name="taxFrac">The percentage that the home owner will pay of what would normally be the full taxed amount. 0.20 for 20% home owner portion.</param>
        public bool Evaluate(int taxNum, string stBase, double taxFrac, out double baseAmt, out double result,
          out string errorStr, HoldAtZero holdAt)
        {
            // These are stored before evaluation because EvalVar, called from inside
            // Evaluator.Calculate, reads the tax number for RATE and the hold mode for material
            // and total.
            _taxNum = taxNum;
            _holdAt = holdAt;
            errorStr = "";
            baseAmt = 0.0;
            result = 0.0;

            // ElementAtOrDefault yields null when taxNum has no entry in the list, for instance
            // before SetSalesTaxes has supplied any taxes.
            var taxDoc = _epc._salesTaxes.Items.ElementAtOrDefault(taxNum);

            // Calculate the base.
            if (stBase.Length > 0)
            {
                try
                {
                    // The evaluator resolves each variable in the formula through EvalVar on this
                    // handler, and an unknown name makes EvalVar return false.
                    var retVal = Evaluator.Calculate(stBase, this);
                    baseAmt = (double)retVal;

                    // For example, if the formula gives 250 and taxFrac is 0.20, baseAmt becomes
                    // 50.
                    baseAmt = baseAmt * taxFrac; // Apply the portion of the bill that the home owner pays.
                }
                catch (EvaluatorErrorException ex)
                {
                    errorStr = ex.ErrorString;
                    // On a formula error the outs stay zero, errorStr carries the evaluator's
                    // message, and _baseAmt keeps its value from the previous call.
                    return false;
                }
                // _baseAmt feeds the tax line below, which treats Rate as a percentage: a base of
                // 50 at a Rate of 8 gives a result of 4.0.
                _baseAmt = baseAmt; // Need this for calculating if hold at zero
            }
            else
            {
                // An empty formula gives a zero base, so the tax result is zero as well, and the
                // baseAmt out stays 0.
                _baseAmt = 0.0;
            }

            // Calculate a single item's tax.
            result = _baseAmt * taxDoc.Rate / 100.0;

            return true;
        }

        /// <summary>
        /// Same as the full overload, with no material portion held at zero.
        /// </summary>
        public bool Evaluate(int taxNum, string stBase, double taxFrac, out double baseAmt, out double result, out string errorStr)
        {
            return Evaluate(taxNum, stBase, taxFrac, out baseAmt, out result, out errorStr, HoldAtZero.None);
        }

        /// <summary>
        /// This is the callback the evaluator uses for each variable name. The
        /// CalcHoldAtZeroUsingExtPrice setting decides whether a held portion is removed after
        /// extending by quantity (new) or before it (old).
        /// </summary>
        public override bool EvalVar(string @var, out object retResult)
        {
            if (_epc.CalcHoldAtZeroUsingExtPrice)
                return EvalVarNew(@var, out retResult);
            else
                return EvalVarOld(@var, out retResult);
        }

        /// <summary>
        /// Note: If the call to Calculate the Extended Cost returns a cost that is less than 0.01, then the new version
        /// could produce an Extended Price of 0.  It could also produce an Extended Price that was different from the server.
        /// </summary>
        public bool EvalVarNew(string @var, out object retResult)
        {
            // Names match case-insensitively because the name is upper-cased first. The result
            // starts at 0, which is what OVERHEAD and PROFIT return for items that are not OPable.
            retResult = 0;
            double baseAmt = 0;
            bool isTaxable = _trItem.Taxable;
            string myVar = @var.ToUpper();
            // The unit-price decimal places go to every GetTaxBase call, so each base is taken at
            // the same precision.
            var decimals = _epc.NumUnitPriceDecPlaces;

            switch (myVar)
            {
                case "LABOR":
                case "DIV_LAB":
                    baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.Lab, isTaxable, _trItem.Homeowner, decimals);
                    break;

                case "DIV_MAT":
                case "MATERIAL":
                    // Material combines its two portions through Calculate.Mat. The homeowner flag
                    // is passed as false for material and equipment, unlike labor and total.
                    baseAmt = Calculate.Mat(
                        _itemAct.GetTaxBase(_trContainer, TaxType.MatCS, isTaxable, false, decimals),
                        _itemAct.GetTaxBase(_trContainer, TaxType.MatNCS, isTaxable, false, decimals));
                    break;

                case "DIV_EQU":
                case "EQUIPMENT":
                    baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.Equ, isTaxable, false, decimals);
                    break;

                case "OVERHEAD":
                    if (_trItem.IsOPable() == false)
                    {
                        // Not applicable. Consistent with VelmeRo
                        return true;
                    }
                    // Overhead is the total base times the overhead rate; for example, 1000 at
                    // 0.10 gives 100.
                    baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.Total, isTaxable, _trItem.Homeowner, decimals) * _epc._addons._overheadRate;
                    break;

                case "PROFIT":
                    if (_trItem.IsOPable() == false)
                    {
                        // Not applicable. Consistent with VelmeRo
                        return true;
                    }
                    var temp = _itemAct.GetTaxBase(_trContainer, TaxType.Total, isTaxable, _trItem.Homeowner, decimals);
                    // Cumulative profit is also charged on the overhead: a total of 100 with
                    // profit 0.10 and overhead 0.10 gives 10 + 1 = 11, against 10 when it is not
                    // cumulative.
                    if (_epc._addons._cumulativeOP)
                    {
                        baseAmt = temp * _epc._addons._profitRate + temp * _epc._addons._profitRate * _epc._addons._overheadRate;
                    }
                    else
                    {
                        baseAmt = temp * _epc._addons._profitRate;
                    }
                    break;

                case "DIV_TOTAL":
                case "TOTAL":
                    baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.Total, isTaxable, _trItem.Homeowner, decimals);
                    break;

                case "RATE":
                    var tax = _epc._salesTaxes.Items.ElementAtOrDefault(_taxNum);
                    // The tax's percentage is turned into a fraction, so 8 becomes 0.08. A tax
                    // number with no entry gives 0.
                    baseAmt = (tax != null) ? (tax.Rate * .01) : 0.0;
                    break;

                default:
                    // Stored results are looked up by the upper-cased name, so only keys added in
                    // upper case can match. They are returned as stored, without quantity scaling
                    // or the credit sign.
                    if (!_resultsVars.TryGetValue(myVar, out double result))
                    {
                        return false;
                    }
                    retResult = result;
                    return true;
            }

            // dec is 2 when RoundEvalVars is set and null otherwise. It goes to
            // Calculate.ExtendedCost together with the quantity to extend the base.
            var dec = (_epc.RoundEvalVars) ? (int?)2 : null;
            baseAmt = Calculate.ExtendedCost(baseAmt, _qty, dec);

            if (_holdAt != HoldAtZero.None)
            {
                // Holding at zero removes the chosen material portion after extension: that
                // portion's base is extended with the same quantity and dec and then subtracted,
                // so both sides are rounded alike before the difference is taken.
                if ((myVar == "DIV_MAT" || myVar == "MATERIAL") || (myVar == "DIV_TOTAL" || myVar == "TOTAL"))
                {
                    // The homeowner flag follows the base being reduced: total bases were taken
                    // with it, while material bases passed false.
                    bool isHomeOwner = ((_trItem.Homeowner) && ((myVar == "DIV_TOTAL") || (myVar == "TOTAL")));
                    TaxType taxType = (_holdAt == HoldAtZero.MatCS) ? TaxType.MatCS : TaxType.MatNCS;
                    var holdBase = _itemAct.GetTaxBase(_trContainer, taxType, isTaxable, isHomeOwner, decimals);
                    var holdValue = Calculate.ExtendedCost(holdBase, _qty, dec);

                    baseAmt -= holdValue;
                    if (_epc.RoundEvalVars)
                    {
                        // Rounded again because the difference of two two-place values can carry
                        // binary fraction noise.
                        baseAmt = SysMath.Round(baseAmt, 2);
                    }
                }
            }

            // Credit items report the negated amount, and the sign is applied only after any
            // hold-at-zero subtraction.
            if (_trItem.CreditItem)
                retResult = -baseAmt;
            else
                retResult = baseAmt;

            return true;
        }

        public bool EvalVarOld(string @var, out object retResult)
        {
            // In this ordering the held portion is removed from bases that are not yet extended,
            // and the credit sign is applied before Calculate.ExtendedCost.
            retResult = 0;
            double baseAmt=0;
            bool taxable = _trItem.Taxable;
            var myVar = @var.ToUpper();

            switch (myVar)
            {
                case "LABOR":
                case "DIV_LAB":
                    baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.Lab, taxable, _trItem.Homeowner, _epc.NumUnitPriceDecPlaces);
                    break;
                case "DIV_MAT":
                case "MATERIAL":
                    // With a portion held at zero, material is just the other portion: holding
                    // MatCS leaves MatNCS, and the reverse.
                    if (_holdAt == HoldAtZero.MatCS)
                        baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.MatNCS, taxable, false, _epc.NumUnitPriceDecPlaces);
                    else if (_holdAt == HoldAtZero.MatNCS)
                        baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.MatCS, taxable, false, _epc.NumUnitPriceDecPlaces);
                    else
                        baseAmt = Calculate.Mat(_itemAct.GetTaxBase(_trContainer, TaxType.MatCS, taxable, false, _epc.NumUnitPriceDecPlaces), _itemAct.GetTaxBase(_trContainer, TaxType.MatNCS, taxable, false, _epc.NumUnitPriceDecPlaces));
                    break;
                case "DIV_EQU":
                case "EQUIPMENT":
                    baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.Equ, taxable, false, _epc.NumUnitPriceDecPlaces);
                    break;
                case "OVERHEAD":
                    if (_trItem.IsOPable() == false)
                    {
                        // Not applicable. Consistent with VelmeRo
                        return true;
                    }
                    baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.Total, taxable, _trItem.Homeowner, _epc.NumUnitPriceDecPlaces) * _epc._addons._overheadRate;
                    break;
                case "PROFIT":
                    if (_trItem.IsOPable() == false)
                    {
                        // Not applicable. Consistent with VelmeRo
                        return true;
                    }
                    var temp = _itemAct.GetTaxBase(_trContainer, TaxType.Total, taxable, _trItem.Homeowner, _epc.NumUnitPriceDecPlaces);
                    if (_epc._addons._cumulativeOP)
                    {
                        baseAmt = temp * _epc._addons._profitRate + temp * _epc._addons._profitRate * _epc._addons._overheadRate;
                    }
                    else
                    {
                        baseAmt = temp * _epc._addons._profitRate;
                    }
                    break;
                case "DIV_TOTAL":
                case "TOTAL":
                    var homeOwner = _trItem.Homeowner;
                    baseAmt = _itemAct.GetTaxBase(_trContainer, TaxType.Total, taxable, homeOwner, _epc.NumUnitPriceDecPlaces);
                    // Total drops the held portion before extension, using the same homeowner flag
                    // as the total base.
                    if (_holdAt == HoldAtZero.MatCS)
                        baseAmt -= _itemAct.GetTaxBase(_trContainer, TaxType.MatCS, taxable, homeOwner, _epc.NumUnitPriceDecPlaces);
                    else if (_holdAt == HoldAtZero.MatNCS)
                        baseAmt -= _itemAct.GetTaxBase(_trContainer, TaxType.MatNCS, taxable, homeOwner, _epc.NumUnitPriceDecPlaces);
                    break;
                case "RATE":
                    var tax = _epc._salesTaxes.Items.ElementAtOrDefault(_taxNum);
                    baseAmt = (tax != null) ? (tax.Rate * .01) : 0.0;
                    break;
                default:
                    if (!_resultsVars.TryGetValue(@var.ToUpper(), out double result))
                    {
                        return false;
                    }
                    retResult = result;
                    return true;
            }

            // Negating first means ExtendedCost receives a negative base for credit items.
            if (_trItem.CreditItem)
                baseAmt = -baseAmt;

            var dec = (_epc.RoundEvalVars) ? (int?)2 : null;
            retResult = Calculate.ExtendedCost(baseAmt, _qty, dec);
            return true;
        }


        /// <summary>
        /// Overwrites any value already stored under the same name. EvalVar finds it only through
        /// its upper-cased lookup.
        /// </summary>
        public void AddResult(string resultVar, double val)
        {
            _resultsVars[resultVar] = val;
        }

    }
}
