/*
 * Wraps one quality review question for a form. The constructor looks up the question and option
 * texts for the given culture, builds five fixed option slots and preselects the stored answer.
 * Changing the selected option or the comments runs the ValidateQuestions callback, then raises
 * PropertyChanged for binding. IsQuestionValid checks the current selection and any required
 * comment, and sets the error flag and text the view shows. GroupNameTag, QuestionNum and
 * ValidateQuestions are not set here and are left for the owner to assign.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    public class QuestionTemplateClass : INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        /// <summary>
        /// Callback run on each SelectedOption or CommentsText change. Being a public field, it can
        /// only be assigned after the constructor returns, so it is still unassigned while the
        /// constructor preselects the stored answer.
        /// </summary>
        public Action ValidateQuestions;

        private readonly string _culture;

        private QrDataQuestionDoc _questionDoc;
        private QrRulesDoc _qrRulesDoc;

        private string _groupNameTag;
        /// <summary>
        /// Starts as a None placeholder rather than null, so an unanswered question fails the None
        /// check in IsQuestionValid.
        /// </summary>
        private OptionTemplateClass _selectedOption = new OptionTemplateClass {OptionType = QRQuestionSelection.None};
        private string _commentsText;
        private bool _radioButtonErrorIsVisible;
        private string _radioButtonErrorText;

        public QuestionTemplateClass(string culture, QrDataQuestionDoc questionDoc, QrRulesDoc qrRulesDoc, bool includeComments)
        {
            _culture = culture;
            _questionDoc = questionDoc;
            _qrRulesDoc = qrRulesDoc;
            CommentsVisibility = includeComments;
            LoadAllQuestionInformation();
        }

        private void LoadAllQuestionInformation()
        {
            // Texts come from the rules document's reference tables, keyed by the stored codes and
            // the culture.
            QuestionText = _qrRulesDoc.QrQuestionRefs.GetQuestionDesc(_questionDoc.Description, _culture);
            QuestionId = _questionDoc.ID;

            // Slots are added in Opt1 to Opt5 order, and SetOptionValue relies on that order to
            // map an answer to its index.
            RadioButtonOptions = new ObservableCollection<OptionTemplateClass>();

            // The first option is always shown; options 2 to 5 are shown only when their code
            // string is non-empty.
            var option1 = new OptionTemplateClass {OptionText = _qrRulesDoc.QrOptionRefs.GetOptionDesc(_questionDoc.Opt1, _culture), OptionVisibility = true, OptionType = QRQuestionSelection.Opt1};
            RadioButtonOptions.Add(option1);

            var option2 = new OptionTemplateClass {OptionText = _qrRulesDoc.QrOptionRefs.GetOptionDesc(_questionDoc.Opt2, _culture), OptionVisibility = _questionDoc.Opt2.Length > 0, OptionType = QRQuestionSelection.Opt2};
            RadioButtonOptions.Add(option2);

            var option3 = new OptionTemplateClass {OptionText = _qrRulesDoc.QrOptionRefs.GetOptionDesc(_questionDoc.Opt3, _culture), OptionVisibility = _questionDoc.Opt3.Length > 0, OptionType = QRQuestionSelection.Opt3};
            RadioButtonOptions.Add(option3);

            var option4 = new OptionTemplateClass {OptionText = _qrRulesDoc.QrOptionRefs.GetOptionDesc(_questionDoc.Opt4, _culture), OptionVisibility = _questionDoc.Opt4.Length > 0, OptionType = QRQuestionSelection.Opt4};
            RadioButtonOptions.Add(option4);

            var option5 = new OptionTemplateClass {OptionText = _qrRulesDoc.QrOptionRefs.GetOptionDesc(_questionDoc.Opt5, _culture), OptionVisibility = _questionDoc.Opt5.Length > 0, OptionType = QRQuestionSelection.Opt5};
            RadioButtonOptions.Add(option5);

            // This must run last, because SetOptionValue indexes into the list just built.
            SetOptionValue(_questionDoc.Answer);
        }

        #region Public Methods

        public string GroupNameTag
        {
            get { return _groupNameTag; }
            set
            {
                _groupNameTag = value;
                OnChange("GroupNameTag");
            }
        }

        public int QuestionId { get; set; }

        public int QuestionNum { get; set; }

        public string QuestionNumString
        {
            // For example, a QuestionNum of 3 displays as "3.".
            get { return QuestionNum + "."; }
        }

        public string QuestionText { get; private set; }

        public ObservableCollection<OptionTemplateClass> RadioButtonOptions { get; set; }

        public OptionTemplateClass SelectedOption
        {
            get { return _selectedOption; }
            set
            {
                // Null assignments are ignored, so the previous choice stays selected.
                if (value == null) return;
                _selectedOption = value;
                SysAction.RunAction(ValidateQuestions);
                OnChange("SelectedOption");
            }
        }

        public bool CommentsVisibility { get; private set; }

        public string CommentsText
        {
            get { return _commentsText; }
            set
            {
                _commentsText = value;
                SysAction.RunAction(ValidateQuestions);
                OnChange("CommentsText");
            }
        }

        public bool RadioButtonErrorIsVisible
        {
            get { return _radioButtonErrorIsVisible; }
            set
            {
                _radioButtonErrorIsVisible = value;
                OnChange("RadioButtonErrorIsVisible");
            }
        }

        public string RadioButtonErrorText
        {
            get { return _radioButtonErrorText; }
            set
            {
                _radioButtonErrorText = value;
                OnChange("RadioButtonErrorText");
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. No choice, or the None placeholder,
        /// gives the empty-input message. A chosen option whose comment is required by the question
        /// document, with CommentsText null or empty, gives the empty-note message. Each failure
        /// shows the error, and success hides it and clears its text.
        /// </summary>
        public bool IsQuestionValid()
        {
            if (SelectedOption == null)
            {
                RadioButtonErrorIsVisible = true;
                RadioButtonErrorText = RS.IDS_INPUT_STATUS_EMPTY;
                
                return false;
            }
            if (SelectedOption.OptionType == QRQuestionSelection.None)
            {
                RadioButtonErrorIsVisible = true;
                RadioButtonErrorText = RS.IDS_INPUT_STATUS_EMPTY;
                
                return false;
            }

            // Example: if Opt2 requires comments and Opt2 is chosen with CommentsText "", this
            // fails; choosing an option with no comment requirement passes.
            if (string.IsNullOrEmpty(CommentsText) && _questionDoc.IsOptCommentsRequired(SelectedOption.OptionType))
            {
                RadioButtonErrorIsVisible = true;
                RadioButtonErrorText = RS.NOTE_FIELD_IS_EMPTY;
                
                return false;
            }

            RadioButtonErrorIsVisible = false;
            RadioButtonErrorText = string.Empty;
            return true;
        }

        #endregion

        #region Private Methods

        private void SetOptionValue(QRQuestionSelection selection)
        {
            // None, or any other value, leaves the placeholder selection unchanged. Example: an
            // answer of Opt3 selects RadioButtonOptions[2].
            switch (selection)
            {
                case QRQuestionSelection.Opt1:
                    SelectedOption = RadioButtonOptions[0];
                    break;
                case QRQuestionSelection.Opt2:
                    SelectedOption = RadioButtonOptions[1];
                    break;
                case QRQuestionSelection.Opt3:
                    SelectedOption = RadioButtonOptions[2];
                    break;
                case QRQuestionSelection.Opt4:
                    SelectedOption = RadioButtonOptions[3];
                    break;
                case QRQuestionSelection.Opt5:
                    SelectedOption = RadioButtonOptions[4];
                    break;
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string propertyName)
        {
            // Copying the delegate to a local first avoids a race where the last subscriber
            // detaches between the null check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
