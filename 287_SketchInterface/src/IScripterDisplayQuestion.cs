/*
 * A scripted question with a type, numeric limits and decimals, an answer, choices and variants.
 */
using System.Collections.Generic;

using Sketch.Interface;

namespace Sketch.Interface
{
    public interface IScripterDisplayQuestion : IScripterDisplayObject
    {
        ScripterQuestionType QuestionType { get; set; }
        double Max { get; set; }
        double Min { get; set; }
        int NumDec { get; set; }
        string Answer { get; set; }
        int IndentLevel { get; set; }
        bool IsAnswerMult { get; set; }
        List<IScripterDisplayObject> Choices { get; }
        bool IsDisabled { get; }
        bool IsHidden();
        int NumberOfAssociatedObjects { get; set; }
        /// <summary>
        /// Each variant pairs a display object with a list of long values.
        /// </summary>
        List<System.Tuple<IScripterDisplayObject, List<long>>> Variants { get; set; }
    }
}
