/*
 * Parameterless callback raised when a region is selected.
 */
namespace EldeRex.Startup.Region
{
    public interface IRegionSelectedListener
    {
        void OnRegionSelected();
    }
}
