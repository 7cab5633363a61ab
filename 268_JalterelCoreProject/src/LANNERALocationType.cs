/*
 * LANNERA location type: Residential is zero, Commercial one.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum LANNERALocationType
    {
        Residential = 0,
        Commercial = 1,


    }
}
