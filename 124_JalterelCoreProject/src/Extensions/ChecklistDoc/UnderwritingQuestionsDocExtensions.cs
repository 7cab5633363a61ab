/*
 * Finds the first question whose Attribute equals the given ID, returning true with it, or false
 * with the out value set to null.
 */
using Jalterel.Core.Project.ChecklistDoc;

namespace Jalterel.Core.Project.Extensions.ChecklistDoc {
	public static class UnderwritingQuestionsDocExtensions {
		public static bool Get(this IUnderwritingQuestionsDoc doc, string questionId, out IUnderwritingQuestionDoc question) {
			question = null;

			foreach (IUnderwritingQuestionDoc q in doc.Items) {
				if (q.Attribute == questionId) {
					question = q;
					return true;
				}
			}

			return false;
		}
	}
}
