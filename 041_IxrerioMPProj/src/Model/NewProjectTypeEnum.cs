/*
 * Names three ways to start a project; Default is the zero value.
 */
namespace Ixrerio.MP.Proj.Model
{
    public enum NewProjectTypeEnum
    {
        Default,
        ClaimantSelection,
		MultiECS
    }
}
