/*
 * Header state with a read-only list of state ids and a settable divider-line flag.
 */
using System.Collections.Generic;

namespace Ixdalor.Helpers.States
{
    public interface IHeaderState : IState
    {
        IList<string> StateIds { get; }
        bool HasDividerLine { get; set; }
    }
}
