/*
 * Holds the stored checklist answer strings. NotAnswered and the text signal both count as
 * unanswered when answers are checked, while N/A counts as answered.
 */
namespace Jalterel.Core.Project.Extensions.ChecklistDoc {
	public class ChecklistDocConstants {
		// ------------------------------------
		//          Answer constants
		// ------------------------------------
		public const string VALUE_CHKLIST_NOT_ANSWERED = "NotAnswered";
		public const string VALUE_CHKLIST_YES = "Yes";
		public const string VALUE_CHKLIST_NO = "No";
		public const string VALUE_CHKLIST_NA = "N/A";
		public const string VALUE_CHKLIST_TEXT_SIGNAL = "|Text=|";
	}
}
