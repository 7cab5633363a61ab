/*
 * One question in the action-item tree with its answer, choices, numeric limits, indentation and
 * display hints. The constructor leaves Choices empty and AddChoice fills it. SetSelectedIndex
 * then maps the stored Answer text to the position of the choice whose Name equals it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sketch.Interface;

namespace Ixrerio.MP.EWD.Model
{
    public class ValbenixItemActionItemQuestion : ValbenixItemActionItemBase
    {
        public string Answer { get; set; }
        /// <summary>
        /// When no choice name matches Answer, this keeps its previous value, which is 0 on a new
        /// object.
        /// </summary>
        public int SelectedIndex { get; set; }
        public ObservableCollection<ValbenixItemActionItemQuestionChoice> Choices { get; set; }
        public bool Attention { get; set; }
        public int IndentLevel { get; set; }
        public bool IsDisabled { get; set; }

        public ScripterQuestionType QuestionType { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public int NumDec { get; set; }
        public bool IsAnswerMult { get; set; }
        public int NumberOfAssociatedObjects { get; set; }

        /// <summary>
        /// Stored as the reference passed to the constructor.
        /// </summary>
        public List<Tuple<IScripterDisplayObject, List<int>>> Variants { get; set; }

        public ValbenixItemActionItemQuestion(string display, string name, int order, string answer, bool bold, bool attention, int indentLevel, bool isDisabled, 
            ScripterQuestionType questionType, double min, double max, int numDec, bool isAnswerMult, int numOfAssocObjs, List<Tuple<IScripterDisplayObject, List<int>>> variants, string toolTip)
            : base(display, name, order, bold, toolTip)
        {
            Answer = answer;
            Attention = attention;
            IndentLevel = indentLevel;
            // Choices is created here, so the null check in SetSelectedIndex matters only if the
            // public setter later assigns null.
            Choices = new ObservableCollection<ValbenixItemActionItemQuestionChoice>();
            IsDisabled = isDisabled;
            QuestionType = questionType;
            Min = min;
            Max = max;
            NumDec = numDec;
            IsAnswerMult = isAnswerMult;
            NumberOfAssociatedObjects = numOfAssocObjs;
            Variants = variants;
        }

        public void AddChoice(ValbenixItemActionItemQuestionChoice choice)
        {
            Choices.Add(choice);
        }

        public void SetSelectedIndex()
        {
            if (Choices == null)
            {
                return;
            }

            for (var i = 0; i < Choices.Count; i++)
            {
                // String equality here is ordinal and the first match wins. Example: choices named
                // A, B, B with Answer B give SelectedIndex 1.
                if (Choices[i].Name == Answer)
                {
                    SelectedIndex = i;
                    break;
                }
            }
        }
    }
}
