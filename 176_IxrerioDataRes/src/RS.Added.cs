using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// The member of RS that Ixrerio.Data.ProjCalcFormula's FormulaTemplatesTranslationHelper reads and that
	/// no file of this part declares; same form as the other *_LABEL members.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string CORNERS_OPENING_INTERSECTIONS_LABEL
		{
			get
			{
				return RC.GetStr("CORNERS_OPENING_INTERSECTIONS_LABEL");
			}
		}

		// The coverage-base names that Ixrerio.Data's Coverage reads (the same keys as
		// Jalterel.Core.ResourceStrings.Data's RS).
		[NotNull]
		public static string COV_BASE_STRUCTURAL { get { return RC.GetStr("COV_BASE_STRUCTURAL"); } }

		[NotNull]
		public static string COV_BASE_CONTENTS { get { return RC.GetStr("COV_BASE_CONTENTS"); } }

		[NotNull]
		public static string COV_BASE_OTHER_STRUCTURES { get { return RC.GetStr("COV_BASE_OTHER_STRUCTURES"); } }

		// The message that Ixrerio.Data.PLDoc's PLDoc.DocFromBytes gives for a null byte array.
		[NotNull]
		public static string COULD_NOT_LOAD_XML_FROM_EMPTY_BYTES { get { return RC.GetStr("COULD_NOT_LOAD_XML_FROM_EMPTY_BYTES"); } }
	}
}
