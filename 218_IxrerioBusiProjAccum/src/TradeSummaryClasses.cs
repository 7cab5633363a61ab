/*
 * Holds the accumulators for a project's trade summary and its per-room totals. TradeSummaryTotals
 * owns six TradeSummaryByOP groupings plus a subtotal and a total row. Each grouping keeps sorted
 * category and tax rows, and each row pairs a TradeSummaryRowInfo of money amounts with
 * per-coverage column values keyed by coverage ID. Row amounts combine through operator +, which
 * returns a new row rather than changing either operand. DedRankingInfo and SharedDeductibleInfo
 * supply internal ordering and equality rules for coverages. RoomInfo merges activity breakdowns,
 * per-coverage counts and restored-material quantities, and RestoredMaterialList keys each
 * material by its integer type value.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// One summary row of money amounts. The fields are internal so accumulating code in this
    /// assembly writes them directly, while outside code can only read them through the properties.
    /// </summary>
    public class TradeSummaryRowInfo
    {
        internal double _rcv;
        internal double _pwi;
        internal double _rcvMinusPWI;
        internal double _nonRecDepr;
        /// <summary>
        /// Depreciation is kept in two parts, and Deprec reports their sum, so only these two
        /// fields change when depreciation changes.
        /// </summary>
        internal double _recDepr;
        internal double _acv;
        internal double _acvMinusPWI;

        // constructor without setting any values (used as summ construction)
        public TradeSummaryRowInfo() { }

        // basic copy contructor
        public TradeSummaryRowInfo(TradeSummaryRowInfo peer)
        {
            // A null peer leaves every amount at zero, so copying a missing row gives an empty
            // row.
            if (peer != null)
            {
                _rcv              = peer._rcv;
				_rcvMinusPWI      = peer._rcvMinusPWI;
				// The auto-properties are copied together with the fields. An amount added to this
				// class needs a line here and in operator +, or it will be left out of copies and
				// sums.
				RcvWithAddonsOnTaxTaxNoPwi = peer.RcvWithAddonsOnTaxTaxNoPwi;
				DeprecWithAddonsOnTaxTax = peer.DeprecWithAddonsOnTaxTax;
                _nonRecDepr       = peer._nonRecDepr;
                _recDepr          = peer._recDepr;
                _pwi              = peer._pwi;
                _acv              = peer._acv;
                _acvMinusPWI      = peer._acvMinusPWI;
				AcvWithAddonsOnTaxTaxNoPwi = peer.AcvWithAddonsOnTaxTaxNoPwi;
			}
		}

		public double RCV {
			get { return (_rcv); }
		}
		public double PWI {
			get { return (_pwi); }
		}
		public double RCVMinusPWI {
			get { return (_rcvMinusPWI); }
		}
		public double RcvWithAddonsOnTaxTaxNoPwi { get; internal set; }

		public double Deprec {
			// Computed on each read, so there is no stored total to keep in step. For example,
			// non-recoverable 40 and recoverable 60 give 100.
			get { return (_nonRecDepr + _recDepr); }
		}
		public double DeprecWithAddonsOnTaxTax { get; internal set; }

		public double NonRecDeprec {
			get { return (_nonRecDepr); }
		}
		public double RecDeprec {
			get { return (_recDepr); }
		}

		public double ACV {
			get { return (_acv); }
		}
		public double ACVMinusPWI {
			get { return (_acvMinusPWI); }
		}
		public double AcvWithAddonsOnTaxTaxNoPwi { get; internal set; }

		/// <summary>
		/// Sums every amount field by field into a fresh row, so total = total + row leaves both
		/// operands untouched and the caller must keep the result. Deprec needs no line of its own
		/// because it is derived from the two summed parts.
		/// </summary>
		public static TradeSummaryRowInfo operator + ([NotNull] TradeSummaryRowInfo left, [NotNull] TradeSummaryRowInfo right)
		{
			TradeSummaryRowInfo ret = new TradeSummaryRowInfo() { 
				_rcv              = left._rcv + right._rcv,
				_pwi              = left._pwi + right._pwi,
				_rcvMinusPWI      = left._rcvMinusPWI + right._rcvMinusPWI,
				RcvWithAddonsOnTaxTaxNoPwi = left.RcvWithAddonsOnTaxTaxNoPwi + right.RcvWithAddonsOnTaxTaxNoPwi,
				DeprecWithAddonsOnTaxTax = left.DeprecWithAddonsOnTaxTax + right.DeprecWithAddonsOnTaxTax,
				_nonRecDepr       = left._nonRecDepr + right._nonRecDepr,
                _recDepr          = left._recDepr + right._recDepr,
                _acv              = left._acv + right._acv,
                _acvMinusPWI      = left._acvMinusPWI + right._acvMinusPWI,
				AcvWithAddonsOnTaxTaxNoPwi = left.AcvWithAddonsOnTaxTaxNoPwi + right.AcvWithAddonsOnTaxTaxNoPwi
			};

			return ret;
		}
	}

	/// <summary>
	/// Per-coverage column values for one row. Its members have only internal setters, and in this
	/// code SetCoverageInfo is the only writer. The percent values are stored as passed in, not
	/// computed from the amounts.
	/// </summary>
	public class TradeSummaryCoverageInfo
	{
		internal double _rcv;
		internal double _rcvMinusPwi;
		internal double _percent;
		internal double _minusPwiPercent;

		public double RCV
		{
			get { return (_rcv); }
		}

		public double RcvMinusPwi
		{
			get { return (_rcvMinusPwi); }
		}

		public double RcvWithAddonsOnTaxTaxNoPwi { get; internal set; }

		public double Percent
		{
			get { return (_percent); }
		}
		public double MinusPwiPercent
		{
			get { return (_minusPwiPercent); }
		}
		public double RcvWithAddonsOnTaxTaxNoPwiPercent { get; internal set; }
	}

	/// <summary>
	/// One summary row made of a money total plus a column per coverage. The coverage map is sorted
	/// by coverage ID, so enumerating it gives the columns in ascending ID order.
	/// </summary>
	public class TradeSummaryRowWithCovInfo
    {
		// ITEM 1: CATEGORY (PER OP GROUPING) - The ROM
		[NotNull]
		internal TradeSummaryRowInfo _rowInfo = new TradeSummaryRowInfo();
		[NotNull]
		public TradeSummaryRowInfo RowInfo
		{
			get { return (_rowInfo); }
		}

		// ITEM 2: COVERAGE DETAIL (PER OP GROUPING) - the columns
		[NotNull]
		private readonly SysSortedList<int, TradeSummaryCoverageInfo> _covInfo = new SysSortedList<int, TradeSummaryCoverageInfo>();
		/// <summary>
		/// Returns the column for covID, creating and storing an empty one on the first request. A
		/// later write to the returned object is therefore kept in the row, but calling this only
		/// to read also adds a zero column.
		/// </summary>
		public TradeSummaryCoverageInfo GetCoverageInfo(int covID)
		{
			TradeSummaryCoverageInfo ret;
			if (_covInfo.TryGetValue(covID, out ret))
			{
				return (ret);
			}
			ret = new TradeSummaryCoverageInfo();
			_covInfo.Add(covID, ret);
			return (ret);
		}
		/// <summary>
		/// Overwrites all six values for covID in place. The existing object is kept, so references
		/// handed out earlier by GetCoverageInfo see the new values.
		/// </summary>
		public void SetCoverageInfo(int covID, double RCV, double percent, double rcvMinusPwi, double minusPwiPercent, double rcvWithAddonsOnTaxTaxNoPwi, double rcvWithAddonsOnTaxTaxNoPwiPercent)
		{
			TradeSummaryCoverageInfo covKeyValue;
			if (!_covInfo.TryGetValue(covID, out covKeyValue))
			{
				covKeyValue = new TradeSummaryCoverageInfo();
				_covInfo.Add(covID, covKeyValue);
			}
			else
			{
				// A key can be present with a null value if one was stored directly. That slot is
				// replaced with a fresh object so the assignments below have a target.
				if (covKeyValue == null)
				{
					covKeyValue = new TradeSummaryCoverageInfo();
					_covInfo[covID] = covKeyValue;
				}
			}

			covKeyValue._rcv = RCV;
			covKeyValue._percent = percent;
			covKeyValue._rcvMinusPwi = rcvMinusPwi;
			covKeyValue._minusPwiPercent = minusPwiPercent;
			covKeyValue.RcvWithAddonsOnTaxTaxNoPwi = rcvWithAddonsOnTaxTaxNoPwi;
			covKeyValue.RcvWithAddonsOnTaxTaxNoPwiPercent = rcvWithAddonsOnTaxTaxNoPwiPercent;
		}
	}

	/// <summary>
	/// Totals for one grouping: category rows keyed by name, tax rows keyed by number, and
	/// standalone rows for the category subtotal, two add-ons and the subtotal. The constructor
	/// creates every container, so each getter returns a non-null object.
	/// </summary>
	public class TradeSummaryByOP
	{
		// categories should be sorted
		[NotNull]
		internal SysSortedList<string, TradeSummaryRowWithCovInfo> _categories;
		/// <summary>
		/// Tax rows are keyed by an integer and kept in ascending key order.
		/// </summary>
		[NotNull]
		internal SysSortedList<int, TradeSummaryRowWithCovInfo>    _taxes;

		[NotNull]
		internal TradeSummaryRowInfo _catSubtotal;

		[NotNull]
		internal TradeSummaryRowInfo _addon1;
		[NotNull]
		internal TradeSummaryRowInfo _addon2;
		[NotNull]
		internal TradeSummaryRowInfo _subtotal;

		public TradeSummaryByOP()
		{
			_categories                = new SysSortedList<string, TradeSummaryRowWithCovInfo>();
			_catSubtotal               = new TradeSummaryRowInfo();
			_taxes                     = new SysSortedList<int, TradeSummaryRowWithCovInfo>();
			_addon1                    = new TradeSummaryRowInfo();
			_addon2                    = new TradeSummaryRowInfo();
			_subtotal                  = new TradeSummaryRowInfo();
        }

		[NotNull]
		public SysSortedList<string, TradeSummaryRowWithCovInfo> Categories
		{
			get { return (_categories); }
		}
		[NotNull]
		public SysSortedList<int, TradeSummaryRowWithCovInfo> Taxes
		{
			get { return (_taxes); }
		}

		// basic get
		[NotNull]
		public TradeSummaryRowWithCovInfo GetCatInfo(string cat)
		{
			// Unlike GetCoverageInfo, a miss or a stored null returns a new row that is not added
			// to _categories, so writes to it are lost. Rows that must be kept have to be added
			// through Categories.
			TradeSummaryRowWithCovInfo covItemInfo;
			if (!_categories.TryGetValue(cat, out covItemInfo) || covItemInfo == null)
			{
				covItemInfo = new TradeSummaryRowWithCovInfo();
			}
			return (covItemInfo);
		}

		[NotNull]
		public TradeSummaryRowInfo CatSubtotal
		{
			get { return (_catSubtotal); }
		}

		// basic get
		[NotNull]
		public TradeSummaryRowWithCovInfo GetTaxInfo(int taxNum)
		{
			// Same rule as GetCatInfo: a missing tax number yields an empty row that is never
			// stored.
			TradeSummaryRowWithCovInfo taxItemInfo;
			if (!_taxes.TryGetValue(taxNum, out taxItemInfo) || taxItemInfo == null)
			{
				taxItemInfo = new TradeSummaryRowWithCovInfo();
			}
			return (taxItemInfo);
		}

		[NotNull]
		public TradeSummaryRowInfo Addon1
		{
			get { return (_addon1); }
		}

		[NotNull]
		public TradeSummaryRowInfo Addon2
		{
			get { return (_addon2); }
		}

		[NotNull]
		public TradeSummaryRowInfo Subtotal
		{
			get { return (_subtotal); }
		}
	}

	/// <summary>
	/// All eight members are created in the constructor, which matches their NotNull marks. The
	/// groupings are independent objects, and nothing here keeps OPAndNonOP or Total in step with
	/// the other members, so the code that fills them must do that.
	/// </summary>
	public class TradeSummaryTotals
    {
		[NotNull]
		internal TradeSummaryByOP _op;
		[NotNull]
		internal TradeSummaryByOP _opNoLabMins;
		[NotNull]
		internal TradeSummaryByOP _nonOP;
		[NotNull]
		internal TradeSummaryByOP _nonOpNoLabMins;
		[NotNull]
		internal TradeSummaryByOP _homeowner;
		[NotNull]
		internal TradeSummaryByOP _opAndNonOP;
		[NotNull]
		internal TradeSummaryRowInfo _subTotal;
		[NotNull]
		internal TradeSummaryRowInfo _total;

		public TradeSummaryTotals()
		{
			_op = new TradeSummaryByOP();
			_opNoLabMins = new TradeSummaryByOP();
			_nonOP = new TradeSummaryByOP();
			_nonOpNoLabMins = new TradeSummaryByOP();
			_homeowner = new TradeSummaryByOP();
			_opAndNonOP = new TradeSummaryByOP();
			_subTotal = new TradeSummaryRowInfo();
			_total = new TradeSummaryRowInfo();
		}

		[NotNull]
		public TradeSummaryByOP OP
		{
			get { return (_op); }
		}

		[NotNull]
		public TradeSummaryByOP OpNoLabMins
		{
			get { return (_opNoLabMins); }
		}

		[NotNull]
		public TradeSummaryByOP NonOP
		{
			get { return (_nonOP); }
		}

		[NotNull]
		public TradeSummaryByOP NonOpNoLabMins
		{
			get { return (_nonOpNoLabMins); }
		}

		[NotNull]
		public TradeSummaryByOP Homeowner
		{
			get { return (_homeowner); }
		}

		[NotNull]
		public TradeSummaryByOP OPAndNonOP
		{
			get { return (_opAndNonOP); }
		}

		[NotNull]
		public TradeSummaryRowInfo SubTotal
		{
			get { return (_subTotal); }
		}

		[NotNull]
		public TradeSummaryRowInfo Total
		{
			get { return (_total); }
		}
	}

	/// <summary>
	/// Ranking entry for one coverage, compared mainly by its overage amount.
	/// </summary>
	internal class DedRankingInfo : IComparable
    {
        #region Fields and Constructor ---------------------

        private int _covID;
        private double _overage;
        private double _rcOverage;
        private bool _isApplyToACV;

        public DedRankingInfo(int covID, double overage, bool isApplyToACV, double rcOverage)
        {
            _covID = covID;
            _overage = overage;
            _isApplyToACV = isApplyToACV;
            _rcOverage = rcOverage;
        }

        #endregion

        #region Properties ---------------------

        public int CoverageID
        {
            get { return _covID; }
            set { _covID = value; }
        }

        public double Overage
        {
            get { return _overage; }
            set { _overage = value; }
        }

        public double RCOverage
        {
            get { return _rcOverage; }
            set { _rcOverage = value;  }
        }

        public bool IsApplyToACV
        {
            get { return _isApplyToACV; }

            set { _isApplyToACV = value; }
        }

        #endregion

        #region Methods ---------------------

        /// <summary>
        /// Ranks by overage. The RC overage breaks ties only when the deductible applies to ACV for
        /// neither entry. Otherwise equal overages stay equal here.
        /// </summary>
        public int CompareTo(object obj)
        {
            DedRankingInfo other = obj as DedRankingInfo;

            if (other != null)
            {
                // The natural order is ascending, so a smaller overage sorts first.
                int comparedVal = _overage.CompareTo(other.Overage);

                // Example: two entries with overage 100 and RC overages 50 and 80, neither
                // applying to ACV, compare by RC overage, so the first entry returns -1. If either
                // entry applies to ACV, the result stays 0.
                if ( !_isApplyToACV && !other.IsApplyToACV )
                {
                    if ( comparedVal == 0 )
                    {
                        return _rcOverage.CompareTo(other.RCOverage);
                    }
                }

                return comparedVal;

            }

            // Any object that is not a DedRankingInfo, including null, ranks below this one.
            return 1;
        }

        #endregion

        #region Static Methods ---------------------

        /// <summary>
        /// Comparison delegate for sorting from the highest overage to the lowest. Null entries go
        /// to the end.
        /// </summary>
        public static int CompareTo_HighestToLowest(DedRankingInfo info1, DedRankingInfo info2)
        {
            if (info1 == null && info2 == null)
            {
                return 0;
            }
            else if (info1 == null)
            {
                return 1;
            }
            else if (info2 == null)
            {
                return -1;
            }
            else
            {
                // Negating the natural order puts larger overages first. For example, overages 300
                // and 200 give -1, so the 300 entry comes first.
                int result = info1.CompareTo(info2) * -1;

                // Entries that still tie but belong to different coverages are not reported as
                // equal. Only entries with the same coverage ID return 0.
                if (result == 0 && info1.CoverageID != info2.CoverageID)
                {
                    result = -1;
                }
                return result;
            }
        }

        #endregion
    }

	/// <summary>
	/// Group of coverage IDs that share one deductible amount, started from a first coverage ID;
	/// further IDs are appended with the inherited List methods. Equality and the hash code look
	/// only at the first ID, so two groups that start with the same coverage are equal whatever
	/// else they hold and whatever their amounts are.
	/// </summary>
	internal class SharedDeductibleInfo : List<int>, IEquatable<SharedDeductibleInfo>
    {
        #region Constructor, Properties, Methods  ---------------------

        public SharedDeductibleInfo(int covID, double sharedDeductible)
        {
            Add(covID);
            SharedDeductible = sharedDeductible;
        }

        public int FirstCoverageID
        {
            // The constructor always adds one ID, so index 0 exists unless elements are removed
            // later.
            get { return (this[0]); }
        }

        public double SharedDeductible { get; set; }


        #endregion

        #region IEquatable methods ---------------------

        public bool Equals(SharedDeductibleInfo other)
        {
            if (other == null)
            {
                return (false);
            }

            if (ReferenceEquals(this, other))
            {
                return (true);
            }

            return (FirstCoverageID.Equals(other.FirstCoverageID));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return (false);
            }

            // Requires the exact runtime type, so an instance of a derived class never equals one
            // here.
            if (obj.GetType() != typeof(SharedDeductibleInfo))
            {
                return (false);
            }

            return Equals((SharedDeductibleInfo)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same value that Equals compares, which keeps hash-based collections
            // consistent with this equality.
            return (FirstCoverageID.GetHashCode());
        }

        public static bool operator ==(SharedDeductibleInfo left, SharedDeductibleInfo right)
        {
            // Object.Equals handles null on either side before it calls the override. Two nulls
            // are equal, and one null against an instance is unequal.
            return (Object.Equals(left, right));
        }

        public static bool operator !=(SharedDeductibleInfo left, SharedDeductibleInfo right)
        {
            return (!Object.Equals(left, right));
        }

        #endregion
    }

    /// <summary>
    /// Restored and extracted quantities for one material type. The type is fixed at construction
    /// or copy, and Add with a peer only merges a matching type.
    /// </summary>
    public class RestoredMaterialInfo
    {
        private double _qtyRestored;
        private double _qtyExtracted;
        private RestoredMaterialType _type;

        #region Constructor ---------------------

        public RestoredMaterialInfo(double qtyRestored, double qtyExtracted, RestoredMaterialType type)
        {
            _qtyRestored = qtyRestored;
            _qtyExtracted = qtyExtracted;
            _type = type;
        }

        public RestoredMaterialInfo(RestoredMaterialInfo peer)
        {
            Assign(peer);
        }

        #endregion

        #region Properties ---------------------

        public double QtyRestored
        {
	        get { return _qtyRestored; }
        }

        public double QtyExtracted
        {
            get { return _qtyExtracted; }
        }

        public RestoredMaterialType MaterialType
        {
            get { return _type; }
        }

        #endregion

        #region Public Methods ---------------------

        public void Assign(RestoredMaterialInfo peer)
        {
            _qtyRestored = peer.QtyRestored;
            _qtyExtracted = peer.QtyExtracted;
            _type = peer.MaterialType;
        }

        public bool Add(RestoredMaterialInfo peer)
        {
            // A null peer or a different material type is rejected without any change, and the
            // false result tells the caller that nothing was merged.
            if (peer == null || peer.MaterialType != _type)
            {
                return false;
            }

            _qtyRestored += peer.QtyRestored;
            _qtyExtracted += peer.QtyExtracted;

            return true;
        }

        /// <summary>
        /// Adds raw quantities without a type check, for callers that have already matched the type
        /// by key.
        /// </summary>
        public void Add(double qtyRestored, double qtyExtracted)
        {
            _qtyRestored += qtyRestored;
            _qtyExtracted += qtyExtracted;
        }

        public double GetPercentRestored()
        {
            // Percent of the extracted quantity that was restored. For example, 30 restored of 120
            // extracted gives 25.0, and with nothing extracted it returns 0 instead of dividing by
            // zero.
            return _qtyExtracted != 0.0 ? (_qtyRestored / _qtyExtracted) * 100.0 : 0.0;
        }

        #endregion
    }

    /// <summary>
    /// Restored-material totals keyed by the integer value of the material type, so each type has
    /// at most one entry.
    /// </summary>
    public class RestoredMaterialList : SysSortedList<int, RestoredMaterialInfo>
    {
        #region Constructor ---------------------

        public RestoredMaterialList() { }

        public RestoredMaterialList(RestoredMaterialList peer)
        {
            // Starting from an empty list, Add copies each of the peer's entries into new objects,
            // so the two lists hold no RestoredMaterialInfo instance in common.
            Add(peer);    
        }

        #endregion

        #region Public Methods ---------------------

        public void Assign(RestoredMaterialList peer)
        {
            // Clearing first makes this a replacement. Calling Add alone would merge the peer's
            // quantities into the existing ones.
            Clear();
            Add(peer);
        }

        public void Add(RestoredMaterialList peer)
        {
            for (int i = 0, peerCount = peer.Count; i < peerCount; i++)
            {
                int      key   = peer.Keys[i];
                RestoredMaterialInfo info = peer.Values[i];
                RestoredMaterialInfo val;
                if (TryGetValue(key, out val))
                {
                    // For an existing key, the quantities are summed into the stored object. If
                    // that object's type differs from the incoming one, its Add returns false and
                    // the incoming quantities are not added.
                    val.Add(info);
                }
                else
                {
                    // For a new key, a copy is stored, so later merges into this list do not
                    // change the peer's object.
                    this[key] = new RestoredMaterialInfo(info);
                }
            }
        }

        public void Add(RestoredMaterialsDoc materialsDoc)
        {
            RestoredMaterialDoc doc;
            // Walks the document's entries with GetFirst and GetNext. An empty document adds
            // nothing.
            if (materialsDoc.GetFirst(out doc))
            {
                do
                {
                    int key = (int)doc.Type;
                    double qty = doc.Qty;
                    // Qty counts as the extracted quantity. The restored part is derived from Qty
                    // and the entry's Percent by Calculate.RestoredMaterialQty.
                    double qtyRestored = Calculate.RestoredMaterialQty(qty, doc.Percent);
                    RestoredMaterialInfo info;
                    if (TryGetValue(key, out info))
                    {
                        info.Add(qtyRestored, qty);
                    }
                    else
                    {
                        this[key] = new RestoredMaterialInfo(qtyRestored, qty, doc.Type);
                    }

                } while (materialsDoc.GetNext(ref doc));
            }
        }

        public double GetMaterialTotal(bool getExtracted)
        {
            double total = 0.0;
            for (int i = 0, count = Count; i < count; i++)
            {
                RestoredMaterialInfo info = Values[i];
                // Null slots are skipped and add nothing to the total.
                if (info != null)
                {
                    total += getExtracted ? info.QtyExtracted : info.QtyRestored;
                }
            }
            return total;
        }

        public double GetRestoredPercent()
        {
            double restored = GetMaterialTotal(false);
            double extracted = GetMaterialTotal(true);
            // Ratio of the summed totals, not an average of per-type percents. Types with 10 of 20
            // and 90 of 100 give 100 of 120, about 83.33, where averaging 50 and 90 would give 70.
            return extracted != 0.0 ? restored / extracted * 100.0 : 0.0;
        }

        #endregion
    }

    /// <summary>
    /// Accumulated totals for one room: dimensions, activity breakdown, restored materials,
    /// reported cost figures, and per-coverage counts of items, line items and notes.
    /// </summary>
    public class RoomInfo
    {
        #region Fields and Properties --------------------

        [NotNull]
        private DimVars _dimVars = new DimVars();
        [NotNull]
        public DimVars DimVars
        {
            get { return (_dimVars); }
        }

        [NotNull]
        private ActivityBreakdown _roomTotals = new ActivityBreakdown();
        [NotNull]
        public ActivityBreakdown RoomTotals
        {
            get { return (_roomTotals); }
        }

        [NotNull]
        private RestoredMaterialList _restoredMaterials = new RestoredMaterialList();
        [NotNull]
        public RestoredMaterialList RestoredMaterials
        {
            get { return _restoredMaterials; }
        }

        public double ReportedCostPerUnit { get; private set; }
        public double ReportedCostExtendedAmount { get; private set; }
        public double ReportedCostExtendedAmountDiff { get; private set; }

        /// <summary>
        /// Per-coverage counts keyed by coverage ID. The setters are private, so the instances are
        /// replaced only by the constructor and Assign and are filled through Add and the Increase
        /// methods.
        /// </summary>
        public BreakdownByIdIntVal ItemCount { get; private set; }
        public BreakdownByIdIntVal LineItemCount { get; private set; }
        public BreakdownByIdIntVal NoteCount { get; private set; }
        public bool ContainsFactoredCovItems { get; set; }
        public bool ContainsUnfactoredCovItems { get; set; }
        public int UnattachedNoteWithNoCoverageCount { get; private set; }

        #endregion

        #region Constructors, From/To Functions --------------------

        /// <summary>
        /// The count breakdowns are created here and in Assign. Every other path depends on them
        /// already existing.
        /// </summary>
        public RoomInfo()
        {
            InstantiateBreakdownByIDItems();
        }

        public RoomInfo(RoomInfo peer)
        {
            Assign(peer);
        }

        #endregion

        #region Public Methods --------------------

        public void Assign(RoomInfo peer)
        {
            // A null peer leaves this room as it is.
            if (peer != null)
            {
                // New dimension, activity and material containers are built from the peer's,
                // instead of this room holding the peer's references.
                _dimVars = new DimVars(peer._dimVars);
                _roomTotals = new ActivityBreakdown(peer._roomTotals);
                ReportedCostPerUnit = peer.ReportedCostPerUnit;
                ReportedCostExtendedAmount = peer.ReportedCostExtendedAmount;
                ReportedCostExtendedAmountDiff = peer.ReportedCostExtendedAmountDiff;
                // The count breakdowns are recreated empty and then filled from the peer, so any
                // counts already in this room are discarded rather than merged.
                InstantiateBreakdownByIDItems();
                ItemCount.Add(peer.ItemCount);
                LineItemCount.Add(peer.LineItemCount);
                _restoredMaterials = new RestoredMaterialList(peer._restoredMaterials);
                NoteCount.Add(peer.NoteCount);
                UnattachedNoteWithNoCoverageCount = peer.UnattachedNoteWithNoCoverageCount;
                ContainsFactoredCovItems = peer.ContainsFactoredCovItems;
                ContainsUnfactoredCovItems = peer.ContainsUnfactoredCovItems;
            }
        }

        /// <summary>
        /// Folds in one line item. Its activity breakdown and restored materials are merged, the
        /// reported cost figures are summed, and ItemCount and LineItemCount each go up by one
        /// under covId. NoteCount and the unattached note count are not touched here.
        /// </summary>
        public void Add(ActivityBreakdown actBD, RestoredMaterialsDoc materialsDoc, double reportedCostPerUnit, double reportedCostExtAmt, double reportedCostExtAmtDiff, int covId)
        {
            _roomTotals.Add(actBD);
            ItemCount.Add(covId, 1);
            LineItemCount.Add(covId, 1);

            _restoredMaterials.Add(materialsDoc);

            ReportedCostPerUnit += reportedCostPerUnit;
            ReportedCostExtendedAmount += reportedCostExtAmt;
            ReportedCostExtendedAmountDiff += reportedCostExtAmtDiff;
        }

        public void Add(RoomInfo peer)
        {
            if (peer != null)
            {
                // Merges a whole room, including its dimensions, which Add for a single line item
                // does not touch.
                _dimVars.Add(peer._dimVars);
                _roomTotals.Add(peer._roomTotals);
                ReportedCostPerUnit += peer.ReportedCostPerUnit;
                ReportedCostExtendedAmount += peer.ReportedCostExtendedAmount;
                ReportedCostExtendedAmountDiff += peer.ReportedCostExtendedAmountDiff;
                ItemCount.Add(peer.ItemCount);
                LineItemCount.Add(peer.LineItemCount);
                _restoredMaterials.Add(peer._restoredMaterials);
                NoteCount += peer.NoteCount;
                UnattachedNoteWithNoCoverageCount += peer.UnattachedNoteWithNoCoverageCount;
                // OR keeps each flag set once any merged room has had it.
                ContainsFactoredCovItems = ContainsFactoredCovItems || peer.ContainsFactoredCovItems;
                ContainsUnfactoredCovItems = ContainsUnfactoredCovItems || peer.ContainsUnfactoredCovItems;
            }
        }

        public void IncreaseItemCount(int covId)
        {
            ItemCount.Add(covId, 1);
        }

        public void IncreaseLineItemCount(int covId)
        {
            LineItemCount.Add(covId, 1);
        }

        public void IncreaseNoteCount(int covId)
        {
            NoteCount.Add(covId, 1);
        }

        public void IncreaseUnattachedNoteWithNoCoverageCount()
        {
            UnattachedNoteWithNoCoverageCount++;
        }

        #endregion

        #region Private Methods --------------------

        /// <summary>
        /// Called by the constructor and by Assign. Replacing these instances discards any earlier
        /// counts.
        /// </summary>
        private void InstantiateBreakdownByIDItems()
        {
            ItemCount = new BreakdownByIdIntVal();
            LineItemCount = new BreakdownByIdIntVal();
            NoteCount = new BreakdownByIdIntVal();
        }

        #endregion
    }
}
