/*
 * Cause-of-loss text, with a separate description for an "other" choice.
 */
namespace Jalterel.Core.Project.ProjDoc
{
	public interface ICauseOfLossDoc
	{
		string Desc { get; set; }
		string OtherDesc { get; set; }
	}
}
