/*
 * Holds the shared state object passed in at construction and a busy flag for the schedules
 * manager; both are stored values with no logic behind them.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    public class SchedulesManagerModel : IModel
    {
        private IXm8State _xm8State;

        public IXm8State Xm8State
        {
            [NotNull]
            get { return _xm8State; }
            [NotNull]
            set { _xm8State = value; }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            [NotNull]
            get { return _isBusy; }
            [NotNull]
            set { _isBusy = value; }
        }

        public SchedulesManagerModel([NotNull] IXm8State state)
        {
            Xm8State = state;
        }
    }
}
