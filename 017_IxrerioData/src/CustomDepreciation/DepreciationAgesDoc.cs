/*
 * Table of DepreciationAgeDoc rows under a DEPRECIATION_AGES element, used to find the
 * depreciation figure that applies at a given age. The lookup expects rows in ascending age order.
 * It returns 100 minus the stored amount of the last row whose age has been reached.
 */
using System;
using System.Globalization;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Calculations;
using SysMath = Jalterel.Core.Calculations.SysMath;

namespace Ixrerio.Data.CustomDepreciation
{
    public class DepreciationAgesDoc : XactDocContainer<DepreciationAgeDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEPRECIATION_AGES");

        public DepreciationAgesDoc(): base (TAG_NAME)
        {

        }

        public DepreciationAgesDoc(DepreciationAgesDoc peer) : base (peer)
        {
            
        }

        public DepreciationAgesDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Walks the rows while age is at or past each row's Age, using SysMath.CompareDoubles, and
        /// keeps the converted amount of the latest such row. It stops at the first larger Age.
        /// Example: with rows (0, 10) and (5, 20), age 7 gives 80 and age 3 gives 90. An age below
        /// the first row, or an empty table, gives 0.
        /// </summary>
        public double GetDepreciationOfSpecificAge(double age)
        {
            double depreciation = 0;

            foreach (DepreciationAgeDoc depreciationAgeDoc in this)
            {
                if (SysMath.CompareDoubles(age, depreciationAgeDoc.Age) >= 0)
                    depreciation = GetDepreciationAmount(depreciationAgeDoc.DepreciationAmount);
                else
                    break;
            }
            return depreciation;
        }

        public static double GetDepreciationAmount(double amount)
        {
            //determine the number of decimals in our amount (whether the value is input in whole percent ie 20 or decimal ie 0.20)
            var decimalAmountString = amount.ToString(CultureInfo.InvariantCulture);
            var posOfDecimal = decimalAmountString.IndexOf(".", StringComparison.Ordinal);
            var numOfDecimals = posOfDecimal > 0 ? decimalAmountString.Length - posOfDecimal - 1 : 0;
            // Rounding to the input's own precision strips floating-point residue from the
            // subtraction. Example: 0.2 has one decimal, giving 99.8; 20 has none, giving 80.
            return Math.Round(100 - amount, numOfDecimals);
        }
    }
}
