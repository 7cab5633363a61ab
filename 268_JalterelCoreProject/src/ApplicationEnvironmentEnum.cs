/*
 * Environments; Unknown is -1, so an unassigned value means Prod.
 */
namespace Jalterel.Core.Project
{
    public enum ApplicationEnvironmentEnum
    {
        Unknown = -1,
        Prod = 0,
        Stage = 1,
        Beta = 2,
        Test = 3,
        Dev = 4
    }
}
