/*
 * Three item percent override levels with explicit values 0, 1 and 2.
 */
namespace Ixrerio.Data
{
    public enum ItemPercentOverrideLevel
    {
        None = 0,
        All = 1,
        NonFilteredOnly = 2
    }
}
