using System.Collections.Generic;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// ReportRow to help populate LOU Grid
    /// </summary>
    public class ALERow
    {
        /// <summary>
        /// Will only hold one copy for each expense, no need to keep multiple lists in memory
        /// </summary>
        private static string[] _expGroups;
        private static string[] _expNames;

	    private PTLossOfUseInfo _luInfo;
	    private LossOfUseCoverageType _covType;
        private LossOfUseExpenseType _expType;

        private int _strIdx;

        /// <summary>
        /// String: Group that row belongs to
        /// </summary>
        public string Group
        {
            get
            {
                // The string index equals the enum value of the expense type, so both static
                // arrays must stay in the same order as LossOfUseExpenseType, with exactly one
                // entry per member.
                return _expGroups[_strIdx];
            }
        }

        /// <summary>
        /// String: Name of given Expense Type
        /// </summary>
        public string Type
        {
            get
            {
                return _expNames[_strIdx];
            }
        }

        /// <summary>
        /// Double: Present value of PL already paid
        /// </summary>
        public double Paid
        {
            get
            {
                return _luInfo.GetPaidToDate(_covType, _expType);
            }
        }

        /// <summary>
        /// Double: Amount currently set to pay
        /// </summary>
        public double Amt
        {
            get
            {
                return _luInfo.GetAmountToPay(_covType, _expType);
            }
            set
            {
		        // Writes go straight to the shared PTLossOfUseInfo, so rows built from the same
		        // info object all see the same amounts.
		        _luInfo.SetAmountToPay(_covType, _expType, value);
            }
        }

        /// <summary>
        /// Double: Amount in total
        /// </summary>
        public double Total
        {
            get
            {
                return _luInfo.GetTotalPaid(_covType, _expType);
            }
        }

        public ALERow(PTLossOfUseInfo luInfo, LossOfUseCoverageType covType, LossOfUseExpenseType expType)
        {
			_luInfo = luInfo;
	        _covType = covType;
            _expType = expType;
            // Example: an expense type whose value is 7 reads _expGroups[7] and _expNames[7].
            _strIdx = (int)expType;
        }

        /// <summary>
        /// List of Strings: "Group" of each ReportRow for GroupHeaderItem
        /// </summary>
        static ALERow()
		{
			// Group labels are repeated for each expense they cover: six housing, two services,
			// two transportation and two misc, which is twelve entries and matches _expNames.
			_expGroups = new[]
			{
				RS.PMT_TRACKER_0_HOUSING, RS.PMT_TRACKER_0_HOUSING, RS.PMT_TRACKER_0_HOUSING, RS.PMT_TRACKER_0_HOUSING,RS.PMT_TRACKER_0_HOUSING,RS.PMT_TRACKER_0_HOUSING,
				RS.PMT_TRACKER_1_SERVICES, RS.PMT_TRACKER_1_SERVICES,
				RS.PMT_TRACKER_2_TRANSPORTATION, RS.PMT_TRACKER_2_TRANSPORTATION,RS.PMT_TRACKER_3_MISC,RS.PMT_TRACKER_3_MISC
			};

			_expNames = new[]
			{
			   RS.PMT_TRACKER_RENT_MORTGAGE, RS.PMT_TRACKER_MOTEL, RS.PMT_TRACKER_GAS_OIL, RS.PMT_TRACKER_ELECTRIC, RS.PMT_TRACKER_PHONE, RS.PMT_TRACKER_CABLE_INTERNET,
			   RS.PMT_TRACKER_LAUNDRY, RS.PMT_TRACKER_KENNEL,
			   RS.PMT_TRACKER_PARKING, RS.PMT_TRACKER_PUBLIC_TRANS,
			   RS.PMT_TRACKER_FOOD, RS.PMT_TRACKER_OTHER
           };
		}

	    public static List<ALERow> GetRows(PTLossOfUseInfo luInfo, LossOfUseCoverageType covType)
	    {
            List<ALERow> rows = new List<ALERow>();
		    // Fair coverage gets a single row for the Other expense type. Every other coverage
		    // type gets one row per expense type, in enum order.
		    if (covType == LossOfUseCoverageType.FairRental)
		    {
				rows.Add(new ALERow(luInfo, covType, LossOfUseExpenseType.Other));
		    }
		    else
		    {
				foreach(LossOfUseExpenseType expType in System.Enum.GetValues(typeof(LossOfUseExpenseType)))
				{
					rows.Add(new ALERow(luInfo, covType, expType));
				}
		    }
            return rows;
	    }
    }
}
