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
	}
}
