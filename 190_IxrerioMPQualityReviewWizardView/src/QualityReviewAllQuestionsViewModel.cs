using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    /// <summary>
    /// View model for the questions step: builds one card per question group that has questions,
    /// plus a general notes card, and reports whether every question is valid.
    /// </summary>
    public class QualityReviewAllQuestionsViewModel : QualityReviewViewModelBase
    {
        public Action<Tasks, bool> AreQuestionsValidAction;

        #region Constructor

        readonly QrRulesDoc _qrRulesDoc;
        public QualityReviewAllQuestionsViewModel(EstData estData, QrRulesDoc qrRulesDoc)
            : base(estData)
        {
            _qrRulesDoc = qrRulesDoc;
            _culture = estData.Xm8State.CultureCode;
            // Every US English variant is normalized to the single code "en-US" that is used for
            // the descriptions.
            if (SysLang.IsEnglishUS(_culture))
            {
                _culture = "en-US";
            }

            // QuestionGroups will get filled with CardViewTemplates - 1 created for each group that has Questions.
            // Each CardViewTemplate will get filled with 1 QuestionTemplateClass per Question.
            // QuestionTemplateClasses will be used by the MultiSelectOptions UI
            LoadDataForCardsAndQuestions();
        }
        #endregion 

        #region Methods
        void LoadDataForCardsAndQuestions()
        {
            QuestionGroups = new ObservableCollection<CardViewTemplateClass>();
 
            QrDataQuestionGroupDoc groupDoc;
            if (((ProjectDoc)EstData).QrData.QuestionGroups.GetFirst(out groupDoc))
            {
                do
                {
                    AddNewCardFromGroupDoc(groupDoc);
                } while (((ProjectDoc)EstData).QrData.QuestionGroups.GetNext(ref groupDoc));             
            }

            // Now add the special General Notes card (has no group, but needs to pull information from the Questions data)
            QrDataQuestionGroupDoc doc = new QrDataQuestionGroupDoc(){ID = 0}; // Special doc with 0 as ID value
            AddNewCardFromGroupDoc(doc);

            ValidateQuestions();
        }

        /// <summary>
        /// Generates a new CardViewTemplate and its related QuestionTemplateClasses based on the filters from the groupDoc, which has ID and Description. 
        /// </summary>
        /// <param name="groupDoc"></param>
        void AddNewCardFromGroupDoc(QrDataQuestionGroupDoc groupDoc)
        {   
            CardViewTemplateClass newCardModel = new CardViewTemplateClass
            { 
                CardHeader = _qrRulesDoc.QrQuestionGroupRefs.GetQuestionDesc(groupDoc.ID, _culture), 
                Questions = new ObservableCollection<QuestionTemplateClass>(),
                Id = groupDoc.ID
            };

            QrDataQuestionDoc qrDataQuestionDoc;
            // Set up question list for this group
            int questionNumber = 1; // question number in the context of the group
            // Every group makes a full pass over all questions, so building the cards costs groups
            // times questions.
            if (((ProjectDoc)EstData).QrData.Questions.GetFirst(out qrDataQuestionDoc))
            {
                do
                {
                    if (qrDataQuestionDoc.Group == groupDoc.ID)
                    {
                        QuestionTemplateClass newQuestion = new QuestionTemplateClass(_culture, qrDataQuestionDoc, _qrRulesDoc, true)
                                                                {QuestionNum = questionNumber, GroupNameTag = questionNumber + newCardModel.CardHeader};
                        newQuestion.ValidateQuestions += ValidateQuestions;
                        newCardModel.Questions.Add(newQuestion);
                        questionNumber++;
                    }
                } while (((ProjectDoc)EstData).QrData.Questions.GetNext(ref qrDataQuestionDoc));

                    // These are set only when at least one question exists; otherwise the card is
                    // dropped below anyway.
                    newCardModel.DescriptionVisible = groupDoc.ID != 0; // not visible if this a General notes group
                    newCardModel.DescriptionText = groupDoc.Notes;
            }
            
            //Only add the card if we had Questions
            if (newCardModel.Questions.Count > 0)
                QuestionGroups.Add(newCardModel);
        }

        /// <summary>
        /// A single invalid question on any card makes the whole step invalid; each question raises
        /// this again when it changes.
        /// </summary>
        public void ValidateQuestions()
        {
            bool cardQuestionsValid = true;
            //validates all questions on all cards from the QuestionGroups obaservable collection.
            foreach (var card in QuestionGroups)
            {
                foreach (var question in card.Questions)
                {
                    if (!question.IsQuestionValid())
                    {
                        cardQuestionsValid = false;
                    }
                }
            }
            // Communicate valid questions and the valid status
            SysAction.RunAction(AreQuestionsValidAction, Tasks.Questions, cardQuestionsValid);
        }

        /// <summary>
        /// Saves all the data that lives on the card questions, if they have been changed
        /// </summary>
        /// <returns></returns>
        public bool IsDataChangedAndSave()
        {
            bool isChanged = false;
            //get the data from each card and add any modified data to the  QrDataQuestion and QrDataQuestionGroup Containers
            //Loop through all questions to see if any data has changed
            foreach (CardViewTemplateClass card in QuestionGroups)
            {
                foreach(QuestionTemplateClass question in card.Questions)
                {
                    QrDataQuestionDoc existing = default(QrDataQuestionDoc);
                    if (((ProjectDoc)EstData).QrData.Questions.GetByID(question.QuestionId, out existing))
                    {
                        if (existing.Answer != question.SelectedOption.OptionType || existing.Notes != question.CommentsText)
                        {
                            // The copy keeps the existing fields and replaces only the notes, the
                            // group and the answer.
                            QrDataQuestionDoc newQuestion = new QrDataQuestionDoc(existing)
                                                                {
                                                                    Notes = string.IsNullOrEmpty(question.CommentsText) ? string.Empty : question.CommentsText,
                                                                    Group = card.Id, 
                                                                    Answer = question.SelectedOption.OptionType
                                                                };
                            ((ProjectDoc)EstData).QrData.Questions.Add(newQuestion);   
                            isChanged = true;
                        }
                    }
                }

                // A null description counts as an empty note, so only a real change is written;
                // a null or empty note is stored as an empty string.
                if ((card.DescriptionText ?? string.Empty) != (((ProjectDoc)EstData).QrData.QuestionGroups.GetNotesByID(card.Id) ?? string.Empty))
                {
                    QrDataQuestionGroupDoc group = new QrDataQuestionGroupDoc
                                                       {
                                                           ID = card.Id, 
                                                           Notes = string.IsNullOrEmpty(card.DescriptionText) ? string.Empty : card.DescriptionText
                                                       };
                   ((ProjectDoc)EstData).QrData.QuestionGroups.Add(group);   
                   isChanged = true;
                }
            }

            return isChanged;
        }
        #endregion
        #region Properties 

        public ObservableCollection<CardViewTemplateClass> QuestionGroups { get; set; }

        private readonly string _culture; 
        #endregion
    }


    /// <summary>
    /// Generates model data for a CardView Template
    /// </summary>
    public class CardViewTemplateClass : INotifyPropertyChanged
    {
        private string _cardHeader;
        public string CardHeader
        {
            get { return _cardHeader; }
            set
            {
                _cardHeader = value;
                OnChange("CardHeader");
            }
        }

        private string _descriptionText;
        public string DescriptionText
        {
            get { return _descriptionText; }
            set
            {
                _descriptionText = value;
                OnChange("DescriptionText");
            }
        }

        private bool _descriptionVisible;
        public bool DescriptionVisible
        {
            get { return _descriptionVisible; }
            set
            {
                _descriptionVisible = value;
                OnChange("DescriptionVisible");
            }
        }
        public ObservableCollection<QuestionTemplateClass> Questions { get; set; }
        public int Id { get; set; }

        #region INotifyPropertyChanged Interface
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void OnChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
    
}
