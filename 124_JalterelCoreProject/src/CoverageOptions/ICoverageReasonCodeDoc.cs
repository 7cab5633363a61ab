/*
 * The leaf of the coverage code tree: a reason code with no child collection.
 */
namespace Jalterel.Core.Project.CoverageOptions
{
	public interface ICoverageReasonCodeDoc
    {
        string Code { get; set; }
    }
}
