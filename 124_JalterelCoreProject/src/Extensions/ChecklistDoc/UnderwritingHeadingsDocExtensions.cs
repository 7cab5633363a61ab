/*
 * Gives headings-level lookups: a count of the Items, and a search by ID that returns the first
 * matching heading through an out parameter.
 */
using Jalterel.Core.Project.ChecklistDoc;

namespace Jalterel.Core.Project.Extensions.ChecklistDoc {
	public static class UnderwritingHeadingsDocExtensions {
		public static int GetQuestionCount(this IUnderwritingHeadingsDoc doc) {
			return doc.Items.Count;
		}

		public static bool Get(this IUnderwritingHeadingsDoc doc, string headingId, out IUnderwritingHeadingDoc heading) {
			heading = null;

			foreach (IUnderwritingHeadingDoc h in doc.Items) {
				if (h.ID == headingId) {
					heading = h;
					return true;
				}
			}

			return false;
		}
	}
}
