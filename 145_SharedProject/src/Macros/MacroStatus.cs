/*
 * Result codes for macro operations, Success and Fail among them.
 */
namespace Shared.Project.Macros
{
    public enum MacroStatus
    {
        /// <summary>
        /// As the first member, this is the enum's default value, not Success.
        /// </summary>
        NoItemsAddedSketchMacro,
        NoItemsAdded,
        NoItemsFound,
        CantAddSketchMacros,
        EWD2UpgradeItemsMissingCoverage,
        Success,
        Fail
    }
}
