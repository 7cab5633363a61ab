/*
 * A review state exposing a single read-only column settings document.
 */
namespace Jalterel.Core.Project.ProjDoc
{
	public interface ICatSelReviewStateDoc
	{
		IColumnsDoc Columns { get; }
	}
}
