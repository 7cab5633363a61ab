namespace Sketch.Sys
{
    using System.Globalization;


    internal class SktEvaluator
    {
        /// <summary>
        /// When the expression evaluator converts culture specific delimiters to
        /// en-US culture delimiters, it is necessary to perform the reverse when
        /// presenting the display calculation to the user.
        /// 
        /// The en-US delimiters are decimal = '.', group = ','
        /// </summary>
        /// <param name="ci"></param>
        /// <param name="dispCalc"></param>
        public static void SwapToCultureDelimiters(CultureInfo ci, ref string dispCalc)
        {
            // Only the first character of each separator is used, so multi-character separators
            // are truncated.
            char culDec = ci.NumberFormat.NumberDecimalSeparator[0];
            char culGrp = ci.NumberFormat.NumberGroupSeparator[0];

            // No need to do this if the delimiters are using en-US delimiters
            if (culDec == '.' && culGrp == ',')
                return;

            int stringLength = dispCalc.Length;
            // The string is rebuilt in place; each replacement keeps the length, so stringLength
            // and i stay valid.
            for (int i = 0; i < stringLength; ++i)
            {
                var c = dispCalc[i];
                if (c == ',')
                {
                    // A separator followed by a non-digit is left as is; a separator at the very
                    // end is still converted.
                    if (i + 1 < stringLength && !char.IsNumber(dispCalc[i + 1]))
                        continue;

                    // Both swaps run in one pass over the original characters, so a culture that
                    // uses ',' for decimals and '.' for grouping gets each swapped exactly once.
                    dispCalc = dispCalc.Substring(0, i) + culGrp + dispCalc.Substring(i + 1);

                }
                else if (c == '.')
                {
                    // If the decimal is followed by a character that isn't a number, properly process
                    // the number.  The Evaluator does not treat decimals that are followed by a character that
                    // isn't a number as a decimal.
                    if (i + 1 < stringLength && !char.IsNumber(dispCalc[i + 1]))
                        continue;

                    dispCalc = dispCalc.Substring(0, i) + culDec + dispCalc.Substring(i + 1);
                }
            }

        }
    }
}
