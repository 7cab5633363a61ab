using Jalterel.Core.Project.ChecklistDoc;
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ChecklistDoc {
	public static class UnderwritingChecklistDocExtensions {
		/// <summary>
		/// Returns false and sets the out value to null when no outer heading has this ID.
		/// </summary>
		public static bool Get(this IUnderwritingChecklistDoc doc, string id, out IUnderwritingOuterHeadingDoc child) {
			child = doc.Get(id);
			return child != null;
		}

		/// <summary>
		/// Returns the first matching outer heading, or null when none matches.
		/// </summary>
		public static IUnderwritingOuterHeadingDoc Get(this IUnderwritingChecklistDoc doc, string id) {
			return doc.Items.FirstOrDefault(i => i.ID == id);
		}

		/// <summary>
		/// Check whether the checklist contains a outer heading whose title is not empty.
		/// </summary>
		/// <param name="doc">checklist doc</param>
		public static bool ContainsNonEmptyOuterHeadingTitle(this IUnderwritingChecklistDoc doc) {
			// Returns false for a checklist with no outer headings. Descriptions are assumed to be
			// non-null here.
			foreach (var outerHeading in doc.Items) {
				if (outerHeading.Description.Length > 0) {
					return true;
				}
			}
			return false;
		}
	}
}
