/*
 * Works out one sales-tax base and amount for a transfer item by running a base expression through
 * the Evaluator, which calls back into EvalVar for each variable it meets. Evaluate stores the tax
 * number and hold-at mode in fields before the expression runs, and EvalVar reads them during that
 * run. EvalVar then follows one of two paths, chosen by the calculator's
 * CalcHoldAtZeroUsingExtPrice flag. Named variables such as LABOR, MATERIAL and TOTAL are read
 * from the item activity's tax bases and scaled by quantity. Any other name is looked up among
 * values stored earlier through AddResult.
 */
using Core.Sys;
using System;
using System.Collections.Generic;


using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Monetary;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;

namespace Ixrerio.Busi.Transfer
{
	internal class EPDHandler : EvalHandler
	{
		private ExtendedPriceCalculator _epc;

		/// <summary>
		/// Filled by AddResult and read only in the default branch of EvalVarNew and EvalVarOld,
		/// which look up the upper-cased name, so a key stored in lower case is never found.
		/// </summary>
		private Dictionary<string, double> _resultsVars;

		TransferItemDoc _trItem;
		TransferItemActivityDoc _itemAct;

		private double _qty;

		/// <summary>
		/// This field and _holdAt are valid only while Evaluate's Calculate call runs, because
		/// EvalVar has no other way to receive them.
		/// </summary>
		private int _taxNum;
		private HoldAtZero _holdAt;
		double _baseAmt;

		/// <summary>
		/// Names the material tax base that is held out of the MATERIAL and TOTAL variables; None
		/// leaves both whole.
		/// </summary>
		public enum HoldAtZero
		{
			None,
			MatCS,
			MatNCS
		}

		public EPDHandler(ExtendedPriceCalculator epc, TransferItemDoc trItem, TransferItemActivityDoc itemAct, double qty) : base(EvaluatorFlags.NumericOnly | EvaluatorFlags.StrictImpliedMultiply)
		{
			_epc = epc;
			_resultsVars = new Dictionary<string, double>();

			_trItem = trItem;
			_itemAct = itemAct;
			_qty = qty;
			_taxNum = 0;
			_holdAt = HoldAtZero.None;

			_baseAmt = 0;

		}
		/// <summary>
		/// Example: stBase evaluates to 200, taxFrac is 0.5 and the rate is 8, so baseAmt is 100
		/// and result is 8. An empty stBase gives 0 for both.
		/// </summary>
		public bool Evaluate(int taxNum, string stBase, double taxFrac, out double baseAmt, out double result, out string errorStr, HoldAtZero holdAt)
		{
			_taxNum = taxNum;
			_holdAt = holdAt;
			errorStr = "";

			baseAmt = 0;
			result = 0;


			SalesTaxDoc salesTax = _epc._salesTaxes[taxNum];

			if (stBase.Length > 0)
			{
				try
				{
					// The evaluator resolves each variable by calling EvalVar on this handler.
					object res = Evaluator.Calculate(stBase, this);
					baseAmt = (double)res;
					baseAmt = baseAmt * taxFrac;
				}
				catch (EvaluatorErrorException e)
				{
					errorStr = e.ErrorString;
					// On failure both outputs stay 0 and _baseAmt keeps the value from the last
					// successful call.
					return false;
				}
				_baseAmt = baseAmt;
			}
			else
			{
				_baseAmt = 0;
			}


			// The rate is a percentage, so 8 becomes 8/100 of the base.
			result = _baseAmt * salesTax.Rate / 100;

			return true;
		}

		public bool Evaluate(int taxNum, string stBase, double taxFrac, out double baseAmt, out double result, out string errorStr)
		{
			return Evaluate(taxNum, stBase, taxFrac, out baseAmt, out result, out errorStr, HoldAtZero.None);
		}

