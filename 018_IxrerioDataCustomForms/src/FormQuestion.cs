/*
 * Wraps one QUESTION XML element and its ANSWER children as a form question. Its settings are read
 * from the element's attributes on each access, except the cached estimate path, so the XML stays
 * the store that gets saved. The constructor makes sure there is at least one ANSWER and builds a
 * FormAnswer for each, keyed by position. It then autofills empty dates, adds a blank entry to
 * multi-answer selects and a no-selection entry to bool and radio questions, and parses bindings
 * last. AddNewAnswer keeps the dictionary and the XML in step, and CleanUp passes down to every
 * answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.CustomForms
{
    public partial class FormQuestion : XmlDataElement, IFormAnswerObserver
    {
        /// <summary>
        /// Keyed by 1-based answer id; each key maps to a FormAnswer over one ANSWER child of this
        /// element.
        /// </summary>
        public readonly Dictionary<int, FormAnswer> Answers;
        /// <summary>
        /// Lazily filled cache for EstDataPath; see that property.
        /// </summary>
        private string _estDataPath;
        /// <summary>
        /// Kept so answers added after construction get the same core state as the initial ones.
        /// </summary>
        private ICoreState _iCoreState;

        public FormQuestion(XElement element, Document estimateDocument, ICoreState coreState,
            Func<TranslateEnum, string, string> translationHelper = null)
            : base(element, estimateDocument, translationHelper)
        {
            _iCoreState = coreState;
            // Guarantees Answers is never empty here, so the later Answers.Keys.Max() calls do not
            // throw on an empty sequence.
            if (_xElement.Element("ANSWER") == null)
            {
                _xElement.Add(new XElement("ANSWER"));
            }
            // Ids come from document position, not from any stored attribute: three ANSWER
            // children get keys 1, 2 and 3.
            Answers = _xElement.Elements("ANSWER").Select((elem, index) => new FormAnswer(elem, estimateDocument, Type, EstDataPath, LoadEstPathIntoForm, coreState, translationHelper) { Id = index + 1 })
                .ToDictionary(answer => answer.Id);
            
            if (AutoFill)
            {
                if (Type == QuestionType.Date || Type == QuestionType.DateTime || Type == QuestionType.DateMonth)
                {
                    foreach (var answer in Answers.Values)
                    {
                        // Only empty dates are filled with the local current time; dates already
                        // stored are kept.
                        if (answer.DateAnswer == null)
                        {
                            answer.DateAnswer = DateTime.Now;
                        }
                    }
                }
            }

            //Add dummy item for selection when there is more than one answer
            if (!HideNoSelection && Answers.Count > 1 && Type == QuestionType.Select)
            {
                // Skips the dummy when a blank, non-Other answer already exists, so a question
                // saved with its dummy does not gain a second one when loaded again; with keys 1
                // to 3 a new dummy gets key 4.
                if (!Answers.Values.Any(answer => string.IsNullOrWhiteSpace(answer.Answer) && answer.Other == false))
                {
                    AddNewAnswer(Answers.Keys.Max() + 1);
                }
            }

            if (Type == QuestionType.Bool || Type == QuestionType.RadioButtonSingleSelect)
            {
                InitQuestionsWithNoSelectionOptions();
            }

            // Runs after the answers are built; reads the bindings attribute into Bindings, which
            // Show needs before it is called.
            InitializeBindings();
        }
       
        public string QuestionText
        {
            get
            {
                // Stored text holds the two-character sequence backslash-n, which is turned back
                // into a real line break here; a missing attribute reads as an empty string.
                return SubstituteNewlineForDisplay(_xElement.GetAttributeValue("text"));
            }
            set
            {
                var text = value;

                // The value is translated before storage when the element's translate attribute is
                // positive; a line break is then stored as backslash-n.
                if (HasTranslation())
                {
                    text = GetTranslation(text);
                }
                
                _xElement.SetAttributeValue("text", EscapeNewlineForStorage(text)); 
            }
        }

        public QuestionType Type
        {
            get
            {
                // A missing or unparsable type attribute falls back to String; parsing ignores
                // case, so "date" yields Date.
                var type = _xElement.Attribute("type");
                if (type == null)
                {
                    return QuestionType.String;
                }

                QuestionType questionType;
                return Enum.TryParse(type.Value, true, out questionType) ? questionType : QuestionType.String;
            }
            set
            {
                _xElement.SetAttributeValue("type", value.ToString());
            }
        }

        public bool LoadEstPathIntoForm
        {
            get { return _xElement.GetAttributeValue<bool>("loadEstPathInForm"); }
        }

        public bool UseRowLayout
        {
            get
            {
                // Missing, blank or unparsable values all give false.
                var layout = _xElement.GetNullableAttributeValue<bool>("useRowLayout");
                return (layout != null && layout.Value);
            }
        }

        public bool PrintOnlySelectedAnswers
        {
            get
            {
                return _xElement.GetAttributeValue<bool>("printOnlySelectedAnswers");
            }
        }

        public bool AllowOther
        {
            get
            {
                return _xElement.GetAttributeValue<bool>("allowOther");
            }
        }

        public bool HideNoSelection
        {
            get
            {
                // An empty attribute counts as false; otherwise the value must convert to true.
                return !string.IsNullOrEmpty(_xElement.GetAttributeValue("hideNoSelection")) && _xElement.GetAttributeValue<bool>("hideNoSelection");
            }
        }

        public string EstDataPath
        {
            get
            {
                // Read once and cached; later changes to the estPath attribute are not seen by
                // this property. A missing attribute caches an empty string.
                return _estDataPath ?? (_estDataPath = _xElement.GetAttributeValue("estPath"));
            }
        }

        private bool AutoFill
        {
            get
            {
                return !string.IsNullOrEmpty(_xElement.GetAttributeValue("autoFill")) && _xElement.GetAttributeValue<bool>("autoFill");
            }
        }

        public string ImageFolderName
        {
            get
            {
                return _xElement.GetAttributeValue("imageFolderName");
            }
        }

        public string ImageFolderId
        {
            get
            {
                // ImageFolderName is inserted into a query path that is resolved against the
                // estimate document.
                string queryString = string.Format("USER_DEF_IMG_GRP.USER_DEF_IMG_GRP!name={0}.@id", ImageFolderName);
                return EstPathInterface.GetValueFromDoc(EstimateDocument, queryString, QuestionType.String, false);
            }
        }

        /// <summary>
        /// The key must be unused: Dictionary.Add throws on a duplicate before the XML is touched,
        /// so a failure leaves the element unchanged.
        /// </summary>
        public FormAnswer AddNewAnswer(int key)
        {
            var xElement = new XElement("ANSWER");
            var answer = new FormAnswer(xElement, _estimateDocument, Type, EstDataPath, LoadEstPathIntoForm, _iCoreState, TranslationHelper)
                {
                    Id = key
                };

            Answers.Add(key, answer);
            // New answers go after the existing ANSWER children, matching their increasing keys.
            _xElement.Add(xElement);

            return answer;
        }

        public void ClearAnswers()
        {
            // Removes every child node of the question, not only ANSWER elements, but keeps its
            // attributes. Afterwards Answers is empty, so add an answer before anything calls
            // Answers.Keys.Max(), such as BoolNoSelectionIndex.
            _xElement.RemoveNodes();
            Answers.Clear();
        }

        private void InitQuestionsWithNoSelectionOptions()
        {
            // The type check repeats the constructor's, so calls from elsewhere are safe to make.
            if ((Type != QuestionType.Bool && Type != QuestionType.RadioButtonSingleSelect) || HideNoSelection)
            {
                return;
            }

            // Example: a Bool with Yes (1) and No (2) and no flagged entry gets a no-selection
            // answer at key 3.
            if (!Answers.Any(answerKvPair => answerKvPair.Value.IsNoSelection))
            {
                int boolNoSelectionIndex = Answers.Keys.Max() + 1;
                AddNoSelectionBoolAnswer(boolNoSelectionIndex);
            }

            // When nothing is selected, the highest-key answer is selected, which is the
            // no-selection entry added just above.
            if (!Answers.Any(answerKvPair => answerKvPair.Value.Selected) && Answers.ContainsKey(BoolNoSelectionIndex))
            {
                Answers[BoolNoSelectionIndex].Selected = true;
            }
        }

        /// <summary>
        /// The highest answer key for Bool and radio questions, where the no-selection entry is
        /// appended last; -1 for other types.
        /// </summary>
        internal int BoolNoSelectionIndex
        {
            get
            {
                if (Type != QuestionType.Bool && Type != QuestionType.RadioButtonSingleSelect)
                {
                    return -1;
                }
                return Answers.Keys.Max();
            }
        }

        private void AddNoSelectionBoolAnswer(int index)
        {
            if (Answers.ContainsKey(index))
            {
                return;
            }

            AddNewAnswer(index);
            if (Answers.ContainsKey(index))
            {
                // Display text comes from the NO_SELECTION resource; the flag is what
                // InitQuestionsWithNoSelectionOptions checks on later loads.
                Answers[index].Answer = RS.NO_SELECTION;
                Answers[index].IsNoSelection = true;
            }
        }

        private static string SubstituteNewlineForDisplay(string text)
        {
            return text.Replace("\\n", "\n");
        }

        private static string EscapeNewlineForStorage(string text)
        {
            return text.Replace("\n", "\\n");
        }
       
        public override void CleanUp()
        {
            base.CleanUp();
            // Base cleanup drops the translation helper first; each answer then cleans up its own
            // state.
            foreach (var answer in Answers.Values)
            {
                answer.CleanUp();
            }
        }

        public int GetImageCount()
        {
            Element estimateElement = EstPathInterface.GetElementFromDoc(EstimateDocument, "IMAGES");

            // Walks the IMAGES children of the estimate through sibling links.
            var automaticEstimateImages = estimateElement.FirstChild;
            int imageCount = 0;

            var imageFolderId = ImageFolderId;
            // With no folder id found, the count stays 0 without walking the images.
            if (!string.IsNullOrEmpty(imageFolderId)) // a filter ID value exists for the ImageFolderName
            {
                while (automaticEstimateImages != null)
                {
                    // Matches on filterID, ignoring case.
                    if (automaticEstimateImages.GetStringAttribute(XMLTagStrings.GetTag("filterID")).Equals(imageFolderId, StringComparison.InvariantCultureIgnoreCase))
                    {
                        imageCount++;
                    }

                    automaticEstimateImages = automaticEstimateImages.NextSib;
                }
            }

            return imageCount;
        }

        /// <summary>
        /// The question ignores binding-change notifications from its answers; the empty body meets
        /// IFormAnswerObserver.
        /// </summary>
        public void BindingChanged(int id, string answer)
        {
        }
    }
}
