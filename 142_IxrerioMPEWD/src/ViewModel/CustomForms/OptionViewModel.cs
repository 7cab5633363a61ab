/*
 * Adapts one form answer option for binding by reading and writing its selection and its free
 * "other" text on the wrapped answer. Each accepted change to Selected or OtherText first runs the
 * ExpressionResultChanged callback and then the SaveXml callback, both through
 * SysAction.RunAction. Both callbacks are public fields that the owner assigns.
 */
using System;
using Core.Sys;
using Core.Sys.Windows.MVVM;
using Ixrerio.Data.CustomForms;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    /// <summary> Wrapper for <see cref = "FormAnswer" /> </summary>
    public class OptionViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        public string QuestionId {get; set;}

        private bool _isReadOnlyStatus;
        private readonly FormAnswer _answer;
        
        /// <summary>
        /// Assigned by the owner and run after every accepted change to the selection or the other
        /// text.
        /// </summary>
        public Action ExpressionResultChanged;
        public Action SaveXml;

        public OptionViewModel(FormAnswer answer)
        {
            _answer = answer;
        }

        public bool IsEditingAllowed
        {
            get { return !_isReadOnlyStatus; }
            set
            {
                if (_isReadOnlyStatus != value)
                {
                    _isReadOnlyStatus = value;
                    OnChange(()=>IsEditingAllowed);
                }
            }
        }

        public bool Selected
        {
            get => _answer.Selected;
            set
            {
                // The write goes through when either the raw or the effective selection differs
                // from the new value, even if the other one already matches.
                if (_answer.RawSelected != value || _answer.Selected != value)
                {
                    _answer.Selected = value;
                    SysAction.RunAction(ExpressionResultChanged);
                    OnSaveXml();
                    OnChange(()=>Selected);
                    OnChange(()=>SelectedAndEditable);
                }
            }
        }

        public bool SelectedAndEditable
        {
            get
            {
                // False whenever editing is not allowed; otherwise the answer's current selection.
                if (!IsEditingAllowed)
                    return IsEditingAllowed;

                return _answer.Selected;
            }
        }

        public string Text
        {
            get
            {
                // A normal option shows its stored answer. The "other" option shows a fixed
                // resource label instead, and its typed text is available through OtherText.
                if (!_answer.Other)
                    return _answer.Answer;
                return Jalterel.Core.ResourceStrings.Data.RS.OTHER1;
            }
        }

        public string OtherText
        {
            get
            {
                if (!_answer.Other)
                    return string.Empty;
                return _answer.Answer;
            }
            set
            {
                // Writes to a non-other option are ignored, so no callbacks run for them.
                if (!_answer.Other)
                    return;

                _answer.Answer = value;
                SysAction.RunAction(ExpressionResultChanged);
                OnSaveXml();
            }
        }

        public string Value { get { return _answer.Value; } }
        public bool IsOther { get { return _answer.Other; } }
        /// <summary>
        /// True when the answer's AnswerChanged has at least one subscriber.
        /// </summary>
        public bool HasListeners { get { return _answer.AnswerChanged != null; } }
        public bool IsNoSelection { get { return _answer.IsNoSelection; } }

        private void OnSaveXml()
        {
            SysAction.RunAction(SaveXml);
        }
    }
}
