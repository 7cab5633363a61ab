/*
 * Keeps only digit characters in typed or pasted text, dropping all others.
 */
using Java.Lang;

namespace EldeRex.AndroidShared.InputFilters
{
    public class NumberInputFilter : BaseSimpleInputFilter
    {
        protected override bool IsCharacterValid(char c)
        {
            return Character.IsDigit(c);
        }
    }
}
