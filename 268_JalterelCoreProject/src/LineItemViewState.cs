/*
 * Line item panel modes: LineItem, QuickEntry or Summary; LineItem is zero.
 */
namespace Jalterel.Core.Project
{
    public enum LineItemViewState
    {
        LineItem,

        QuickEntry,

        Summary
    }
}
