/*
 * Rescales price components by a factor and keeps the figures that depend on them consistent.
 * Labor is the involved case. FactorLabCmp computes the full labor price with burden from
 * Calculate.CmpLabBrd, then scales that price, the base and the markup. FinalAdjustContractorLab
 * then steps base and markup by a cent until the recomputed price equals the scaled target.
 * Material, equipment and market values are scaled and rounded directly; an item's actual unit
 * price is applied by shifting the market value by the change, and distribution percents are
 * capped or reduced to absorb an overage.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Calculations
{
    public static class Adjust
    {
        public static void FactorLabCmp(double factorRate,
            ref double labBase, ref double labMarkup, 
            double globalBrdRateSum,
            WorkersCompType wcType, double wcAmountOrRate, double fbAmount, double fbPercent, double glPercent
            )
        {
            // Burden is taken from the unscaled base, so the target reflects the price as it stood
            // before factoring.
            double prevBrd = Calculate.CmpLabBrd(
                labBase,
                globalBrdRateSum,
                wcType, wcAmountOrRate, fbAmount, fbPercent, glPercent);

            double targetPrice = SysMath.Round(
                Calculate.Lab(labBase, labMarkup, prevBrd) * factorRate, 2);

            // Base and markup are rounded separately and burden is later recomputed from the new
            // base, so the new price can miss the target by cents; the loop in
            // FinalAdjustContractorLab closes that gap.
            labBase = SysMath.Round(labBase * factorRate, 2);
            labMarkup = SysMath.Round(labMarkup * factorRate, 2);
             
            FinalAdjustContractorLab(targetPrice, 
                ref labBase, ref labMarkup,
                globalBrdRateSum,
                wcType, wcAmountOrRate, fbAmount, fbPercent, glPercent);
        }

        private static void FinalAdjustContractorLab(double targetPrice,
            ref double labBase, ref double labMarkup, 
            double globalBrdRateSum,
            WorkersCompType wcType, double wcAmountOrRate, double fbAmount, double fbPercent, double glPercent)
        {
            double newBrd = Calculate.CmpLabBrd(
                labBase,
                globalBrdRateSum,
                wcType, wcAmountOrRate, fbAmount, fbPercent, glPercent);

            // Each pass moves one cent and equality is judged by SysMath.CompareDoubles. When the
            // price is too high, markup is lowered until it reaches zero and only then base, with
            // burden recomputed because it is derived from base. When it is too low, only markup
            // is raised.
            while (true)
            {
                int cmp = SysMath.CompareDoubles(Calculate.Lab(labBase, labMarkup, newBrd) - targetPrice, 0);
                if (cmp == 0)
                    break;
                if (cmp > 0)
                {
                    if (labMarkup > 0)
                    {
                        labMarkup -= .01;
                    }
                    else
                    {
                        labBase -= .01;
                        newBrd = Calculate.CmpLabBrd(
                            labBase,
                            globalBrdRateSum,
                            wcType, wcAmountOrRate, fbAmount, fbPercent, glPercent);
                    }
                }
                else
                {
                    labMarkup += .01;
                }
            }
        }

        public static void FactorMatCmp(double factorRate,
            ref double cmpUnitPrice)
        {
            // Material and equipment unit prices keep three decimals, e.g. 1.2345 at factor 2
            // gives 2.469.
            cmpUnitPrice = SysMath.Round(cmpUnitPrice * factorRate, 3);
        }

        public static void FactorEquCmp(double factorRate,
            ref double cmpUnitPrice)
        {
            cmpUnitPrice = SysMath.Round(cmpUnitPrice * factorRate, 3);
        }

        public static void FactorMkt(double factorRate,
            ref double mkt, int numDecPlaces)
        {
            mkt = SysMath.Round(mkt * factorRate, numDecPlaces);
        }

        public static void FactorItemActUnitPrice(double factorRate,
            double itemActUnitPrice,
            ref double mkt, int numDecPlaces)
        {
            // Example: actual price 10.00 at factor 1.05 with two decimals gives 10.50, and mkt
            // grows by 0.50.
            double newPrice = SysMath.Round(
                itemActUnitPrice * factorRate, numDecPlaces);

            SetItemActUnitPrice(itemActUnitPrice, newPrice,
                ref mkt);
        }

        /// <summary>
        /// Clamps only the upper end; values at or below 100, including negatives, are left as they
        /// are.
        /// </summary>
        public static void SetCatDivDistPercentBounds(ref int percent)
        {
            if (percent > 100)
            {
                percent = 100;                
            }
        }

        /// <summary>
        /// Takes an overage out of the first percent before the second: overage 30 with percents 20
        /// and 50 gives 0 and 40, while overage 10 gives 10 and 50. A zero or negative overage
        /// changes nothing.
        /// </summary>
        static void PullCatDistOveragePercentFromOtherDists(int overagePercent,
            ref int divDistPercent1, ref int divDistPercent2)
        {
            if (overagePercent > 0)
            {
                if (overagePercent <= divDistPercent1)
                {
                    divDistPercent1 -= overagePercent;
                }
                else
                {
                    overagePercent -= divDistPercent1;
                    divDistPercent1 = 0;
                    divDistPercent2 -= overagePercent;
                }
            }
        }

        public static void CatDivDistPercents(int labDistPercent,
            int matDistPercent, int equDistPercent,
            ref int divDistPercent1, ref int divDistPercent2)
        {
            int overagePercent = Calculate.CatDivDistOveragePercent(
                labDistPercent,
                matDistPercent, equDistPercent);

            PullCatDistOveragePercentFromOtherDists(overagePercent,
                ref divDistPercent1, ref divDistPercent2);
        }

        public static void SetItemActUnitPrice(double oldItemActUnitPrice,
            double newItemActUnitPrice,
            ref double mkt)
        {
            // The market value moves by the same amount as the price, e.g. old 10 and new 12 add 2
            // to mkt.
            double diff = newItemActUnitPrice - oldItemActUnitPrice;
            mkt += diff;
        }

    }
}
