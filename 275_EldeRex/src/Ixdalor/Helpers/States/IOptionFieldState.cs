/*
 * Typed field state with a settable option list, a spinner selection mode and deselected text.
 */
using System.Collections.Generic;

namespace Ixdalor.Helpers.States
{
    public interface IOptionFieldState<T> : IFieldState<T>
    {
        List<T> Options { get; set; }
        SpinnerSelectionState SelectionState { get; set; }
        string DeselectedText { get; set; }
    }
}
