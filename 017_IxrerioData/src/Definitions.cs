#region Using directives

using System;
using Ixrerio.Data.Res;
using Core.Sys;

#endregion

namespace Ixrerio.Data
{
    /// <summary>
    /// Definitions for IXRERIO.Data namespace classes.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class Definitions
    {
        /// <summary>
        /// Generates the full definition of an item based upon all of the parmeters supplied.
        /// </summary>
        /// <param name="included">Proper scope desrcibed.</param>
        /// <param name="excluded">What is not included.</param>
        /// <param name="quality">Quality of the material described.</param>
        /// <param name="reference">The reference tagged to the catalog selector.</param>
        /// <param name="green">The oddities related with the configuration.</param>
        /// <param name="notes">A text string of everything concerning anything else.</param>
        /// <param name="lifeExp">Life expectancy of the item.</param>
        /// <param name="includeLifeExp">Flag that determines if the life expectancy field should be included.</param>
        /// <returns>A compiled string of each input paramter with some basic formatting added.</returns>
        public static string BuildFullText([NotNull] string included, [NotNull] string excluded, [NotNull] string quality, [NotNull] string reference, [NotNull] string green, [NotNull] string notes, [NotNull] string lifeExp, bool includeLifeExp)
        {
            // Each part is appended only when non-empty, in a fixed order: includes, excludes,
            // quality, reference, green, notes, then life expectancy.
            string temp = String.Empty;

            if (included.Length > 0)
                temp += RS.IXRERIO_XFR_INLUDES(included);

            if (excluded.Length > 0)
                temp += RS.IXRERIO_XFR_EXCLUDES(excluded);

            if (quality.Length > 0)
                temp += RS.IXRERIO_XFR_QUALITY(quality);

            if (reference.Length > 0)
                temp += RS.IXRERIO_XFR_REFERENCE(reference);

            if (green.Length > 0)
                temp += RS.IXRERIO_XFR_GREEN(green);

            if (notes.Length > 0)
                temp += RS.IXRERIO_XFR_NOTE(notes);

            // When life expectancy is requested but blank, a "no life expectancy" text is appended
            // in its place, so the section is never silently dropped.
            if (includeLifeExp)
            {
                // Life expectancy is appended as given, without the formatting resource used for
                // the other parts.
                if (lifeExp.Length > 0)
                    temp += lifeExp;
                else
                    temp += RS.NO_LIFE_EXP;
            }

            return temp;
        }
    }
}
