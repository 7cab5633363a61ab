/*
 * Letterhead paper choices; Count is 3, the number of members before it.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum LetterHeadEnum
    {
        Plain,
        PageOneLetterHead,
        LetterHead,

        Count
    }
}
