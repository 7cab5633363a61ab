/*
 * Builds underwriting checklist cards from heading documents and writes the answers back into
 * EstData.Checklist. Initialize must run first, since it creates the Cards and AllQuestions lists
 * that the other methods fill and read. The card-building methods walk headings and questions from
 * last to first, handing out decreasing tab indexes and recording each QuestionModel both in its
 * card's group and in AllQuestions. SaveData then copies the comments and every question's answer
 * into the checklist, possibly only after the user confirms.
 */
namespace Ixrerio.MP.Proj.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core.Data;
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;


    public class UnderwritingChecklistModel : IInspectionModel
    {
        /// <summary>
        /// Flat list of every question across all cards, in creation order; SaveData iterates it to
        /// store answers.
        /// </summary>
        internal List<QuestionModel> AllQuestions;

        internal List<UnderwritingCardData> Cards;

        public bool CloseOnSave;
        [NotNull]
        public IXm8State Xm8State { get; set; }
        [NotNull]
        public EstData EstData { get; set; }
        public bool ReadOnly { get; set; }
        public bool FirstTime { get; set; }

        internal bool CancelVisible { get; set; }
        internal bool SaveVisible { get; set; }
        internal bool SaveEnabled { get; set; }
        [NotNull]
        internal string TitleText { get; set; }
        [NotNull]
        internal string CommentsTitleText { get; set; }
        [NotNull]
        internal string CommentsText { get; set; }
        internal bool CardEnabled { get; set; }

        #region Public Methods
        /// <summary>
        /// Replaces both lists, so calling it again discards any cards built earlier.
        /// </summary>
        public void Initialize([NotNull] EstData estData, bool readOnly)
        {
            AllQuestions = new List<QuestionModel>();
            Cards = new List<UnderwritingCardData>();
            ReadOnly = readOnly;
            EstData = estData;
            Xm8State = EstData.Xm8State;
        }

        /// <summary>
        /// Returns true only when the answers are saved before it returns; it returns false when
        /// read-only, or when saving waits on the askIfSure callback.
        /// </summary>
        public bool SaveData(Action<string, Action<bool>> askIfSure = null, Action<bool> onQuestionAnswered = null)
        {
            if (ReadOnly)
                return false;

            Action save = () =>
            {
                EstData.Changed = true;
                ChecklistDoc checklist = EstData.Checklist;
                checklist.Comments = CommentsText;

                foreach (QuestionModel question in AllQuestions)
                {
                    if (question.IsTextAnswer)
                    {
                        // Text answers are stored with a "|Text=|" prefix ahead of the typed text;
                        // other answers store the question's Value as is.
                        checklist.SetAnswer(question.Tag.ToString(), "|Text=|" + question.TextAnswer);
                    }
                    else
                    {
                        checklist.SetAnswer(question.Tag.ToString(), question.Value);
                    }
                }
            };

            // The completeness check applies only on the first save and only when the profile code
            // is "71".
            if (FirstTime && !ProfileAllowsEdit())
            {
                // A question counts as answered when any one of Yes, No or NA is checked.
                bool allQuestionsAnswered = AllQuestions.All(question => question.YesChecked || question.NoChecked || question.NAChecked);

                // Without an askIfSure callback, incomplete answers are saved without asking.
                if (!allQuestionsAnswered && askIfSure != null)
                {
                    askIfSure(
                        RS.ITEMS_NOT_COMPLETED,
                        saidYes =>
                        {
                            // If the user declines, nothing is saved and onQuestionAnswered is not
                            // called.
                            if (saidYes)
                            {
                                save();

                                if (onQuestionAnswered != null)
                                    onQuestionAnswered(false);
                                return;
                            }
                        });
                    // False here means "not saved yet"; a confirmed save happens later inside the
                    // callback, which reports false to onQuestionAnswered.
                    return false;
                }
            }

            save();

            if (onQuestionAnswered != null)
                onQuestionAnswered(true);
            return true;
        }

        /// <summary>
        /// Makes one card per heading, walking from last to first. Card tab indexes start at
        /// headings.Count and count down, so three headings give cards 3, 2 and 1. qTabIdx is
        /// shared by reference, so question numbering continues from card to card.
        /// </summary>
        public void CreateCardWithoutOuterHeading([NotNull] UnderwritingHeadingsDoc headings, ref int qTabIdx)
        {
            int i = headings.Count;

            UnderwritingHeadingDoc heading;
            // An empty heading list creates no cards.
            if (!headings.GetLast(out heading))
                return;

            do
            {
                string categoryStr = Xm8State.Translator.MiscStrToDisplay(heading.Description);
                UnderwritingCardData card = CreateCard(categoryStr, i--);
                card.WithOuterHeading = false;

                if (heading.Questions != null)
                {
                    AddQuestionsToCard(card, heading.Questions, false, ref qTabIdx);
                }
            } while (headings.GetPrev(ref heading));
        }

        /// <summary>
        /// Makes a single card whose question groups come from the inner headings, last to first.
        /// Group tab indexes count down from headings.Count, but only headings that have questions
        /// use one: with three headings where the middle one has none, the two groups get 3 and 2.
        /// </summary>
        public void CreateCardWithOuterHeading([NotNull] UnderwritingOuterHeadingDoc outerHeading, int cardTabIdx, ref int questionNum)
        {
            UnderwritingCardData card = CreateCard(outerHeading.Description, cardTabIdx);
            card.WithOuterHeading = true;

            UnderwritingHeadingsDoc headings = outerHeading.Headings;
            int i = headings.Count;

            UnderwritingHeadingDoc heading;
            if (headings.GetLast(out heading))
            {
                do
                {
                    if (heading.Questions != null)
                    {
                        int j = AddQuestionsToCard(card, heading.Questions, true, ref questionNum);
                        UnderwritingQuestionGroup questionGroup = card.QuestionGroups[j];
                        questionGroup.TabIndex = i--;
                        // Groups whose heading has an empty description keep a null Header.
                        if (heading.Description.Length > 0)
                        {
                            card.QuestionGroups[j].Header = EstData.Translator.MiscStrToDisplay(heading.Description);
                        }
                    }
                } while (headings.GetPrev(ref heading));
            }
        }


        /// <summary>
        /// False only for profile code "71"; every other profile may edit.
        /// </summary>
        internal bool ProfileAllowsEdit()
        {
            return !EstData.Xm8State.ProfileCode.Equals("71");
        }


        #endregion

        #region Private Methods
        [NotNull]
        private UnderwritingCardData CreateCard(string title, int tabIdx)
        {
            UnderwritingCardData newCard = new UnderwritingCardData
            {
                Title = title,
                CardTabIndex = tabIdx
            };
            // Cards are appended in creation order, which for CreateCardWithoutOuterHeading is the
            // reverse of heading order.
            Cards.Add(newCard);
            return newCard;
        }

        /// <summary>
        /// Adds a new group to the card and returns its index, which is always the last position in
        /// card.QuestionGroups.
        /// </summary>
        private int AddQuestionsToCard([NotNull] UnderwritingCardData card, [NotNull] UnderwritingQuestionsDoc questions,
                                       bool indent, ref int qTabIdx)
        {
            // The array is filled from the last question backwards, so element 0 holds the last
            // question in the document.
            QuestionModel[] questionModels = new QuestionModel[questions.Count];
            UnderwritingQuestionGroup questionGroup = new UnderwritingQuestionGroup { Questions = questionModels };
            card.QuestionGroups.Add(questionGroup);

            // Indent is set on every call, so the value from the latest group wins for the whole
            // card.
            card.Indent = indent;

            UnderwritingQuestionDoc question;
            int index = 0;
            if (questions.GetLast(out question))
            {
                do
                {
                    string description = question.Description;
                    string answer = EstData.Checklist.GetAnswer(question.Attribute);
                    // A missing or empty stored answer falls back to the question's default
                    // answer.
                    if (string.IsNullOrEmpty(answer))
                    {
                        answer = question.DefaultAnswer;
                    }
                    QuestionModel qModel = new QuestionModel
                    {
                        TabIndex = qTabIdx--,
                        Tag = question.Attribute
                    };
                    qModel.Initialize(question.IsTextAnswer, question.LineNumber, EstData.Translator.MiscStrToDisplay(description), answer, EstData.Xm8State.ProfileCode);

                    questionModels[index] = qModel;
                    AllQuestions.Add(qModel);

                    index++;
                } while (questions.GetPrev(ref question));
            }
            return card.QuestionGroups.Count - 1;
        }
        #endregion
    }
}
