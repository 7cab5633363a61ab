/*
 * Container element for CustomWorkDay entries; ScheduleTask creates one as its own child on first
 * access through CustomWorkDays.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	public class CustomWorkDaysDoc : XactDocContainer<CustomWorkDay>
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CUSTOM_WORK_DAYS");
		public CustomWorkDaysDoc() : base(TAG_NAME) { }
		public CustomWorkDaysDoc([NotNull] CustomWorkDaysDoc peer) : base(peer) { }
		public CustomWorkDaysDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		public string TagName => ReadString(TAG_NAME);
	}
}
