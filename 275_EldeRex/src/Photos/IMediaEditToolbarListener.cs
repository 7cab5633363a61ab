/*
 * Callback that receives the int id of a clicked toolbar tool.
 */
namespace EldeRex.Photos
{
    public interface IMediaEditToolbarListener
    {
        void OnClickTool(int toolId);
    }
}
