/*
 * Backs the add/edit dialog for a unit of measure. It holds the code and description in display
 * form and converts them to stored form on demand through the translator. The constructor picks
 * Add mode when the display code is empty and Edit mode otherwise, locking fields and hiding OK as
 * needed. IsMeasureValid is the validation step: in Add mode it writes the unit through
 * AddItemIfNotExistAsync and reports the outcome through its callback, while in Edit mode it
 * accepts at once.
 */
using System;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Interface.ITables;
using Core.MP.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.CovLoss.Model
{
    public class UnitOfMeasureFormModel : IModel
    {
        #region public enum State

        public enum State { Add, Edit }

        #endregion

        #region Delegates & Events

        /// <summary>
        /// The focus and select-all hooks are set by the view and invoked with ?., so unset ones
        /// are skipped.
        /// </summary>
        public delegate void DescriptionFocus();
        public DescriptionFocus GiveDescriptionFocus;

        public delegate void CodeFocus();
        public CodeFocus GiveCodeFocus;

        public delegate void DescriptionSelectAll();
        public DescriptionSelectAll SelectAllDescription;

        public delegate void CodeSelectAll();
        public CodeSelectAll SelectAllCode;

        #endregion

        #region Private Fields

        private bool _codeReadOnly;
        private bool _descReadOnly;
        private ILists _pEstDataListTable;
        private bool _rOnly;
        private State _state;
        private bool _okBtnVisible;

        #endregion

        #region IPresentableModel Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// realCode and realDesc arrive in stored form, but only their display form is kept. rOnly
        /// first makes both fields read-only, and SetState then adjusts this for Edit mode.
        /// </summary>
        public UnitOfMeasureFormModel(ILists listsTable, [NotNull] string realCode, [NotNull] string realDesc, [NotNull] bool rOnly, [NotNull] IXm8State xm8State)
        {
            Xm8State = xm8State;
            _pEstDataListTable = listsTable;
            _rOnly = rOnly;
            // Assigned through the fields, so no PropertyChanged fires during construction.
            _codeReadOnly = _rOnly;
            _descReadOnly = _rOnly;
            DispCode = Xm8State.Translator.UnitCodeToDisplay(realCode);
            DispDescription = Xm8State.Translator.UnitDescToDisplay(realCode, realDesc);

            InitializeProperties();
            SetState();
        }

        #endregion

        #region Private Methods

        private void InitializeProperties()
        {
            Title = RS.EWD2_UNIT_OF_MEASURE;
            CodeLabel = RS.WO_UI_NOTE_CODE_LBL;
            DescriptionLabel = RS.FILTER_DESC;
            CancelButtonText = RS.GENERIC_CANCEL_BUTTON;
            OKButtonText = RS.GENERIC_OK_BUTTON;
            OkBtnVisible = true;
        }

        /// <summary>
        /// An empty display code means Add, with the fields left at the rOnly setting. Otherwise
        /// the mode is Edit: the code is always locked, and a read-only form also locks the
        /// description and hides OK.
        /// </summary>
        private void SetState()
        {
            if (string.IsNullOrEmpty(DispCode))
            {
                _state = State.Add;
                return;
            }

            _state = State.Edit;
            CodeReadOnly = true;
           
            if (_rOnly)
            {
                DescReadOnly = true;
                OkBtnVisible = false;
            }
        }

        #endregion

        #region Models Calls

        /// <summary>
        /// Reports through a callback rather than a return value because the Add path completes
        /// asynchronously. Example: an empty DispCode fails at once with RS.EWD2_EMPTY_UNIT_CODE
        /// and focuses the code field. A duplicate code fails with the code focused and selected.
        /// Success sets DialogAccepted and passes an empty reason.
        /// </summary>
        internal void IsMeasureValid(Action<bool, string> wasValidOnComplete)
        {
            string invalidReason;

            if (string.IsNullOrEmpty(DispCode))
            {
                invalidReason = RS.EWD2_EMPTY_UNIT_CODE;
                //Default error handling and focus setting when user enters invalid unit of measure
                GiveCodeFocus?.Invoke();

                DialogAccepted = false;
                wasValidOnComplete(false, invalidReason);
                return;
            }
            if (_state == State.Add)
                _pEstDataListTable.AddItemIfNotExistAsync(ListsType.Units, RealCode, RealDesc, AddResults =>
                {
                    switch (AddResults)
                    {
                        case ListsAddResults.AlreadyExists:
                            invalidReason = RS.EWD2_UNIT_CODE_EXISTS(RealCode);

                            GiveCodeFocus?.Invoke();
                            SelectAllCode?.Invoke();

                            DialogAccepted = false;
                            wasValidOnComplete(false, invalidReason);
                            break;
                        // DialogAccepted is not changed here and no view hook is called.
                        case ListsAddResults.AddError:
                            invalidReason = "Database Error, shouldn't get here";
                            wasValidOnComplete(false, invalidReason);
                            break;
                        case ListsAddResults.Success:
                            DialogAccepted = true;
                            wasValidOnComplete(true, string.Empty);
                            break;
                    }
                });
            else
            {
                // Edit mode writes nothing to the lists table here; it only accepts.
                DialogAccepted = true;
                wasValidOnComplete(true, string.Empty);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting this also raises a change for CodeEnabled.
        /// </summary>
        public bool CodeReadOnly
        {
            get { return _codeReadOnly; }
            set
            {
                _codeReadOnly = value;
                OnChange("CodeReadOnly");
                OnChange("CodeEnabled");
            }
        }

        /// <summary>
        /// Plain auto-property, so DispCode and DispDescription raise no PropertyChanged.
        /// </summary>
        public string DispCode { get; set; }

        public bool DescReadOnly
        {
            get { return _descReadOnly; }
            set
            {
                _descReadOnly = value;
                OnChange("DescReadOnly");
            }
        }

        public string DispDescription { get; set; }

        public bool DialogAccepted { get; internal set; }

        public IXm8State Xm8State { get; private set; }

        // NOTE: Until we move to an MP app, we should never have set logic
        // for RealCode and RealDesc because CM uses display strings
        // as the real (saved) strings. 
        //
        // However, when we go to an MP app, it would be desirable to get rid of
        // all displayChar usage and do it just once in the DB I/O and XML I/O.
        // See CM notes for more detail. Then setters would be allowed.
        public string RealCode
        {
            // Recomputed on each read, so it always reflects the current DispCode.
            get
            {
                string displayUnitCode = Xm8State.Translator.UnitCodeFromDisplay(DispCode);
                return displayUnitCode;
            }
        }

        public string RealDesc
        {
            get
            {
                // The description conversion needs the stored code, so RealDesc also depends on
                // DispCode.
                string realCode = RealCode;

                return Xm8State.Translator.UnitDescFromDisplay(realCode, DispDescription);
            }
        }

        internal bool OkBtnVisible
        {
            get { return _okBtnVisible; }
            set
            {
                _okBtnVisible = value;
                OnChange("OkBtnVisible");
            }
        }


        internal string Title { get; set; }

        internal string CodeLabel { get; set; }

        internal string DescriptionLabel { get; set; }

        internal string OKButtonText { get; set; }

        internal string CancelButtonText { get; set; }


        #endregion

        #region Private Methods

        private void OnChange(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// When a code exists, focus goes to the description and its text is selected; with an
        /// empty code nothing happens.
        /// </summary>
        public void PresenterAttached()
        {
            if (RealCode.Length <= 0) return;

            GiveDescriptionFocus?.Invoke();
            SelectAllDescription?.Invoke();
        }

        #endregion
    }
}
