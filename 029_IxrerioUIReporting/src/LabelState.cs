/*
 * Internal two-value state enum with the members Open and Collapsed.
 */
namespace Ixrerio.UI.Reporting
{
    enum LabelState
    {
        Open,
        Collapsed
    }
}
