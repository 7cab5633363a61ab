/*
 * Holds loss-of-use amounts in two grids indexed by coverage and expense type: what earlier
 * payments paid, and what the current payment pays. The constructors size both grids from the enum
 * value counts. They then add up the non-voided loss-of-use payments in the tracker into the paid
 * grid, stopping at the given payment when there is one, and add that payment's own entries to the
 * to-pay grid. The getters sum one cell, a row, a column or the whole grid, depending on which
 * nullable arguments are given, and the total-paid getters add the two grids together.
 */
using System;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.PaymentTracker
{
    public class PTLossOfUseInfo
    {
        private PTInfo _ptInfo;
        private IPTPaymentDoc _payment;

        /// <summary>
        /// Both grids are indexed [coverage, expense] by casting enum values to int, so each enum's
        /// values must run from 0 to its count minus one.
        /// </summary>
        private double[,] _amountToPay;
        private double[,] _paidToDate;

        /// <summary>
        /// The counts are read once per type from the enums and fix the grid sizes.
        /// </summary>
        private static int _lossOfUseCoverageCount = Enum.GetValues(typeof (LossOfUseCoverageType)).Length;
        private static int _expenseTypeCount = Enum.GetValues(typeof(LossOfUseExpenseType)).Length;


        public static int NumLossOfUseCoverages
        {
            get { return _lossOfUseCoverageCount; }
        }

        public static int NumExpenseTypes
        {
            get { return _expenseTypeCount; }
        }

        /// <summary>
        /// With both arguments, one cell is read. With a null expense, the coverage's row is
        /// summed, or the whole grid when the coverage is null too. With a null coverage and an
        /// expense given, that expense's column is summed.
        /// </summary>
        public double GetAmountToPay(LossOfUseCoverageType? lossOfUseCoverage, LossOfUseExpenseType? expenseType)
        {
            if (lossOfUseCoverage.HasValue && expenseType.HasValue)
            {
                return _amountToPay[(int)lossOfUseCoverage, (int)expenseType];
            }
            else if (!expenseType.HasValue)
            {
                return GetAmountToPay(lossOfUseCoverage);
            }
            else
            {
                double sum = 0;
                for (int j = 0; j < _lossOfUseCoverageCount; j++)
                {
                    sum += _amountToPay[j, (int)expenseType];
                }
                return sum;
            }
        }

        /// <summary>
        /// Only the to-pay grid has a setter; the paid grid is built from payment history alone.
        /// </summary>
        public void SetAmountToPay(LossOfUseCoverageType lossOfUseCoverage, LossOfUseExpenseType expenseType, double amount)
        {
            _amountToPay[(int) lossOfUseCoverage, (int) expenseType] = amount;
        }

        public double GetPaidToDate(LossOfUseCoverageType? lossOfUseCoverage, LossOfUseExpenseType? expenseType)
        {
            if (lossOfUseCoverage.HasValue && expenseType.HasValue)
            {
                return _paidToDate[(int) lossOfUseCoverage, (int) expenseType];
            }
            else if (!expenseType.HasValue)
            {
                return GetPaidToDate(lossOfUseCoverage);
            }
            else
            {
                double sum = 0;
                for (int j = 0; j < _lossOfUseCoverageCount; j++)
                {
                    sum += _paidToDate[j, (int)expenseType];
                }
                return sum;
            }
        }

        public double GetTotalPaid(LossOfUseCoverageType? lossOfUseCoverage, LossOfUseExpenseType? expenseType)
        {
            return GetPaidToDate(lossOfUseCoverage, expenseType) + GetAmountToPay(lossOfUseCoverage, expenseType);
        }

        public double GetAmountToPay(LossOfUseCoverageType? lossOfUseCoverage)
        {
            if (!lossOfUseCoverage.HasValue)
            {
                return GetAmountToPay();
            }

            double sum = 0;
            for (int j = 0; j < _expenseTypeCount; j++)
            {
                sum += _amountToPay[(int) lossOfUseCoverage, j];
            }
            return sum;
        }
        
        public double GetAmountToPay()
        {
            double sum = 0;
            for (int i = 0; i < _lossOfUseCoverageCount; i++)
            {
                for (int j = 0; j < _expenseTypeCount; j++)
                {
                    sum += _amountToPay[i, j];
                }
            }
            return sum;
        }

        public double GetPaidToDate(LossOfUseCoverageType? lossOfUseCoverage)
        {
            if (!lossOfUseCoverage.HasValue)
            {
                return GetPaidToDate();
            }
            
            double sum = 0;
            for (int j = 0; j < _expenseTypeCount; j++)
            {
                sum += _paidToDate[(int)lossOfUseCoverage, j];
            }
            return sum;
        }

        public double GetPaidToDate()
        {
            double sum = 0;
            for (int i = 0; i < _lossOfUseCoverageCount; i++)
            {
                for (int j = 0; j < _expenseTypeCount; j++)
                {
                    sum += _paidToDate[i, j];
                }
            }
            return sum;
        }

        public double GetTotalPaid(LossOfUseCoverageType? lossOfUseCoverage)
        {
            return GetPaidToDate(lossOfUseCoverage) + GetAmountToPay(lossOfUseCoverage);
        }

        public double GetTotalPaid()
        {
            return GetAmountToPay() + GetPaidToDate();
        }

        /// <summary>
        /// Without a payment, the to-pay grid stays all zero and every non-voided loss-of-use
        /// payment in the tracker counts as paid to date.
        /// </summary>
        public PTLossOfUseInfo(PTInfo ptInfo)
        {
            _ptInfo = ptInfo;
            Allocate();
            FillPaidToDateAmounts();            
        }

        public PTLossOfUseInfo(PTInfo ptInfo, IPTPaymentDoc payment)
        {
            // Only loss-of-use payments are accepted; any other type throws before any grid is
            // built.
            if (payment.PaymentType != PTPaymentType.LossOfUse)
            {
                throw new Exception("PTLossOfUseInfo allocated with wrong type of payment");
            }
            _payment = payment;
            _ptInfo = ptInfo;
            Allocate();
            FillPaidToDateAmounts();
            FillAmountToPayAmounts(payment);
        }

        private void Allocate()
        {
            _paidToDate = new double[_lossOfUseCoverageCount, _expenseTypeCount];
            _amountToPay = new double[_lossOfUseCoverageCount, _expenseTypeCount];
        }

        private void FillPaidToDateAmounts()
        {
            IPTPaymentsDoc paymentList = _ptInfo.PaymentTracker.Payments;
            foreach (IPTPaymentDoc paymentDoc in paymentList.Items)
            {
                // Payments are read in list order, and the loop stops at the current payment's
                // position, so that payment and every later one are left out of paid to date.
                if (_payment != null && paymentDoc.GetPosition(paymentList) ==
                    _payment.GetPosition(paymentList)) break;
                if ((paymentDoc.Voided == false) && (paymentDoc.PaymentType == PTPaymentType.LossOfUse))
                {
                    foreach (IPTPaymentLossOfUseDoc localLossOfUse in paymentDoc.LossOfUseList.Items)
                    {
                        // Entries with the same coverage and expense add up in one cell.
                        int coverageNum = (int)localLossOfUse.LossOfUseCoverage;
                        int expenseNum = (int)localLossOfUse.Expense;
                        _paidToDate[coverageNum, expenseNum] += localLossOfUse.Amount;
                    }
                }
            }
        }

        private void FillAmountToPayAmounts(IPTPaymentDoc payment)
        {
            foreach (IPTPaymentLossOfUseDoc localLossOfUse in payment.LossOfUseList.Items)
            {
                int coverageNum = (int) localLossOfUse.LossOfUseCoverage;
                int expenseNum = (int) localLossOfUse.Expense;
                // Several entries for the same cell add up, as they do in the paid grid.
                _amountToPay[coverageNum, expenseNum] += localLossOfUse.Amount;
            }
        }
    }
}
