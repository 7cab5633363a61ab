/*
 * Settlement methods; EMPTY is zero, and COUNT, kept last, equals six.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum MethodOfSettlementEnum
    {
        EMPTY,
        NONE,
        CASH,
        DIY,
        OWN_CONTRACTOR,
        ROK,
        COUNT //count always goes at end
    } ;
}
