/*
 * Three modes that set whether a spinner may show a deselected option.
 */
namespace Ixdalor.Helpers.States
{
    public enum SpinnerSelectionState
    {
        AlwaysHasSelection,
        AlwaysHasDeselectedOption,
        HasInitialDeselectedOption,
    }
}
