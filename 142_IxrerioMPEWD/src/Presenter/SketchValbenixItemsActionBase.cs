/*
 * Helper shared by the items action pane. It converts the sketch's scripter display data into view
 * items and works out pixel widths for the pane layout. SetFilters refills a caller-owned
 * collection from an IScripterDisplay's filters, using the lazily yielded GetFilter, GetQuestion
 * and GetChoice chain. Dropdown questions with multiple answers get an extra leading choice.
 * SetStringWidthsAndIndentLevel measures label and dropdown text, and GetPaneWidth combines those
 * widths with the indent level. It also builds the dynamic lists sent as answer-change messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Data.Res;
using Sketch.Interface;
using Telerik.Windows.Controls;
using Jalterel.Core.Calculations;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class SketchValbenixItemsActionBase
    {
        public double LabelWidth { get; set; }
        public double DropdownWidth { get; set; }
        /// <summary>
        /// Holds only the last indent level passed to SetStringWidthsAndIndentLevel, despite the
        /// name; nothing here compares levels.
        /// </summary>
        private int _highestIndentLevel;

        private const double SPACER_WIDTH = 15;
        public double SpacerWidth { get { return SPACER_WIDTH; } }
        private const double SPACER_MIN_WIDTH = 5d;
        public double SpacerMinWidth { get { return SPACER_MIN_WIDTH; } }
        private const double DROPDOWN_MIN_WIDTH = 50d;

        //Grid.Col 0 spacer. Grid.Col 1 spacer. Grid.Col 2 LabelWidth. Grid.Col 3 Dropdown.
        public double GetPaneWidth()
        {
            // NaN is returned until both widths are nonzero and the indent level is not negative.
            // The check is for zero only, so a preset of -1 passes it.
            double width = double.NaN;
            const double icon = 35;
            double spacerWidth = icon + SPACER_MIN_WIDTH;
            if (_highestIndentLevel >= 0 && !Core.Sys.SysMath.DoubleEQ(LabelWidth, 0) && !Core.Sys.SysMath.DoubleEQ(DropdownWidth, 0))
            {
                // Adds one spacer per indent level plus one, the label and dropdown widths, and a
                // 35 px icon plus the 5 px minimum spacer. For example, indent 2 with label 100
                // and dropdown 80 gives 3*15+100+80+40 = 265.
                width = (_highestIndentLevel + 1) * SPACER_WIDTH + LabelWidth + DropdownWidth + spacerWidth;
            }
            return width;
        }

        public void SetStringWidthsAndIndentLevel(string questionString, string dropDownString, int indentLevel)
        {
            LabelWidth = GetStringMeasurementInPixels(questionString);
            const int EXTRA_SPACE = 10;
            // Dropdown text gets 10 px extra, with a 50 px floor. Text measured at 20 px returns
            // 35 from the measurer, then 45, then the 50 minimum. At 60 px it gives 75+10 = 85.
            DropdownWidth = Math.Max(GetStringMeasurementInPixels(dropDownString) + EXTRA_SPACE, DROPDOWN_MIN_WIDTH);
            _highestIndentLevel = indentLevel;
        }
        
        /// <summary>
        /// The collection is cleared in place even when the action is not an IScripterDisplay,
        /// which leaves it empty.
        /// </summary>
        public void SetFilters(object action, ObservableCollection<ValbenixItemActionItemFilter> filters)
        {
            filters.Clear();
            var scripterAction = action as IScripterDisplay;
            if (scripterAction != null)
            {
                foreach (var filter in GetFilter(scripterAction.Filters))
                {
                    filters.Add(filter);
                }
            }
        }

        /// <summary>
        /// Built lazily with yield: each filter and its questions are created only as the caller
        /// enumerates. A null list yields nothing.
        /// </summary>
        public IEnumerable<ValbenixItemActionItemFilter> GetFilter(List<IScripterDisplayFilter> displayFilters)
        {
            if (displayFilters != null)
            {
                foreach (var displayFilter in displayFilters)
                {
                    var filter = new ValbenixItemActionItemFilter(displayFilter.Display, displayFilter.Name, displayFilter.DisplayOrder, displayFilter.Bold, displayFilter.ToolTip, displayFilter.IsCollapsed, displayFilter.CanCollapse);
                    foreach (var question in GetQuestion(displayFilter.Questions))
                    {
                        filter.AddQuestion(question);
                    }
                    yield return filter;
                }
            }
        }

        private IEnumerable<ValbenixItemActionItemQuestion> GetQuestion(List<IScripterDisplayQuestion> displayQuestions)
        {
            if (displayQuestions != null)
            {
                foreach (var displayQuestion in displayQuestions)
                {
                    var isMultipleAnswers = displayQuestion.IsAnswerMult;
                    // Variant ids are cast to int. Null Variants stays null through the ?.
                    // operator.
                    var question = new ValbenixItemActionItemQuestion(displayQuestion.Display, displayQuestion.Name, displayQuestion.DisplayOrder, displayQuestion.Answer,
                                                                    displayQuestion.Bold, displayQuestion.Attention, displayQuestion.IndentLevel, displayQuestion.IsDisabled,
                                                                    displayQuestion.QuestionType, displayQuestion.Min, displayQuestion.Max, displayQuestion.NumDec,
                                                                    isMultipleAnswers, displayQuestion.NumberOfAssociatedObjects, displayQuestion.Variants?.Select(v => Tuple.Create(v.Item1, v.Item2.Select(id => (int)id).ToList())).ToList(), displayQuestion.ToolTip);
                    // Only dropdown questions get choices. For multiple answers the Answer is set
                    // to RS.MULTIPLE_ALL_CAPS before SetSelectedIndex, so it equals the Name of
                    // the choice GetChoice puts first.
                    if (displayQuestion.QuestionType == ScripterQuestionType.Dropdown)
                    {
                        foreach (var choice in GetChoice(displayQuestion.Choices, isMultipleAnswers))
                        {
                            question.AddChoice(choice);
                        }
                        if (isMultipleAnswers)
                        {
                            question.Answer = RS.MULTIPLE_ALL_CAPS;
                        }
                        question.SetSelectedIndex();
                    }
                    yield return question;
                }
            }
        }

        private IEnumerable<ValbenixItemActionItemQuestionChoice> GetChoice(List<IScripterDisplayObject> displayChoices, bool isMultipleAnswers)
        {
            if (displayChoices != null)
            {
                // The leading multiple choice has display order -1. It is added only when the
                // choices list is not null, so a null list yields no choices at all.
                if (isMultipleAnswers)
                {
                    //Need to add the multiple choice option at the top - this is a special case that works like our Valbenix CR options pattern
                    yield return new ValbenixItemActionItemQuestionChoice(RS.MULTIPLE_BETWEEN_LESSTHAN_GREATERTHAN, RS.MULTIPLE_ALL_CAPS, -1, false, "");
                }
                foreach (var displayChoice in displayChoices)
                {
                    yield return new ValbenixItemActionItemQuestionChoice(displayChoice.Display, displayChoice.Name, displayChoice.DisplayOrder, displayChoice.Bold, displayChoice.ToolTip);
                }
            }
        }

        /// <summary>
        /// A Telerik Label is created only to read its default FontSize, so the measurement uses
        /// the same font size as the labels. The result includes 15 px of padding.
        /// </summary>
        public double GetStringMeasurementInPixels(string str)
        {
            const int PADDING = 15; //so there is an empty space between labels and try and have everything line up
            var label = new Telerik.Windows.Controls.Label();

            var label0Textblock = new TextBlock
            {
                FontSize = label.FontSize,
                Text = str,
            };

            // The measure is invalidated and Arrange is called so layout runs on a TextBlock that
            // is not in any visual tree. ActualWidth is read after that.
            label0Textblock.InvalidateMeasure();
            label0Textblock.Arrange(new Rect());

            var numPixels = label0Textblock.ActualWidth;

            return numPixels + PADDING;
        }

        /// <summary>
        /// Anything other than a choice item gives an empty list. Otherwise the list has four
        /// items: type, name, choice name and tooltip.
        /// </summary>
        public List<dynamic> GetDataForChangedQuestion(string questionName, object selectedChoice)
        {
            var selectedChoiceItem = selectedChoice as ValbenixItemActionItemQuestionChoice;
            if (selectedChoiceItem != null)
            {
                string toSend = selectedChoiceItem.Name;
                return new List<dynamic> {ScripterQuestionType.Dropdown, questionName, toSend, selectedChoiceItem.ToolTip};
            }
            return new List<dynamic>();
        }
        

        public List<dynamic> GetDataForNumericOrAgeChange(string questionName, string text)
        {
            double theNum;
            // The TryParse result is ignored, so text that does not parse, such as "abc", is sent
            // as 0.
            double.TryParse(text, out theNum);

            return new List<dynamic> {ScripterQuestionType.Numeric, questionName, theNum};
        }

    }
}
