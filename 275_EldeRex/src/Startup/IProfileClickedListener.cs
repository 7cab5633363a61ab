/*
 * Parameterless callback for a profile click.
 */
namespace EldeRex.Startup
{
    public interface IProfileClickedListener
    {
        void OnProfileClicked();
    }
}
