/*
 * Wraps a QUESTION element and builds one answer object per ANSWER child, passing each the
 * question's type, est path and load flag. The constructor then normalizes the answers. It
 * guarantees at least one ANSWER, fills empty date answers with the current time when autoFill is
 * set, and appends a blank answer to multi-answer checkbox questions that lack one. For select
 * types it also adds and preselects a "no selection" answer. Question text is kept with escaped
 * newlines in the XML. BindingChanged is empty, so wiring a question's bindings has no visible
 * effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Forms.Old;
using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.Data.Forms.Xml
{
    public class XmlFormQuestion : XmlDataElement, IFormAnswerObserver, IFormQuestion
    {
        private string _estDataPath;
        private readonly Dictionary<int, IFormAnswer> _answers;
        private IGeneralDataProvider _generalDataProvider;

        public XmlFormQuestion(XElement element, Document estimateDocument, IGeneralDataProvider generalDataProvider, Func<TranslateEnum, string, string> translationHelper = null)
            : base(element, estimateDocument, translationHelper)
        {
            _generalDataProvider = generalDataProvider;
            // With at least one ANSWER always present, the Answers.Keys.Max() calls below never
            // run on an empty dictionary.
            if (_xElement.Element("ANSWER") == null)
            {
                _xElement.Add(new XElement("ANSWER"));
            }

            // Keys follow document order starting at 1; three ANSWER children get keys 1, 2 and 3.
            _answers = _xElement
                .Elements("ANSWER")
                .Select((elem, index) => (IFormAnswer)new XmlFormAnswer(elem, estimateDocument, Type, EstDataPath, LoadEstPathIntoForm, generalDataProvider, translationHelper) { Id = index + 1 })
                .ToDictionary(answer => answer.Id);

            // DateTime.Now is local time. Each answer's DateAnswer setter then converts it
            // according to the question type and est path.
            if (AutoFill && (Type == QuestionType.CLOSING_DATE || Type == QuestionType.EFFECTIVE_DATE || Type == QuestionType.Date))
            {
                foreach (var answer in Answers.Values)
                {
                    if (!answer.DateAnswer.HasValue)
                    {
                        answer.DateAnswer = DateTime.Now;
                    }
                }
            }

            // A checkbox question with several answers but no blank, non-"other" one gets a new
            // blank answer at the next key. For example, keys 1 and 2 gain key 3. Setting
            // hideNoSelection turns this off.
            if (!HideNoSelection && Answers.Count > 1 && Type == QuestionType.Checkbox)
            {
                var anyAnswerHasNoSelection = Answers.Values.Any(answer => string.IsNullOrWhiteSpace(answer.Answer) && !answer.Other);
                if (!anyAnswerHasNoSelection)
                {
                    var newIndex = Answers.Keys.Max() + 1;
                    AddNewAnswer(newIndex);
                }
            }

            if (Type == QuestionType.SELECTONE || Type == QuestionType.Select)
            {
                InitQuestionsWithNoSelectionOptions();
            }

            InitializeBindings();
        }

        int IFormQuestion.Id { get { return Id; } set { Id = value; } }

        bool IFormQuestion.Show { get { return Show; } }

        public string QuestionText
        {
            get { return SubstituteNewlineForDisplay(_xElement.GetAttributeValue("text")); }
            // If a translation exists, the text is translated before it is stored. Real newlines
            // are stored as a backslash followed by n, which the getter turns back into newlines.
            set
            {
                var displayText = value;
                if (HasTranslation())
                {
                    displayText = GetTranslation(displayText);
                }
                _xElement.SetAttributeValue("text", EscapeNewlineForStorage(displayText));
            }
        }

        public QuestionType Type
        {
            get
            {
                var typeAttribute = _xElement.Attribute("type");
                if (typeAttribute == null) return QuestionType.UNKNOWN;

                QuestionType type;
                // The type name is matched without regard to case. A missing or unrecognized
                // attribute gives UNKNOWN.
                return Enum.TryParse(typeAttribute.Value, true, out type) ? type : QuestionType.UNKNOWN;
            }
            set { _xElement.SetAttributeValue("type", value.ToString()); }
        }

        public bool LoadEstPathIntoForm { get { return _xElement.GetAttributeValue<bool>("loadEstPathInForm"); } }

        public bool UseRowLayout
        {
            get
            {
                var val = _xElement.GetNullableAttributeValue<bool>("useRowLayout");
                return val.HasValue && val.Value;
            }
        }

        public bool AllowOther { get { return _xElement.GetAttributeValue<bool>("allowOther"); } }

        public bool HideNoSelection
        {
            get
            {
                // A missing or empty attribute reads as false without a bool parse.
                if (string.IsNullOrEmpty(_xElement.GetAttributeValue("hideNoSelection")))
                    return false;
                return _xElement.GetAttributeValue<bool>("hideNoSelection");
            }
        }

        public string EstDataPath
        {
            // The path is read once and cached, so later changes to the "estPath" attribute are
            // not seen here.
            get { return _estDataPath ?? (_estDataPath = _xElement.GetAttributeValue("estPath")); }
        }

        private bool AutoFill
        {
            get
            {
                if (string.IsNullOrEmpty(_xElement.GetAttributeValue("autoFill")))
                    return false;
                return _xElement.GetAttributeValue<bool>("autoFill");
            }
        }

        public Dictionary<int, IFormAnswer> Answers { get { return _answers; } }

        public string ImageFolderName { get { return _xElement.GetAttributeValue("imageFolderName"); } }

        /// <summary>
        /// The image group is looked up in the estimate document by the "imageFolderName"
        /// attribute, and its id is returned.
        /// </summary>
        public string ImageFolderId { get { return EstPathInterface.GetValueFromDoc(EstimateDocument, "USER_DEF_IMG_GRP.USER_DEF_IMG_GRP!name=" + ImageFolderName + ".@id"); } }

        public IFormAnswer AddNewAnswer(int key)
        {
            var answerElement = new XElement("ANSWER");
            var answer = new XmlFormAnswer(answerElement, _estimateDocument, Type, EstDataPath, LoadEstPathIntoForm, _generalDataProvider, TranslationHelper) { Id = key };
            // A duplicate key makes Dictionary.Add throw before the element is added to the XML,
            // so the dictionary and the XML stay in step.
            Answers.Add(key, answer);

            _xElement.Add(answerElement);
            return answer;
        }

        public void ClearAnswers()
        {
            // RemoveNodes removes every child node of the question, not only the ANSWER elements.
            _xElement.RemoveNodes();
            Answers.Clear();
        }

        /// <summary>
        /// If no answer is marked as no-selection, one is appended at the highest key plus one.
        /// Then, if nothing is selected, the answer at BoolNoSelectionIndex is selected. For
        /// example, answers 1 to 3 gain answer 4, which becomes selected.
        /// </summary>
        private void InitQuestionsWithNoSelectionOptions()
        {
            if (Type != QuestionType.SELECTONE && Type != QuestionType.Select || HideNoSelection)
                return;

            var anyAnswerHasNoSelection = Answers.Any(answerKvPair => answerKvPair.Value.IsNoSelection);
            if (!anyAnswerHasNoSelection)
            {
                var newIndex = Answers.Keys.Max() + 1;
                AddNoSelectionBoolAnswer(newIndex);
            }

            var anyAnswerSelected = Answers.Any(answerKvPair => answerKvPair.Value.Selected);
            if (!anyAnswerSelected && Answers.ContainsKey(BoolNoSelectionIndex))
            {
                Answers[BoolNoSelectionIndex].Selected = true;
            }
        }

        /// <summary>
        /// This is the highest answer key for select types and -1 for all others.
        /// </summary>
        internal int BoolNoSelectionIndex { get { return (Type != QuestionType.SELECTONE && Type != QuestionType.Select) ? -1 : Answers.Keys.Max(); } }

        private void AddNoSelectionBoolAnswer(int index)
        {
            if (Answers.ContainsKey(index)) return;

            AddNewAnswer(index);
            if (Answers.ContainsKey(index))
            {
                // The text is set before the flag. Setting the text goes through the Answer
                // setter, which may raise AnswerChanged.
                Answers[index].Answer = RS.NO_SELECTION;
                Answers[index].IsNoSelection = true;
            }
        }

        private static string SubstituteNewlineForDisplay(string text)
        {
            return text.Replace(@"\n", "\n");
        }

        private static string EscapeNewlineForStorage(string text)
        {
            return text.Replace("\n", @"\n");
        }

        public override void CleanUp()
        {
            base.CleanUp();

            foreach (var answer in Answers.Values)
            {
                ((XmlFormAnswer)answer).CleanUp();
            }
        }

        /// <summary>
        /// Counts the images whose filter id matches the id of the group named by imageFolderName.
        /// </summary>
        public int GetImageCount()
        {
            return XmlFormHelper.GetImageCount(EstimateDocument, ImageFolderId);
        }

        public void BindingChanged(int id, string answer)
        { }
    }
}
