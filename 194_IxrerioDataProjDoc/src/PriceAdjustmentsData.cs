using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Back end representation of a single price adjustment.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = false)]
    public class PriceAdjustmentData
    {
		/// <summary>
		/// Constructors
		/// </summary>
        public PriceAdjustmentData(PriceAdjustmentType type, string code)
        {
            Type = type;
            Code = code;
        }

		/// <summary>
		/// PriceAdjustmentType.
		/// </summary>
		 private PriceAdjustmentType _type = 0;
		 public PriceAdjustmentType Type
		{
			get
			{
				return _type;
			}
			internal set
			{
				_type = value;
			}
		}

		/// <summary>
		/// Code.
		/// </summary>
		private string _code = null;
		public string Code
		{
			get
			{
				return _code;
			}
			internal set
			{
				_code = value;
			}
		}

        /// <summary>
        /// Amount as listed on price book 
        /// </summary>		
		private double _priceListAmount = 0.0;
		public double PriceListAmount
		{
			get
			{
				return _priceListAmount;
			}
			set
			{
				_priceListAmount = value;
			}
		}

        /// <summary>
        /// Amount as should be
        /// </summary>
		private double _actualAmount = 0.0;
		public double ActualAmount
		{
			get
			{
				return _actualAmount;
			}
			set
			{
				_actualAmount = value;
			}
		}

        /// <summary>
        /// Percent calculated off of ActualAmount
        /// </summary>
        public double CalculatedPercent
        {
            get
            {
                // Example: price list 200 and actual 230 gives 15 percent.
                return GetCalculatedPercent(PriceListAmount, ActualAmount);
            }
        }

        /// <summary>
        /// Percent calculated off of DesiredAmount
        /// </summary>
        public double DesiredPercent
        {
            get
            {
                // Measured against ActualAmount, not the price list amount.
                return GetCalculatedPercent(ActualAmount, DesiredAmount);
            }
        }

		/// <summary>
		/// Percent by which actualAmount differs from plAmount.
		/// </summary>
		 [MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
         public static double GetCalculatedPercent(double plAmount, double actualAmount)
        {
			// A zero base would divide by zero, so zero is returned instead of infinity or NaN.
			if (SysMath.CompareDoubles(plAmount, 0.0) == 0)
			{
				return 0.0;
			}
			else
			{
				// Example: base 80 and actual 60 gives (0.75 - 1) * 100 = -25.
				return (((actualAmount / plAmount) - 1.0) * 100.0);
			}
        }

		/// <summary>
		/// Amount after applying the percent, rounded to numDec decimals.
		/// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public static double GetAmountAfterPercent(double amt, double percent, int numDec)
		{
			// Example: 100 at 12.5 percent with numDec 2 gives 112.5.
			return SysMath.Round((amt * (1.0 + (percent * 0.01))), numDec);
		}

		private double _desiredAmount = 0.0;
		public double DesiredAmount
		{
			get
			{
				return _desiredAmount;
			}
			set
			{
				_desiredAmount = value;
			}
		}

		/// <summary>
		/// Userpercent calculated through the use amounts or directly modified.
		/// </summary>
		private double _userPercent = 0.0;
		public double UserPercent
		{
			get
			{
				return _userPercent;
			}
			set
			{
				_userPercent = value;
			}
		}

		/// <summary>
		/// Whether the user percent was modified directly.
		/// </summary>
		private bool _userPercentDirectlyModified = false;
		public bool UserPercentDirectlyModified
		{
			get
			{
				return _userPercentDirectlyModified;
			}
			set
			{
				_userPercentDirectlyModified = value;
			}
		}

		/// <summary>
		/// Key built from the type and the code.
		/// </summary>
        internal string IndexKey
        {
            get
            {
                return PriceAdjustmentDoc.GetIndexKey(Type, Code);
            }
        }

		/// <summary>
		/// Labor markup after the percent is applied to the sum of base amount, markup and burden.
		/// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public static double CalculateLabMarkupAfterPercent(double baseAmt, double markup, double burden, double percent)
		{
			// A zero percent leaves the markup exactly as it is, so no rounding is introduced.
			if (SysMath.CompareDoubles(percent, 0.0) == 0)
			{
				return markup;
			}

			double totalAmt = baseAmt + markup + burden;
			// Rounded to 2 decimals, so the difference includes a rounding error of up to half a
			// cent.
			double finalAmt = GetAmountAfterPercent(totalAmt, percent, 2);
			double difference = finalAmt - totalAmt;

			// The whole change goes into markup. Example: base 100, markup 20, burden 30 at 10
			// percent gives a total of 150 and a final amount of 165, so the markup becomes 35.
			return markup + difference;
		}
	}

	/// <summary>
	/// Back end representation of a price adjustment container.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = false)]
	public class PriceAdjustmentsData
	{
		/// <summary>
		/// Sorted by index key, so position order means key order: labor, material, misc, then
		/// subcontractor.
		/// </summary>
		private readonly SysSortedList<string, PriceAdjustmentData> _values;
        public PriceAdjustmentsData(PriceAdjustmentsDoc priceAdjsDoc)
        {
            _values = new SysSortedList<string, PriceAdjustmentData>();

            PriceAdjustmentDoc doc;
            if (priceAdjsDoc.GetFirst(out doc))
            {
                do
                {
                    PriceAdjustmentData adj = new PriceAdjustmentData(doc.Type, doc.Code);
                    // Only the user percent comes from the doc; the amounts start at zero and are
                    // filled in later.
                    adj.UserPercent = doc.UserPercent;
                    Add(adj);
                } while (priceAdjsDoc.GetNext(ref doc));
            }
        }

		public int Count
		{
			get
			{
				return _values.Count;
			}
		}

		public void Add(PriceAdjustmentData adj)
		{
            // The first adjustment with a given key wins, and later duplicates are dropped without
            // notice.
            if (!_values.ContainsKey(adj.IndexKey))
            {
                _values.Add(adj.IndexKey, adj);
            }
		}

		public PriceAdjustmentData this[int n]
		{
			get
			{
				// Indexed in key order, not insertion order.
				return _values.Values[n];
			}
		}


		public PriceAdjustmentData Get(PriceAdjustmentType type, string code)
		{
			string key = PriceAdjustmentDoc.GetIndexKey(type, code);

			PriceAdjustmentData value;
			if (_values.TryGetValue(key, out value))
			{
				return value;
			}
			else
			{
				return null;
			}
		}

        /// <summary>
		/// Sums all the PriceAdjustments' ActualAmount property for the specified type
        /// (or all types if type is null).
        /// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double GetTotalActualAmount(PriceAdjustmentType? type)
        {
            // Count is read once, so the container must not be changed while the loop runs.
            int n = Count;
            double amt = 0.0;
            for (int i = 0; i < n; ++i)
            {
                PriceAdjustmentData pa = this[i];
                if (type != null && pa.Type != (PriceAdjustmentType)type)
                {
                    continue;
                }
                amt += pa.ActualAmount;
            }
            return amt;
        }

        /// <summary>
		/// Sums all the PriceAdjustments' PriceListAmount property for the specified type
        /// (or all types if type is null).
        /// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double GetTotalPLAmount(PriceAdjustmentType? type)
        {
            int n = Count;
            double amt = 0.0;
            for (int i = 0; i < n; ++i)
            {
                PriceAdjustmentData pa = this[i];
                if (type != null && pa.Type != (PriceAdjustmentType)type)
                {
                    continue;
                }
                amt += pa.PriceListAmount;
            }
            return amt;
        }

        /// <summary>
        /// Percent calculated off the totals for the specified type
        /// (or labor and material together if type is null).
        /// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public double GetTotalCalculatedPercent(PriceAdjustmentType? type)
        {
            if (type == null)
            {
                // With no type given only labor and material are combined, and misc and
                // subcontractor amounts are left out.
                double plAmt = GetTotalPLAmount(PriceAdjustmentType.LaborComponent);
                plAmt += GetTotalPLAmount(PriceAdjustmentType.MaterialCategory);
                double actAmt = GetTotalActualAmount(PriceAdjustmentType.LaborComponent);
                actAmt += GetTotalActualAmount(PriceAdjustmentType.MaterialCategory);
                return PriceAdjustmentData.GetCalculatedPercent(plAmt, actAmt);
            }
            else
            {
                // Misc and subcontractor totals have no calculated percent and always report 0.
                if (type == PriceAdjustmentType.MiscItems ||
                    type == PriceAdjustmentType.SubcontractorCategory)
                {
                    return 0.0;
                }
                return PriceAdjustmentData.GetCalculatedPercent(GetTotalPLAmount(type), GetTotalActualAmount(type));
            }
        }

        /// <summary>
        /// Sets the ActualAmount and PriceListAmount to 0 for all the items in the container.
        /// </summary>
        public void ResetAmounts()
        {
            // Desired amount and user percent are left unchanged.
            int n = Count;
            for (int i = 0; i < n; i++)
            {
                PriceAdjustmentData adj = this[i];
                adj.ActualAmount = 0.0;
                adj.PriceListAmount = 0.0;
            }
        }
    }
}
