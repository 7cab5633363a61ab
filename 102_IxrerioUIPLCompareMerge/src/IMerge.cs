/*
 * Declares a contract whose Save operation reports success as a bool.
 */
namespace Ixrerio.UI.PLCompareMerge
{
    interface IMerge
    {
       bool Save();
    }
}
