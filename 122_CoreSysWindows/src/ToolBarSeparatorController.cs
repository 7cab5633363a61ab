/*
 * Carries no state or behaviour; it only implements IToolBarController.
 */
namespace Core.Sys.Windows
{
    public class ToolBarSeparatorController : IToolBarController
    {
        public ToolBarSeparatorController()
        {
        }
    }
}
