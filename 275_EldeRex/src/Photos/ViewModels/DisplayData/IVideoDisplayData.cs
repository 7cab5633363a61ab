/*
 * Video entry that adds file existence, path and name, plus application and project ids.
 */
namespace EldeRex.Photos.ViewModels.DisplayData
{
    public interface IVideoDisplayData : IMediaDisplayData
    {
        bool VideoFileExists { get; }
        string VideoPath { get; }
        string VideoFileName { get; }
        string ApplicationId { get; }
        string ProjectId { get; }
    }
}
