/*
 * Pattern-matching text box that carries a question name, a numeric range and a decimal count; it
 * only stores these values and applies none of them itself.
 */
using Core.UI;

namespace Ixrerio.UI.EWD
{
    internal class SketchValbenixItemsNumericInput : PatternMatchingTextBox
    {
        public string QuestionName { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public int NumOfDec { get; set; }

        public SketchValbenixItemsNumericInput(string questionName, double min, double max, int numOfDec)
        {
            QuestionName = questionName;
            Min = min;
            Max = max;
            NumOfDec = numOfDec;
        }
    }
}
