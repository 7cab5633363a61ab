/*
 * Implements IToolBarController with no members, so it holds no state or behavior.
 */
namespace Core.Sys
{
	public class ToolBarSeparatorController : IToolBarController
	{
		public ToolBarSeparatorController()
		{
		}
	}
}
