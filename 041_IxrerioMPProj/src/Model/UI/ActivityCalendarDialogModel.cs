/*
 * Carries the state object and a flag for the activity calendar dialog; the constructor sets both,
 * and they are only read afterwards.
 */
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.UI {
    public class ActivityCalendarDialogModel : IModel {
        private IXm8State _xm8State;
        public bool IsGaltavex { get; private set; }

        [NotNull]
        public IXm8State Xm8State {
            get { return _xm8State; }
        }

        public ActivityCalendarDialogModel([NotNull] IXm8State xm8State, bool isGaltavex) {
            _xm8State = xm8State;
            IsGaltavex = isGaltavex;
        }
    }
}
