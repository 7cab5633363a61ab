/*
 * Holds plain read/write state for a dialog-style model: the shared state object, an optional
 * phase items document, the selected phase string, a result flag and a window title. No member
 * runs any logic.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    public class SchedulePhaseSLManagerModel : IModel
    {
        private IXm8State _xm8State;
        private SimpleItemsDoc _phaseDoc;
        private string _selectedPhase;
        /// <summary>
        /// DialogResult stays false until something sets it.
        /// </summary>
        private bool _dialogResult;
        /// <summary>
        /// Neither constructor sets WindowTitle, so it stays null until assigned.
        /// </summary>
        private string _windowTitle;

        public SchedulePhaseSLManagerModel([NotNull] string selectedPhase, [NotNull] IXm8State xm8State)
        {
            Xm8State = xm8State;
            SelectedPhase = selectedPhase;
        }
        /// <summary>
        /// Chains to the two-argument constructor so Xm8State and SelectedPhase are set first, then
        /// adds the phase document; with the shorter constructor PhaseDoc stays null.
        /// </summary>
        public SchedulePhaseSLManagerModel([NotNull] string selectedPhase, [NotNull] IXm8State xm8State, [NotNull] SimpleItemsDoc phaseDoc) : this(selectedPhase, xm8State)
        {
            PhaseDoc = phaseDoc;
        }

        public IXm8State Xm8State
        {
            [NotNull] get { return _xm8State; }
            [NotNull] set { _xm8State = value; }
        }

        public SimpleItemsDoc PhaseDoc
        {
            [NotNull] get { return _phaseDoc; }
            [NotNull] set { _phaseDoc = value; }
        }

        public string SelectedPhase
        {
            [NotNull] get { return _selectedPhase; }
            [NotNull] set { _selectedPhase = value; }
        }

        public bool DialogResult
        {
            [NotNull] get { return _dialogResult; }
            [NotNull] set { _dialogResult = value; }
        }

        public string WindowTitle
        {
            [NotNull] get { return _windowTitle; }
            [NotNull] set { _windowTitle = value; }
        }
    }
}
