/*
 * Reads, writes and copies the answers a checklist keeps in a dictionary keyed by question
 * attribute, and tests them against the questions under an underwriting checklist's outer headings
 * and headings. GetAnswer returns null for an absent key, and IsAnswered builds on it, so the all
 * and any checks share one rule for what counts as an answer.
 */
using Jalterel.Core.Project.ChecklistDoc;
using System.Collections.Generic;

namespace Jalterel.Core.Project.Extensions.ChecklistDoc {
	public static class ChecklistDocExtensions {

		public static void CopyTo(this IChecklistDoc source, IChecklistDoc dest) {
			dest.Comments = source.Comments;
			// Clearing first keeps Add below from failing on keys dest already holds, and
			// afterwards dest has exactly source's pairs.
			dest.AnswerQuestionDictionary.Clear();
			foreach (KeyValuePair<string, string> pair in source.AnswerQuestionDictionary) {
				dest.AnswerQuestionDictionary.Add(pair.Key, pair.Value);
			}
		}

		public static string GetAnswer(this IChecklistDoc doc, string attribute) {
			string answer;
			if (doc.AnswerQuestionDictionary.TryGetValue(attribute, out answer)) {
				return answer;
			}
			return null;
		}

		public static void SetAnswer(this IChecklistDoc doc, string attribute, string answer) {
			if (doc.AnswerQuestionDictionary.ContainsKey(attribute)) {
				doc.AnswerQuestionDictionary[attribute] = answer;
			} else {
				doc.AnswerQuestionDictionary.Add(attribute, answer);
			}
		}

		/// <summary>
		/// Determine if all the Questions are answered
		/// </summary>
		public static bool AllQuestionsAnswered(this IChecklistDoc checklistDoc, IUnderwritingChecklistDoc doc) {
			// Returns false at the first unanswered question, and a checklist with no questions
			// yields true.
			foreach (IUnderwritingOuterHeadingDoc outerHeading in doc.Items) {
				foreach (IUnderwritingHeadingDoc heading in outerHeading.Headings.Items) {
					foreach (IUnderwritingQuestionDoc question in heading.Questions.Items) {
						if (!checklistDoc.IsAnswered(question.Attribute)) {
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Determine if any of the Questions are answered
		/// </summary>
		public static bool AnyQuestionsAnswered(this IChecklistDoc checklistDoc, IUnderwritingChecklistDoc doc) {
			foreach (IUnderwritingOuterHeadingDoc outerHeading in doc.Items) {
				foreach (IUnderwritingHeadingDoc heading in outerHeading.Headings.Items) {
					foreach (IUnderwritingQuestionDoc question in heading.Questions.Items) {
						if (checklistDoc.IsAnswered(question.Attribute)) {
							return true;
						}
					}
				}
			}
			return false;
		}

		private static bool IsAnswered(this IChecklistDoc doc, string question) {
			var answer = GetAnswer(doc, question);
			// A null, empty, NotAnswered or bare text-signal value counts as unanswered. Yes, No
			// and N/A count as answered.
			return !string.IsNullOrEmpty(answer)
				&& answer != ChecklistDocConstants.VALUE_CHKLIST_NOT_ANSWERED
				&& answer != ChecklistDocConstants.VALUE_CHKLIST_TEXT_SIGNAL;
		}

	}
}
