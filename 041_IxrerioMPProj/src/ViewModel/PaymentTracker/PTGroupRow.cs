using System;
using System.Collections.Generic;
using System.Linq;

using Core.Sys;

using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
    // This is a group row so we can form groups of payment breakdown items in the PT

    public class PTGroupRow : PTRow
    {
        #region Constructors and Initializers 

        public PTGroupRow(int num, string group, PTItemActDoc ptAct, PTItemDoc ptItm, PTHeaderDoc ptHdr, 
            PTInfo ptInfo, ItemActIDList hdrIDs, List<int> selected, bool rcbDeferredPaymentOverwritten)
            : base(num, group, ptAct, ptItm, ptHdr, ptInfo, hdrIDs)
        {
            // Prior figures are worked out only when the replacement cost is above ACV; otherwise
            // both stay 0.
            if (base.ActRepCost > base.ACV)
            {
                if (PTAct != null)
                {
                    // Example: RCBPaid 300 + deferred 200 - estimated total 400 gives a prior
                    // override of 100, and with ACV 1000 the prior allowed amount is 1100. The
                    // override is never negative.
                    _priorOverride = Math.Max(PTAct.RCBPaid + PTAct.RCBDeferredPayment - PTAct.RCBEstimatedTotal, 0);
                    _priorAllowedRC = PTAct.ACV + _priorOverride;
                }
            }

            if (selected != null)
            {
                //toss the headers that do not have a type CM classification...
                if (_hdrIDs != null)
                {
                    // The loop walks backwards so that RemoveAt does not shift entries it has not
                    // checked yet. A null selection list keeps every ID.
                    for (Int32 i = _hdrIDs.Count - 1; i >= 0; i--)
                    {
                        if (!selected.Contains(_hdrIDs[i]))
                        {
                            _hdrIDs.RemoveAt(i);
                        }
                    }
                }
                //toss the items that are not type CM class
                if (_itmIDs != null)
                {
                    for (Int32 i = _itmIDs.Count - 1; i >= 0; i--)
                    {
                        if (!selected.Contains(_itmIDs[i]))
                        {
                            _itmIDs.RemoveAt(i);
                        }
                    }
                }
            }

            ItemGroup = num;
            RCBDeferredPaymentOverwritten = rcbDeferredPaymentOverwritten;
        }
        #endregion Constructors and Initializers

        #region Lock Functions 

        /// <summary>
        /// Flags whether the item/group is locked from automatic updates
        /// </summary>
        public bool UserLocked
        {
            get
            {
                return _userLocked;
            }
            set
            {
                _userLocked = value;
                OnPropertyChanged("UserLocked");
            }
        }

        public Boolean Locked
        {
            get
            {
                return UserLocked;
            }
            set
            {
                UserLocked = value;
            }
        }

        /// <summary>
        /// Flags whether the Replacement Cost column is locked
        /// </summary>
        public bool RCLocked
        {
            get
            {
                // The column locks once ACV plus non-recoverable depreciation reaches the
                // replacement cost, because then there is no holdback left to edit.
                return (SysMath.CompareDoubles(ACV + NonRecDep, ActRepCost) >= 0);
            }
        }

        /// <summary>
        /// Captures the Override being made available at this child row in the case
        /// where the user wants to configure the Allowed amount manually in this
        /// instance
        /// </summary>
        public double PriorOverride
        {
            get
            {
                return _priorOverride;
            }
        }

        /// <summary>
        /// Captures the RCB Allowed Amount to be manually configurable at this instance
        /// of the PT Row
        /// </summary>
        public double PriorAllowedRC
        {
            get
            {
                return _priorAllowedRC;
            }
        }
        #endregion Lock Functions

        #region RCB Payment Properties

        public override string ActRepCostStr
        {
            get
            {
                if (PTAct == null || PTAct.ActualReplacementCostIsEmpty)
                {
                    return "";
                }
                return PTAct.ARC.ToString("c2");
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    double oldARC = ActRepCost;
                    double newARC;
                    try
                    {
                        // Text that will not parse becomes 0, and an overflowing value becomes
                        // Double.MaxValue.
                        newARC = Convert.ToDouble(value);
                    }
                    catch (FormatException) { newARC = 0; }
                    catch (ArgumentException) { newARC = 0; }
                    catch (OverflowException) { newARC = System.Double.MaxValue; }

                    if (PTAct != null)
                    {
                        // set ActualReplacementCost back to empty if the 
                        // values is zero and nothing has yet been paid
                        if (SysMath.CompareDoubles(newARC, 0) == 0 &&
                            SysMath.CompareDoubles(Paid, 0) == 0)
                        {
                            // A zero entered while nothing has been paid clears the field back to
                            // empty instead of saving 0.
                            PTAct.SetActualReplacementCostIsEmpty();
                        }
                        else
                        {
                            PTAct.ARC = newARC;
                        }
                        if (SysMath.CompareDoubles(newARC, oldARC) != 0)
                        {
                            // Any change to the replacement cost drops a manual deferred override,
                            // so the allowed amount is worked out again.
                            PTAct.ClearOverrideDeferredAmount();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the override amount
        /// </summary>
        public double Override
        {
            get
            {
                // allowed amount - estimated total
                return Math.Max((Paid + PendPay) - EstTot, 0);
            }
            set
            {
                double newAllowedRC = EstTot + value;

                if (PTAct != null)
                {
                    // The new allowed amount is limited to the range from 0 to the largest RCB
                    // payment possible.
                    newAllowedRC = SysMath.KeepInRange(newAllowedRC, 0, PTAct.MaxRCBPaymentPossible);
                    PTAct.OverrideDeferredAmount(newAllowedRC, "", "", "");
                }

                OnPropertyChanged("Override");
                OnPropertyChanged("AllowedRC");
            }
        }


        /// <summary>
        /// Gets/Sets the Allowed Amount
        /// </summary>
        public double AllowedRC
        {
            get
            {
                // When the replacement cost is below ACV, the allowed amount is based on the
                // replacement cost plus the override. The exception is a locked row whose
                // replacement cost is empty and which has depreciation; that row is allowed ACV +
                // non-recoverable depreciation.
                if (SysMath.CompareDoubles(ActRepCost, ACV) < 0)
                {
                    if (PTAct != null && PTAct.ActualReplacementCostIsEmpty
                        && (SysMath.CompareDoubles(NonRecDep, 0.0) > 0)
                            && UserLocked)
                    {
                        _allowedRC = ACV + NonRecDep;
                        return _allowedRC;
                    }

                    _allowedRC = ActRepCost + Override;
                    return _allowedRC;
                }
                // Example: ACV 1000, paid 200, pending 0, replacement cost 1500, non-recoverable
                // depreciation 100 gives min(max(1200, 1500), 1300) = 1300.
                _allowedRC = SysMath.Round(Math.Min(Math.Max(ACV + Paid + PendPay, ActRepCost), ACV + NonRecDep + Paid + PendPay), 2);
                return _allowedRC;
            }
            set
            {
                //if pt row total is less than Allowed RC, then cap allowed Rc at the PT Row Total
                if (value > ActRepCost)
                {
                     // The value is first capped at the replacement cost and then raised to ACV +
                     // Paid, so the lower bound wins if the two conflict.
                     value = ActRepCost;
                }
                if (SysMath.CompareDoubles(value, ACV + Paid) < 0)
                {
                    value = ACV + Paid;
                }
                //if allowed rc is different than entered explicitly compute the new allowed rc
                if (SysMath.CompareDoubles(value, AllowedRC) != 0)
                {
                    // The override that gets stored is the part above ACV + non-recoverable
                    // depreciation, and it is never below 0.
                    value = value - ACV - NonRecDep;
                    value = SysMath.AtLeastZero(value);
                    if (PTAct != null)
                    {
                        PTAct.OverrideDeferredAmount(value, String.Empty, String.Empty, String.Empty);
                        // The field is refreshed from the getter so that EditableAllowedRC shows
                        // the recalculated amount.
                        _allowedRC = AllowedRC;
                    }
                }
                OnPropertyChanged("Override");
                OnPropertyChanged("AllowedRC");
            }
        }


        /// <summary>
        /// Gets the Allowed amount that can be update in the RecordView of SmartList
        /// </summary>
        public double EditableAllowedRC
        {
            // This returns the value cached by the last AllowedRC get or set, not a new
            // calculation.
            get { return _allowedRC; }
            set
            {
                AllowedRC = value;
                OnPropertyChanged("EditableAllowedRC");
            }
        }

        /// <summary>
        /// Gets the AdjustedAllowed amount that is the result of a RCB+Override Calculation
        /// </summary>
        public Double AdjustedAllowed
        {
            get
            {
                if (PTAct != null && !PTAct.ActualReplacementCostIsEmpty && SysMath.CompareDoubles(ActRepCost, ACV) < 0)
                {
                    return ActRepCost + Override;
                }
                else
                {
                    return SysMath.Round((ACV + Paid + PendPay), 2);
                }
            }
        }
        #endregion RCB Payment Properties

        #region Fields 

        private bool _userLocked;
        private readonly double _priorOverride;
        private readonly double _priorAllowedRC;
        private Double _allowedRC;

        #endregion Fields

        #region XM8PP.44 Support 

        // This is the item group sequence number for our benefit...
        public  int ItemGroup { get; set; }
        public bool RCBDeferredPaymentOverwritten { get; set; }

        #endregion XM8PP.44 Support
    }
}
