/*
 * Macro outcomes: five specific cases, then Success and Fail.
 */
namespace Shared.Project.Macros
{
	public enum MacroStatus
	{
		NoItemsAddedSketchMacro,
		NoItemsAdded,
		NoItemsFound,
		CantAddSketchMacros,
		EWD2UpgradeItemsMissingCoverage,
		Success,
		Fail
	}
}
