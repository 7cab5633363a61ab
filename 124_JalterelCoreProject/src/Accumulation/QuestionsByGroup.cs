/*
 * Collects one question group's questions in the order they are added, so callers can read the
 * group back and walk its questions by position.
 */
using System.Collections.Generic;

using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
  //=============================================================================
  public class QuestionsByGroup
  {
    readonly IQrDataQuestionGroupDoc _group;
    readonly List<IQrDataQuestionDoc> _questions = new List<IQrDataQuestionDoc>();

    public QuestionsByGroup(IQrDataQuestionGroupDoc group)
    {
      _group = group;
    }

    public IQrDataQuestionGroupDoc Group { get { return _group; } }

    public int QuestionCount { get { return _questions.Count; } }

    public void Add(IQrDataQuestionDoc question)
    {
      _questions.Add(question);
    }

    /// <summary>
    /// Gives false and a null question once the index reaches the count.
    /// </summary>
    public bool GetNthQuestion(int index, out IQrDataQuestionDoc question)
    {
      if (index < _questions.Count)
      {
        question = _questions[index];
        return true;
      }
      question = null;
      return false;
    }
  }
}
