/*
 * Holds one checklist question and its answer for a view, and reports each property change by
 * calling the PropertyChanged delegate with the property name. The Yes, No and N/A flags and
 * ShowNA all feed one answer string, Value: each of their setters stores the flag and then
 * rebuilds Value through ValueChanged. Initialize loads the question and an existing answer.
 * SetAnswer then turns that stored answer into either TextAnswer or one checked flag, and that
 * flag rewrites Value to the same text.
 */
using System;

using Core.Sys;

using Ixrerio.Busi;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// A pseudo question object for use in the checklist view. Contains all question data: question, type of input, whether or not to enable process buttons, etc.
    /// </summary>
    public class QuestionModel : IModel 
    {
        #region Change events
        /// <summary>
        /// The delegate of what to do when a property change occurs.
        /// </summary>
        /// <param name="propertyName">The string containing the name of the property.</param>
        internal delegate void OnPropertyChangedDelegate(string propertyName);

        /// <summary>
        /// The property change function that is called when a property change occurs.
        /// </summary>
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }
        #endregion

        #region EventHandler variables
        public EventHandler ChangesCanceled;
        public EventHandler DisplayHelp;
        #endregion

        #region Class variables & properties
        private object _tag;
        public int TabIndex
        {
            get { return _tabIndex; }
            set { _tabIndex = value; OnChange("TabIndex"); }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; OnChange("Tag"); }
        }

        private int _tabIndex;
        private int _questionNumber;
        private string _questionText;
        public string QuestionText
        {
            // A question with no text set reads as an empty string rather than null.
            get { return _questionText ?? ""; }
            set { _questionText = value; OnChange("QuestionText"); }
        }

        public int QuestionNum
        {
            get { return _questionNumber; }
            set { _questionNumber = value; OnChange("QuestionNum"); }
        }

        private bool _isTextAnswer;
        public bool IsTextAnswer
        {
            get { return _isTextAnswer; }
            set { _isTextAnswer = value; OnChange("IsTextAnswer"); }
        }

        private string _textAnswer;
        public string TextAnswer
        {
            get { return _textAnswer; }
            set { _textAnswer = value; OnChange("TextAnswer"); }
        }

        private bool _yesChecked;
        public bool YesChecked
        {
            get { return _yesChecked; }
            set
            {
                _yesChecked = value;
                ValueChanged();
                OnChange("YesChecked");
            }
        }

        private bool _noChecked;
        public bool NoChecked
        {
            get { return _noChecked; }
            set
            { 
                _noChecked = value;
                ValueChanged();
                OnChange("NoChecked");
            }
        }

        private bool _nAChecked;
        public bool NAChecked
        {
            get { return _nAChecked; }
            set
            { 
               _nAChecked = value;
               ValueChanged();
               OnChange("NAChecked");
            }
        }
        private bool _showNA;
        public bool ShowNA
        {
            get { return _showNA; }
            set
            { 
               _showNA = value;
               ValueChanged();
                OnChange("ShowNA");
            }
        }

        public string Value;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes the logic for a checklist question.
        /// </summary>
        public void Initialize(bool isTextAnswer, int questionNum, [NotNull]string questionText, [CanBeNull]string checklistAnswer, string profileCode)
        {
            _isTextAnswer = isTextAnswer;
            // N/A is hidden only for profile code "71", and profileCode must not be null because
            // Equals is called on it. Value is assigned after this line on purpose: the ShowNA
            // setter runs ValueChanged, which would reset Value to empty when no flag is checked.
            ShowNA = (!profileCode.Equals("71"));
            QuestionNum = questionNum;
            QuestionText = questionText;
            Value = checklistAnswer;
            SetAnswer();
        }
        #endregion

        #region CleanUp
        public void CleanUp()
        {
        }
        #endregion

        #region Set Property change methods
        private void SetAnswer()
        {
            if (_isTextAnswer)
            {
                // Text answers drop the "|Text=|" marker, so "|Text=|abc" shows as "abc", and a
                // null or empty answer shows as an empty string. The yes, no and N/A flags are
                // left untouched on this path.
                TextAnswer = (string.IsNullOrEmpty(Value)) ? string.Empty : Value.Replace("|Text=|", "");
                return;
            }

            if (string.IsNullOrEmpty(Value))
            {
                // The chained assignment sets each flag in turn, and each setter recomputes Value,
                // so it ends up empty once all three are false.
                YesChecked = NoChecked = NAChecked = false;
                return;
            }
           
            // An answer other than "Yes", "No" or "N/A" matches no case, so no flag changes and
            // Value keeps that text.
            switch (Value)
            {
                case "Yes":
                    YesChecked = true;
                    break;
                case "No":
                    NoChecked = true;
                    break;
                case "N/A":
                    NAChecked = true;
                    break;
            }
        }

        private void OnChange([NotNull]string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(propName);
        }

        private void ValueChanged()
        {
            // The order of checks sets the priority: with both YesChecked and NAChecked true, the
            // result is "Yes". NAChecked counts only while ShowNA is true, so a checked N/A with
            // ShowNA false gives an empty string.
            if (YesChecked)
            {
                Value = "Yes";
                return;
            }
            if (NoChecked)
            {
                Value = "No";
                return;
            }
            if (NAChecked && ShowNA)
            {
                Value = "N/A";
                return;
            }
            Value = string.Empty;
        }

        #endregion
    }
}
