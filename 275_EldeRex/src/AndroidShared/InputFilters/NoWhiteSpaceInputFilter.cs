/*
 * Drops whitespace characters from typed or pasted text, keeping everything else.
 */
namespace EldeRex.AndroidShared.InputFilters
{
    public class NoWhiteSpaceInputFilter : BaseSimpleInputFilter
    {
        protected override bool IsCharacterValid(char c)
        {
            return !char.IsWhiteSpace(c);
        }
    }
}
