/*
 * Floor count buckets; Unknown is zero, and ThreeOrMore covers anything above two.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum NumberOfFloorsEnum
    {
        Unknown,
        One,
        Two,
        ThreeOrMore,
    }
}