		/// <summary>
		/// Both paths return false only for an unknown name that has no stored result.
		/// </summary>
		public override bool EvalVar(string var, out object retResult)
		{
			if (_epc.CalcHoldAtZeroUsingExtPrice == false)
			{
				return this.EvalVarOld(var, out retResult);
			}
			else
			{
				return this.EvalVarNew(var, out retResult);
			}
		}
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public bool EvalVarNew(string var, out object retResult)
		{
			retResult = 0;

			bool credit = _trItem.Taxable;

			string varUp = var.ToUpper();

			// Passed as the rounding override to every GetTaxBase call in this method.
			int overrideRounding = _epc.NumUnitPriceDecPlaces;

			double base1;

			double amt;

			switch (varUp)
			{
				case "LABOR":
				case "DIV_LAB":
					amt = _itemAct.GetTaxBase(TaxType.Lab, credit, _trItem.Homeowner, overrideRounding);
					break;
				case "DIV_MAT":
				case "MATERIAL":
					amt = Calculate.Mat(_itemAct.GetTaxBase(TaxType.MatCS, credit, false, overrideRounding), _itemAct.GetTaxBase(TaxType.MatNCS, credit, false, overrideRounding));
					break;
				case "DIV_EQU":
				case "EQUIPMENT":
					amt = _itemAct.GetTaxBase(TaxType.Equ, credit, false, overrideRounding);
					break;
				case "OVERHEAD":
					if (!_trItem.OPable)
					{
						// Items that are not OP-able return 0 for OVERHEAD and PROFIT before
						// quantity scaling or the credit sign.
						return true;
					}
					base1 = _itemAct.GetTaxBase(TaxType.Total, credit, _trItem.Homeowner, overrideRounding);
					amt = base1 * _epc._addons._overheadRate;
					break;
				case "PROFIT":
					if (!_trItem.OPable)
					{
						return true;
					}

					base1 = _itemAct.GetTaxBase(TaxType.Total, credit, _trItem.Homeowner, overrideRounding);

					amt = base1 * _epc._addons._profitRate;

					// Cumulative mode also charges profit on overhead. With a base of 1000, a
					// profit rate of 0.1 and an overhead rate of 0.05, the amount is 100 + 5 =
					// 105.
					if (_epc._addons._cumulativeOP)
					{
						amt += (base1 * _epc._addons._profitRate * _epc._addons._overheadRate);
					}
					break;
				case "DIV_TOTAL":
				case "TOTAL":
					amt = _itemAct.GetTaxBase(TaxType.Total, credit, _trItem.Homeowner, overrideRounding);
					break;
				case "RATE":
					SalesTaxDoc st = _epc._salesTaxes[_taxNum];
					amt = (st != null) ? st.Rate * 0.01 : 0;
					break;
				default:
					// Stored results return as they were stored, with no quantity scaling,
					// rounding or credit sign.
					if (this._resultsVars.TryGetValue(varUp, out amt))
					{
						retResult = amt;
						return true;
					}
					return false;
			}


			int? evalRounding;
			if (_epc.RoundEvalVars)
			{
				evalRounding = 2;
			}
			else
			{
				evalRounding = null;
			}
			// Each named amount is extended by _qty and rounded to 2 places only when
			// RoundEvalVars is set.
			amt = Calculate.ExtendedCost(amt, _qty, evalRounding);

			// The held material base is extended and rounded the same way, then subtracted, so
			// each part is rounded before the difference is taken.
			if (_holdAt != HoldAtZero.None)
			{
				if (varUp == "DIV_MAT" || varUp == "MATERIAL" || varUp == "DIV_TOTAL" || varUp == "TOTAL")
				{
					var skipFracMatTax = (_trItem.Homeowner && (varUp == "DIV_TOTAL" || varUp == "TOTAL"));

					TaxType taxType = (_holdAt == HoldAtZero.MatCS) ? TaxType.MatCS : TaxType.MatNCS;

					amt -= Calculate.ExtendedCost(_itemAct.GetTaxBase(taxType, credit, skipFracMatTax, overrideRounding), _qty, evalRounding);

					if (_epc.RoundEvalVars)
					{
						amt = SysMath.Round(amt, 2);
					}
				}
			}

			// The credit sign is applied after the hold-at subtraction.
			retResult = (_trItem.CreditItem) ? -amt : amt;
			return true;
		}

