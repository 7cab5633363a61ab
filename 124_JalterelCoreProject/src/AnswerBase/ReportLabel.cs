/*
 * Builds label converters that map ten fixed English keys to report label texts. MakeConverter
 * reads the project settings from the cache, treating a null cache or settings as "". Only the
 * setting "68" gets the factoring label set, whose customer-portion label is formatted with a
 * percent from a delegate; every other value gets the default set. Both sets go through
 * MakeDictionary into a FactoringLabelConverter.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Project.AnswerBase
{
    public static class ReportLabel
    {
        public static IConvertLabelOrFailSilently MakeConverter(AnswerBaseCache answerBaseCache, string labelDomain)
        {
            // The lambda captures the cache and runs only when the factoring variant is built.
            return MakeFactoringConverter(answerBaseCache?.ProjectSettings ?? "", () => TravelersFactoring.GetFactorPercent(answerBaseCache));
        }

        public static IConvertLabelOrFailSilently MakeFactoringConverter(string projectSettings, Func<string> getFactorPercent)
        {
            // Factoring labels only apply to project settings "68".
            if (projectSettings != "68")
            {
                // This property creates a fresh converter on each read.
                return DefaultFactorLabelConverter;
            }

            return MakeTravelersFactorLabelConverter(getFactorPercent);
        }


        #region Factoring Labels

        private static IConvertLabelOrFailSilently MakeTravelersFactorLabelConverter(Func<string> getFactorPercent)
        {
            string rpsValueLabel = RS.RES_TOK_191482;
            string part1Label    = RS.RES_TOK_191483;
            string rpsTotalLabel = RS.RES_TOK_191484;
            string rpsFactorLabel = RS.RES_TOK_191486;
            string factoredItemsSummaryLabel	 = RS.RES_TOK_191531;
            string factoredItemsTotalLabel		 = RS.RES_TOK_191533;
            string unfactoredItemsSummaryLabel	 = RS.RES_TOK_191532;
            string unfactoredItemsTotalLabel	 = RS.RES_TOK_191534;
            // A null delegate or a null result leaves the percent as "" before it is formatted
            // into the customer-portion label.
            string customerPortionLabel = getFactorPercent?.Invoke() ?? "";

            string factoredACV		    	 = RS.RES_TOK_191487;

            return new FactoringLabelConverter(
                MakeDictionary(
                    rpsValueLabel,
                    part1Label,
                    rpsTotalLabel,
                    rpsFactorLabel,
                    factoredItemsSummaryLabel,
                    factoredItemsTotalLabel,
                    unfactoredItemsSummaryLabel,
                    unfactoredItemsTotalLabel,
                    RS.RES_TOK_191510(customerPortionLabel),
                    factoredACV));
        }

        /// <summary>
        /// Some keys share one resource: the first and last entries use the same text, as do the
        /// two item-total entries.
        /// </summary>
        static IConvertLabelOrFailSilently DefaultFactorLabelConverter => new FactoringLabelConverter(
            MakeDictionary(
                RS.RES_TOK_19148,
                RS.RES_TOK_191481,
                RS.RES_TOK_191480,
                RS.RES_TOK_191485,
                RS.RES_TOK_19153,
                RS.RES_TOK_2365,
                RS.RES_TOK_191530,
                RS.RES_TOK_2365,
                RS.RES_TOK_19151,
                RS.RES_TOK_19148
        ));

        /// <summary>
        /// Arguments are positional, so swapping two of them silently swaps their labels; the keys
        /// are the lookup strings the converter receives.
        /// </summary>
        private static Dictionary<string, string> MakeDictionary(
            string rpsValueLabel,
            string part1Label,
            string rpsTotalLabel,
            string rpsFactorLabel,
            string factoredItemsSummaryLabel,
            string factoredItemsTotalLabel,
            string unfactoredItemsSummaryLabel,
            string unfactoredItemsTotalLabel,
            string customerPortionLabel,
            string factoredACVLabel)
        {
            return new Dictionary<string, string>()
            {
                { "RPS Value",                 rpsValueLabel },
                { "Part 1 Label",              part1Label },
                { "RPS Total",                 rpsTotalLabel },
                { "RPS Factor",                rpsFactorLabel },
                { "Summary Header for Factored",    factoredItemsSummaryLabel },
                { "Item Total for Factored",        factoredItemsTotalLabel },
                { "Summary Header for Unfactored",  unfactoredItemsSummaryLabel },
                { "Item Total for Unfactored",      unfactoredItemsTotalLabel },
                { "Customer Portion for RPS",       customerPortionLabel },
                { "Factored ACV",                   factoredACVLabel }
            };
        }
        #endregion
    }
}
