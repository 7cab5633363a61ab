/*
 * Keeps only letters, digits and underscores in typed or pasted text, dropping every other
 * character.
 */
using Java.Lang;

namespace EldeRex.AndroidShared.InputFilters
{
    public class GroupCodeInputFilter : BaseSimpleInputFilter
    {
        protected override bool IsCharacterValid(char c)
        {
            return Character.IsLetterOrDigit(c) || c == '_';
        }
    }
}
