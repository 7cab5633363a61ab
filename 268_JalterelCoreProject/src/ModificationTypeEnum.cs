/*
 * Kind of modification made: depreciation is zero, price is one.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum ModificationTypeEnum
    {
        depreciation, 
        price
    }
}
