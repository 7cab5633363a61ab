/*
 * Who completed the LANNERA entry: adjuster, third party or other.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum LANNERACompletedBy
    {
        Adjuster = 0,
        ThirdParty = 1,
        Other = 2
    }
}
