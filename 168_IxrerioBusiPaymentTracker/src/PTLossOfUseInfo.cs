using System;
using System.Linq;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.PaymentTracker
{
  /// <summary>
  /// Holds loss-of-use amounts in two grids indexed by coverage and expense type: paid on earlier
  /// reports, and due on the current report. Enum values are used directly as array indices, so
  /// both enums must stay zero-based and contiguous.
  /// </summary>
  public class PTLossOfUseInfo
  {
    private PTInfo _ptInfo;
    private PTPaymentDoc _payment;

    private double[,] _amountToPay;
    private double[,] _paidToDate;

    /// <summary>
    /// Computed once per type from the enum definitions. Adding an enum member grows both grid
    /// dimensions.
    /// </summary>
    private static int _lossOfUseCoverageCount = Enum.GetValues(typeof(LossOfUseCoverageType)).Length;
    private static int _expenseTypeCount = Enum.GetValues(typeof(LossOfUseExpenseType)).Length;

    public static int NumLossOfUseCoverages
    {
      get
      {
        return _lossOfUseCoverageCount;
      }
    }

    public static int NumExpenseTypes
    {
      get
      {
        return _expenseTypeCount;
      }
    }

    /// <summary>
    /// Get the amount that is going to be paid for the current payment report for the given coverage and expense
    /// </summary>
    /// <param name="lossOfUseCoverage">The desired loss of use coverage, pass null for all coverages</param>
    /// <param name="expenseType">The desired loss of use expense, pass null for all expense types</param>
    /// <returns>The amount for the given parameters</returns>
    public double GetAmountToPay(LossOfUseCoverageType? lossOfUseCoverage, LossOfUseExpenseType? expenseType)
    {
      // Both given returns one cell. Only expense given sums one column over all coverages. A null
      // expense goes to the coverage overload, which also handles a null coverage as the grand
      // total.
      if (lossOfUseCoverage != null && expenseType != null)
      {
        return _amountToPay[(int)lossOfUseCoverage, (int)expenseType];
      }
      else if (expenseType == null)
      {
        // Covers both a null expense with a given coverage and both null, since the
        // single-argument overload sends null on to the full total.
        return GetAmountToPay(lossOfUseCoverage);
      }
      else
      {
        // Sums a single expense across every coverage, for example coverage rows holding 10 and 25
        // for this expense give 35.
        double result = 0;
        for (int iLossOfUse = 0; iLossOfUse < _lossOfUseCoverageCount; iLossOfUse++)
        {
          result += _amountToPay[iLossOfUse, (int)expenseType];
        }

        return result;
      }
    }

    /// <summary>
    /// Set the amount that is going to be set for.
    /// NOTE: if editing a report and changing an existing value to a value of 0, you must create a new row to set for the record be a 0
    /// </summary>
    /// <param name="lossOfUseCoverage">The loss of use coverage for the amount being set</param>
    /// <param name="expenseType">The Expense type for the amount being set</param>
    /// <param name="amount">The amount to be set for</param>
    public void SetAmountToPay(LossOfUseCoverageType lossOfUseCoverage, LossOfUseExpenseType expenseType, double amount)
    {
      // Overwrites the cell rather than adding to it, unlike the fill methods, which accumulate.
      _amountToPay[(int)lossOfUseCoverage, (int)expenseType] = amount;
    }

    /// <summary>
    /// Get the amount paid to date for the desired loss of use coverage and expense
    /// </summary>
    /// <param name="lossOfUseCoverage">The desired loss of use coverage, pass null for all coverages</param>
    /// <param name="expenseType">The desired loss of use expense, pass null for all expense types</param>
    /// <returns>The amount for the given parameters</returns>
    public double GetPaidToDate(LossOfUseCoverageType? lossOfUseCoverage, LossOfUseExpenseType? expenseType)
    {
      // Same null dispatch as GetAmountToPay, applied to the earlier-reports grid.
      if (lossOfUseCoverage != null && expenseType != null)
      {
        return _paidToDate[(int)lossOfUseCoverage, (int)expenseType];
      }
      else if (expenseType == null)
      {
        return GetPaidToDate(lossOfUseCoverage);
      }
      else
      {
        double result = 0;
        for (int iLossOfUse = 0; iLossOfUse < _lossOfUseCoverageCount; iLossOfUse++)
        {
          result += _paidToDate[iLossOfUse, (int)expenseType];
        }

        return result;
      }
    }

    /// <summary>
    /// Get the total paid for the coverage and expense
    /// </summary>
    /// <param name="lossOfUseCoverage">The desired loss of use coverage, pass null for all coverages</param>
    /// <param name="expenseType">The desired loss of use expense, pass null for all expense types</param>
    /// <returns>The amount for the given parameters</returns>
    public double GetTotalPaid(LossOfUseCoverageType? lossOfUseCoverage, LossOfUseExpenseType? expenseType)
    {
      // Prior reports plus the current one, for the same coverage and expense filter. For example
      // 300 paid to date plus 50 due gives 350.
      return GetPaidToDate(lossOfUseCoverage, expenseType) + GetAmountToPay(lossOfUseCoverage, expenseType);
    }

    /// <summary>
    /// Get the amount being paid on the current report of the specified loss of use coverage for all amounts
    /// </summary>
    /// <param name="lossOfUseCoverage">Loss of use coverage, pass null for all coverages</param>
    /// <returns>Sum of all appropriate amounts</returns>
    public double GetAmountToPay(LossOfUseCoverageType? lossOfUseCoverage)
    {
      if (lossOfUseCoverage == null)
      {
        return GetAmountToPay();
      }

      double result = 0;
      for (int iExpense = 0; iExpense < _expenseTypeCount; iExpense++)
      {
        // Note: using indexers throughout vs foreach loop
        // for better performance
        result += _amountToPay[(int)lossOfUseCoverage, iExpense];
      }

      return result;
    }

    /// <summary>
    /// Get the amount being paid on the current report for all criteria
    /// </summary>
    /// <returns>Sum of all appropriate amounts</returns>
    public double GetAmountToPay()
    {
      double result = 0;
      for (int iLossOfUse = 0; iLossOfUse < _lossOfUseCoverageCount; iLossOfUse++)
      {
        for (int iExpense = 0; iExpense < _expenseTypeCount; iExpense++)
        {
          // Note: using indexers throughout vs foreach loop
          // for better performance
          result += _amountToPay[iLossOfUse, iExpense];
        }
      }

      return result;
    }

    /// <summary>
    /// Get the amount previously paid of the specified loss of use coverage for all amounts
    /// </summary>
    /// <param name="lossOfUseCoverage">Loss of use coverage, pass null for all coverages</param>
    /// <returns>Sum of all appropriate amounts</returns>
    public double GetPaidToDate(LossOfUseCoverageType? lossOfUseCoverage)
    {
      if (lossOfUseCoverage == null)
      {
        return GetPaidToDate();
      }
      
      double result = 0;
      for (int iExpense = 0; iExpense < _expenseTypeCount; iExpense++)
      {
        // Note: using indexers throughout vs foreach loop
        // for better performance
        result += _paidToDate[(int)lossOfUseCoverage, iExpense];
      }

      return result;
    }

    /// <summary>
    /// Get the amount previously paid for all criteria
    /// </summary>
    /// <returns>Sum of all appropriate amounts</returns>
    public double GetPaidToDate()
    {
      double result = 0;
      for (int iLossOfUse = 0; iLossOfUse < _lossOfUseCoverageCount; iLossOfUse++)
      {
        for (int iExpense = 0; iExpense < _expenseTypeCount; iExpense++)
        {
          // Note: using indexers throughout vs foreach loop
          // for better performance
          result += _paidToDate[iLossOfUse, iExpense];
        }
      }

      return result;
    }

    /// <summary>
    /// Get the total paid for the given loss of use coverages, all expenses
    /// </summary>
    /// <param name="lossOfUseCoverage">The loss of Use coverage to calculate the total paid for</param>
    /// <returns></returns>
    public double GetTotalPaid(LossOfUseCoverageType? lossOfUseCoverage)
    {
      return GetPaidToDate(lossOfUseCoverage) + GetAmountToPay(lossOfUseCoverage);
    }

    /// <summary>
    /// Get the total paid for all criteria
    /// </summary>
    /// <returns></returns>
    public double GetTotalPaid()
    {
      return GetAmountToPay() + GetPaidToDate();
    }

    /// <summary>
    /// Constructor for when a payment doesn't yet exist
    /// </summary>
    /// <param name="ptInfo"></param>
    public PTLossOfUseInfo(PTInfo ptInfo)
    {
      _ptInfo = ptInfo;
      Allocate();
      FillPaidToDateAmounts();
    }

    /// <summary>
    /// Constructor for when a payment exists
    /// </summary>
    /// <param name="ptInfo"></param>
    /// <param name="payment"></param>
    public PTLossOfUseInfo(PTInfo ptInfo, PTPaymentDoc payment)
    {
      // Only loss-of-use payments carry a LossOfUseList, so any other type is rejected before the
      // grids are filled.
      if (payment.PaymentType != PTPaymentType.LossOfUse)
      {
        throw new Exception("PTLossOfUseInfo allocated with wrong type of payment");
      }

      // _payment must be set before FillPaidToDateAmounts, which uses its Position to stop before
      // the report being edited.
      _payment = payment;
      _ptInfo = ptInfo;
      // Allocate must run first; both fill methods add into the grids and assume cells start at
      // zero.
      Allocate();
      FillPaidToDateAmounts();
      FillAmountToPayAmounts(payment);
    }

    private void Allocate()
    {
      _paidToDate = new double[_lossOfUseCoverageCount, _expenseTypeCount];
      _amountToPay = new double[_lossOfUseCoverageCount, _expenseTypeCount];
    }

    /// <summary>
    /// Initializes _paidToDate with the sum of all loss of use values from all previous payment reports
    /// </summary>
    private void FillPaidToDateAmounts()
    {
      PTPaymentsDoc payments = _ptInfo.PaymentTracker.Payments;
      PTPaymentDoc payment;
      // Walks payments in list order. With no current payment, every earlier non-voided
      // loss-of-use payment counts toward paid to date.
      if (payments.GetFirst(out payment))
      {
        do 
	      {
          // Stop when we get to the payment report being edited
          if (_payment != null && payment.Position == _payment.Position)
          {
            break;
          }

          // Only fill in data from non voided loss of use payments
          if (!payment.Voided && payment.PaymentType == PTPaymentType.LossOfUse)
          {
            PTPaymentLossOfUseListDoc lossOfUseList = payment.LossOfUseList;
            PTPaymentLossOfUseDoc lossOfUse;
            if (lossOfUseList.GetFirst(out lossOfUse))
            {
              do 
              {
                int lossOfUseCoverage = (int)lossOfUse.LossOfUseCoverage;
                int expenseType = (int)lossOfUse.Expense;

                // Several entries with the same coverage and expense accumulate into one cell.
                _paidToDate[lossOfUseCoverage, expenseType] += lossOfUse.Amount;
              } while (lossOfUseList.GetNext(ref lossOfUse));
            }
          }
        } while (payments.GetNext(ref payment));
      }
    }

    /// <summary>
    /// Initializes _amountToPay
    /// </summary>
    private void FillAmountToPayAmounts(PTPaymentDoc payment)
    {
      PTPaymentLossOfUseListDoc lossOfUseList = payment.LossOfUseList;
      PTPaymentLossOfUseDoc lossOfUse;

      if (lossOfUseList.GetFirst(out lossOfUse))
      {
        do
        {
          int lossOfUseCoverage = (int)lossOfUse.LossOfUseCoverage;
          int expenseType = (int)lossOfUse.Expense;

          // Duplicate coverage and expense entries on this payment are summed, not replaced.
          _amountToPay[lossOfUseCoverage, expenseType] += lossOfUse.Amount;
        } while (lossOfUseList.GetNext(ref lossOfUse));
      }
    }
  }
}
