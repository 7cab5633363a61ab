/*
 * Four environment kinds, Test through Prod, numbered 0 to 3 in declaration order.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public enum EnvironmentType
    {
        Test,
        Beta,
        Staging,
        Prod
    }
}
