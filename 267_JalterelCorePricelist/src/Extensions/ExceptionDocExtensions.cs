using System;
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ExceptionDocExtensions
    {
        /// <summary>
        /// Returns true when testDoc should replace doc as the stronger exception. An
        /// always-taxable doc loses to a taxable-only-if testDoc. With the same taxability, only
        /// TaxableOnlyIf compares amounts, and the larger amount wins.
        /// </summary>
        public static bool IsExceptionMoreRestrictive(this IExceptionDoc doc, IExceptionDoc testDoc)
        {
            // First, we determine if the exception is restrictive w.r.t. taxability.

            if (doc.Taxable == testDoc.Taxable)
            {
                // If we have identical taxability cases we are done.  We need to check the amounts.
                if (testDoc.Taxable == TaxableType.TaxableOnlyIf)
                {
                    // Note that the amount has already been determined to apply (or otherwise,
                    // the code wouldn't be all the way here), so only one amount can be
                    // greater than zero.
                    return (testDoc.Amount > doc.Amount);
                }
                else
                {
                    // Matching taxability other than TaxableOnlyIf never counts as more
                    // restrictive, so the earlier exception stays.
                    return false;
                }
            }
            else
            {
                // Every other mix of taxability values falls through to false.
                if (doc.Taxable == TaxableType.TaxableAlways && testDoc.Taxable == TaxableType.TaxableOnlyIf)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An empty name gives a null key. A null name throws here, because Length is read first.
        /// </summary>
        public static string GetKey(this IExceptionDoc source)
        {
            if (source.ExceptionName.Length == 0)
                return null;

            return source.ExceptionName;
        }

        /// <summary>
        /// ExceptionItems is copied in place into dest's own collection, not shared by reference.
        /// </summary>
        public static void CopyTo(this IExceptionDoc source, IExceptionDoc dest)
        {
            dest.PLId = source.PLId;
            dest.ExceptionName = source.ExceptionName;
            dest.Taxable = source.Taxable;
            dest.PortionTaxable = source.PortionTaxable;
            source.ExceptionItems.CopyTo(dest.ExceptionItems);
            dest.Amount = source.Amount;
        }
    }
}
