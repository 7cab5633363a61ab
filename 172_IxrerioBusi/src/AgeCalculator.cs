using System;
using Core.Sys;
using System.Diagnostics.CodeAnalysis;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Converts between a date and an age in years with a fractional month part, counted in whole
    /// months only. Days are ignored.
    /// </summary>
    public class AgeCalculator
    {
        public static double CalculateAge(DateTime dateOfLoss, DateTime selectedDate)
        {
            int dolMonth = dateOfLoss.Month;
            int dpMonth = selectedDate.Month;

            // Example: a loss in 2020-03 and a selected date in 2018-07 give 1 year with 8 months,
            // which rounds to 1.67.
            int age = dateOfLoss.Year - selectedDate.Year;
            int monthDiff;

            if (dolMonth >= dpMonth)
            {
                monthDiff = dolMonth - dpMonth;
            }
            else
            {
                age--;
                monthDiff = 12 - (dpMonth - dolMonth);
            }

            // since age is counted by age, we will always round down to nearest full month            
            double ageWithFrac = age+ monthDiff/12.0;
            return SysMath.Round(ageWithFrac, 2);
        }

        public static DateTime? DateFromAge(double age, DateTime dateOfLoss)
        {
            // age will have age and its fraction. age in years and fraction in months.
            // eg: age=5.2 - age is 5 years(truncated) and age is about 4.8 months (0.2 later will be month manipulation)
            int years = (int)age;

            double ageMonths = (age - years);
            // Rounding can give 12, for example 0.96*12 = 11.52. The branch below handles it,
            // because months >= dolMonth always holds then.
            int months = (int) SysMath.Round((ageMonths*12), 0); // get value between 0 and 11 of age in months
            
            // At this point, there will be truncated age(years), and ageMonths which will be between 0 and 11
            int dolYear = dateOfLoss.Year;
            int dolMonth = dateOfLoss.Month;

            // Example: age 1.5 with a loss in 2020-03 gives 6 months, which is at least 3, so the
            // result is 2018-09-01.
            if (months >= dolMonth) // that means the month will adjust with last year's current month to achieve age's month
            {
                dolYear = dolYear - ++years; // increment years by 1 and subtract to get correct year
                dolMonth = 12 - (months - dolMonth);
            }
            else
            {
                dolYear = dolYear - years;
                dolMonth = dolMonth - months;
            }
            
            // Check whether we are out of limits for date we support

            if (dolYear < DateTime.MinValue.Year || dolYear > DateTime.MaxValue.Year)
            {
                return null;
            }

            // Always the first of the month, since the age has no days.
            return new DateTime(dolYear, dolMonth, 1);
        }
    }
} // namespace Ixrerio.Busi
