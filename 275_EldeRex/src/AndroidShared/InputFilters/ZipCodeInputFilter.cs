/*
 * Accepts only digits and hyphens, checking each character through BaseSimpleInputFilter.
 */
using Java.Lang;

namespace EldeRex.AndroidShared.InputFilters
{
    public class ZipCodeInputFilter : BaseSimpleInputFilter
    {
        protected override bool IsCharacterValid(char c)
        {
            return Character.IsDigit(c) || c == '-';
        }
    }
}
