/*
 * Holds one receipt row with its grouped receipt IDs, description and amount, plus the allowed,
 * prior-ACV and prior-deferred figures from which Subtotal is derived. AddAmounts folds in further
 * allowed and prior amounts, rounding to two decimals after each sum, and latches HasNonRec once
 * any added part has it.
 */
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.PaymentTracker
{
    public class GrpReceiptRow
    {
        private int _recID;
        private List<int> _grpRecIDs;
        private string _desc;
        private double _amount;
        private double _allowed;
        private double _priorACV;
        private double _priorDeferred;
        /// <summary>
        /// Only AddAmounts changes this flag; neither constructor sets it, so it starts false.
        /// </summary>
        private bool _hasNonRec;

        public GrpReceiptRow(int recID, List<int> grpRecIDs, string desc, double amount)
        {
            _recID = recID;
            _grpRecIDs = grpRecIDs;
            _desc = desc;
            _amount = amount;
        }

        public GrpReceiptRow(int recID, List<int> grpRecIDs, string desc, double amount, double allowed, double priorACV, double priorDeferred)
            : this(recID, grpRecIDs, desc, amount)
        {
            _allowed = allowed;
            _priorACV = priorACV;
            _priorDeferred = priorDeferred;
        }

        public int ReceiptID => _recID;

        public List<int> GroupReceiptIDs => _grpRecIDs;

        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        public double Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        public double Allowed
        {
            get { return _allowed; }
            set { _allowed = value; }
        }

        public double PriorACV
        {
            get { return _priorACV; }
            set { _priorACV = value; }
        }

        public double PriorDeferred
        {
            get { return _priorDeferred; }
            set { _priorDeferred = value; }
        }

        /// <summary>
        /// Allowed less both prior amounts, for example 500 - 200 - 100 = 200. The result is
        /// negative when the prior amounts exceed the allowed amount.
        /// </summary>
        public double Subtotal { get { return (_allowed - _priorACV - _priorDeferred); } }

        public bool HasNonRec { get { return _hasNonRec; } }

        /// <summary>
        /// Rounds the four amounts to 2 decimals; Description and HasNonRec are untouched.
        /// </summary>
        public void Round()
        {
            Amount = SysMath.Round(_amount, 2);
            Allowed = SysMath.Round(_allowed, 2);
            _priorACV = SysMath.Round(_priorACV, 2);
            _priorDeferred = SysMath.Round(_priorDeferred, 2);
        }

        /// <summary>
        /// Each running total is rounded right after adding, so 100.10 plus 50.25 is stored as
        /// 150.35. Once HasNonRec is true it stays true, because a false argument never clears it.
        /// </summary>
        public void AddAmounts(double allowed, double priorACV, double priorDeferred, bool hasNonRec)
        {
            _allowed = SysMath.Round(_allowed + allowed, 2);
            _priorACV = SysMath.Round(_priorACV + priorACV, 2);
            _priorDeferred = SysMath.Round(_priorDeferred + priorDeferred, 2);
            _hasNonRec = !_hasNonRec ? hasNonRec : true;
        }
    }
}
