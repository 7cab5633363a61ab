/*
 * A bindable row for one coverage when applying a payment. It exposes the coverage's display name,
 * ACV, limit, applied amount, entered amount and remaining amount. A coverage that shares a main
 * coverage's limit shows "shared with" text in place of its own figures. Setting the amount writes
 * to the coverage info and signals that all properties changed. Validation is delegated to the
 * VerifyRow handler through IDataErrorInfo, whose indexer shows an error only under the columns it
 * concerns.
 */
using System;
using System.ComponentModel;
using Core.Data;
using Core.Data.Enums;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.PaymentTracker
{
    public class ApRow : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// _mainCov is the coverage whose limit this one shares. It may be null, and it is only
        /// read for non-main coverages.
        /// </summary>
        private readonly PTCoverageInfo _covInfo;
        private PTCoverageInfo _mainCov;
        /// <summary>
        /// May be null. In that case Amt shows the user-entered amount.
        /// </summary>
        private readonly PTPaymentDoc _payment;
        private readonly EstData _estData;

        public string Cov
        {
            get
            {
                var covName = _covInfo.CoverageName;
                // The stored coverage name is translated into display text.
                return _estData.Translator.CoverageDescToDisplay(covName);
            }
        }

        public double ACV
        {
            get { return _covInfo.OutstandingACV; }
        }

        public string LimitString
        {
            get
            {
                // A main coverage shows its own limit. Otherwise the main coverage is looked up,
                // and if it isn't found, SHARED_WITH receives an empty name.
                if (_covInfo.IsMainCoverage)
                {
                    return _covInfo.Limit.ToString("C");
                }
                else
                {
                    string mainCov = string.Empty;
                    CoverageDoc mainCovDoc;
                    if (_estData.Get(_covInfo.MainCoverageID, out mainCovDoc))
                    {
                        mainCov = _estData.Translator.CoverageDescToDisplay(mainCovDoc.Name);
                    }
                    return RS.SHARED_WITH(mainCov);
                }
            }
        }

        public double LimitAmount
        {
            get
            {
                // A shared coverage reports 0 here; a main coverage reports its limit.
                if (_covInfo.IsMainCoverage == false)
                {
                    return 0;
                }
                return _covInfo.Limit;
            }
        }

        public double LimitLessApplied
        {
            get
            {
                // For a main coverage, this is Remain. For a shared one, it is the main limit
                // minus this row's applied amount and the main coverage's applied and entered
                // amounts. For example, 1000 − 200 − 300 − 100 gives 400.
                if (_covInfo.IsMainCoverage)
                {
                    return Remain;
                }
                if (_mainCov == null)
                {
                    return 0.0;
                }
                return _mainCov.Limit - Applied - _mainCov.AmountAlreadyApplied - _mainCov.UserEnteredAmount;
            }
        }

        public double Applied
        {
            get
            {
                return _covInfo.AmountAlreadyApplied;
            }
        }

        public double Amt
        {
            get
            {
                PTPaymentDistDoc pd;
                // An existing distribution for this coverage in the payment takes precedence. So
                // after a set, the getter can still return the distribution amount rather than the
                // value just entered.
                if (_payment != null && _payment.PTPaymentDists.GetByCov(_covInfo.CoverageID, out pd))
                {
                    return pd.Amount;
                }
                return _covInfo.UserEnteredAmount;
            }
            set
            {
                _covInfo.UserEnteredAmount = value;
                // An empty property name tells bindings that every property changed, so AmtStr,
                // Warn and the error texts are re-read.
                OnChange(string.Empty);
            }
        }

        public string AmtStr
        {
            get
            {
                return Amt.ToString("c2");
            }
            set
            {
                // Null or empty input is ignored, and the previous amount is kept.
                if (!string.IsNullOrEmpty(value))
                {
                    double converted;
                    try
                    {
                        // Unparsable text becomes 0, and text too large for a double becomes
                        // double.MaxValue.
                        converted = Convert.ToDouble(value);
                    }
                    catch (FormatException)
                    {
                        converted = 0.0;
                    }
                    catch (ArgumentException)
                    {
                        converted = 0.0;
                    }
                    catch (OverflowException)
                    {
                        converted = double.MaxValue;
                    }
                    Amt = converted;
                }
            }
        }

        public double Remain
        {
            get
            {
                // Reports 0 for a coverage with no limit or one that shares another's limit;
                // otherwise it reports WarnPast.
                if (_covInfo.NoLimit ||
                    !_covInfo.IsMainCoverage)
                {
                    return 0.0;
                }
                return _covInfo.WarnPast;
            }
        }

        public string RemainStr
        {
            get
            {
                if (_covInfo.IsMainCoverage)
                {
                    return Remain.ToString("C");
                }
                else
                {
                    string mainCov = string.Empty;
                    CoverageDoc mainCovDoc;
                    if (_estData.Get(_covInfo.MainCoverageID, out mainCovDoc))
                    {
                        mainCov = _estData.Translator.CoverageDescToDisplay(mainCovDoc.Name);
                    }

                    return RS.SHARED_WITH(mainCov);
                }
            }
        }

        public bool Warn
        {
            // Compares the user-entered amount, not Amt, against LimitLessApplied. For example,
            // 500 entered against 400 remaining gives true.
            get { return _covInfo.UserEnteredAmount > LimitLessApplied; }
        }

        public bool NoLimit
        {
            get { return _covInfo.NoLimit; }
        }

        public ApRow([NotNull] PTCoverageInfo covInfo,
                  PTPaymentDoc payment,
                  [NotNull]EstData estData,
                  PTCoverageInfo mainCov = null)
        {
            _covInfo = covInfo;
            _payment = payment;
            _estData = estData;
            _mainCov = mainCov;
        }

        /// <summary>
        /// Supplied by the owner; it returns an error message or null. With several handlers
        /// attached, only the last one's result is used.
        /// </summary>
        public event Func<ApRow, string> VerifyRow;

        #region IDataErrorInfo Members

        public string this[string columnName]
        {
            get
            {
                // Error is recomputed on every lookup, so VerifyRow runs each time a column's
                // error is asked for.
                string errorInfo = Error;
                switch (columnName)
                {
                    // Each column shows the row error only when it is one of the messages that
                    // concern that column. Every other column, or any other message, gives null.
                    case "Amt":
                        if (errorInfo == RS.PMT_TRACKER_LIMITS_EXCEEDED ||
                            errorInfo == RS.PMT_TRACKER_ACV_EXCEEDED)
                        {
                            return errorInfo;
                        }
                        break;

                    case "Limit":
                        if (errorInfo == RS.PMT_TRACKER_NO_LIMIT ||
                             errorInfo == RS.PMT_TRACKER_LIMITS_EXCEEDED)
                        {
                            return errorInfo;
                        }
                        break;

                    case "ACV":
                        if (errorInfo == RS.PMT_TRACKER_ACV_EXCEEDED)
                        {
                            return errorInfo;
                        }
                        break;
                }

                return null;
            }
        }

        public string Error
        {
            get
            {
                if (VerifyRow != null)
                {
                    return VerifyRow(this);
                }
                return null;
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnChange(string name)
        {
            // The handler is copied to a local so the null check and the call use the same
            // delegate.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
