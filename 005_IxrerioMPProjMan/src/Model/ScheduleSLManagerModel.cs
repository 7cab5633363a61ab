/*
 * Carries the shared state object given at construction and a busy flag, both plain read/write
 * properties with no logic.
 */
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    public class ScheduleSLManagerModel : IModel
    {
        public ScheduleSLManagerModel([NotNull]IXm8State state)
        {
            Xm8State = state;
        }

        [NotNull]
        public IXm8State Xm8State { get; set; }

        [NotNull]
        public bool IsBusy { get; set; }

    }
}
