/*
 * FEMA flood form kinds marked XamlGenerateEnum; Unknown is zero.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum FemaFloodFormEnum
    {
        Unknown,
        Dwelling,
        GeneralProperty,
        RCBAP,


    }
}