		/// <summary>
		/// In this older path, hold-at makes MATERIAL use the other material base on its own, and
		/// makes TOTAL subtract the held base before extending. The credit sign is applied before
		/// ExtendedCost.
		/// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public bool EvalVarOld(string var, out object retResult)
		{
			retResult = 0;

			double amt;
			bool credit = _trItem.Taxable;

			switch (var.ToUpper())
			{
				case "LABOR":
				case "DIV_LAB":
					amt = _itemAct.GetTaxBase(TaxType.Lab, credit, _trItem.Homeowner, _epc.NumUnitPriceDecPlaces);
					break;
				case "DIV_MAT":
				case "MATERIAL":
					if (_holdAt == HoldAtZero.MatCS)
					{
						amt = _itemAct.GetTaxBase(TaxType.MatNCS, credit, false, _epc.NumUnitPriceDecPlaces);
					}
					else if (_holdAt == HoldAtZero.MatNCS)
					{
						amt = _itemAct.GetTaxBase(TaxType.MatCS, credit, false, _epc.NumUnitPriceDecPlaces);
					}
					else
					{
						amt = Calculate.Mat(_itemAct.GetTaxBase(TaxType.MatCS, credit, false, _epc.NumUnitPriceDecPlaces), _itemAct.GetTaxBase(TaxType.MatNCS, credit, false, _epc.NumUnitPriceDecPlaces));
					}
					break;
				case "DIV_EQU":
				case "EQUIPMENT":
					amt = _itemAct.GetTaxBase(TaxType.Equ, credit, false, _epc.NumUnitPriceDecPlaces);
					break;
				case "OVERHEAD":
					if (!_trItem.OPable)
					{
						return true;
					}
					double base1 = _itemAct.GetTaxBase(TaxType.Total, credit, _trItem.Homeowner, _epc.NumUnitPriceDecPlaces);
					amt = base1 * _epc._addons._overheadRate;
					break;
				case "PROFIT":
					if (!_trItem.OPable)
					{
						return true;
					}
					double base1blah = _itemAct.GetTaxBase(TaxType.Total, credit, _trItem.Homeowner, _epc.NumUnitPriceDecPlaces);

					amt = base1blah * _epc._addons._profitRate;

					if (_epc._addons._cumulativeOP)
					{
						amt += (base1blah * _epc._addons._profitRate * _epc._addons._overheadRate);
					}
					break;
				case "DIV_TOTAL":
				case "TOTAL":
					bool skipFracMatTax = _trItem.Homeowner;
					amt = _itemAct.GetTaxBase(TaxType.Total, credit, skipFracMatTax, _epc.NumUnitPriceDecPlaces);
					if (_holdAt == HoldAtZero.MatCS)
					{
						amt -= _itemAct.GetTaxBase(TaxType.MatCS, credit, skipFracMatTax, _epc.NumUnitPriceDecPlaces);
					}
					else if (_holdAt == HoldAtZero.MatNCS)
					{
						amt -= _itemAct.GetTaxBase(TaxType.MatNCS, credit, skipFracMatTax, _epc.NumUnitPriceDecPlaces);
					}
					break;
				case "RATE":
					SalesTaxDoc st = _epc._salesTaxes[_taxNum];
					amt = (st != null) ? st.Rate * 0.01 : 0;
					break;
				default:
					double gren;
					if (this._resultsVars.TryGetValue(var.ToUpper(), out gren))
					{
						retResult = gren;
						return true;
					}
					else { return false; }
			}

			if (_trItem.CreditItem)
			{
				amt = -amt;
			}

			// Only the final extended amount is rounded here; the parts of a hold-at difference
			// are not rounded separately.
			int? evalRounding = _epc.RoundEvalVars ? 2 : (int?)null;
			retResult = Calculate.ExtendedCost(amt, _qty, evalRounding);

			return true;
		}

		/// <summary>
		/// Replaces any value already stored under the same key.
		/// </summary>
		public void AddResult(string resultVar, double val)
		{
			_resultsVars[resultVar] = val;
		}
	}
}
