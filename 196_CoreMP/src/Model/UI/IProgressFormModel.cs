/*
 * Read-only progress form state: title, content, minimum, maximum, current value and a
 * processed-count display flag.
 */
using Core.Sys;


namespace Core.MP.Model.UI
{
    public interface IProgressFormModel : IModel
    {
        string Title { get; }
        string Content { get; }
        int Maximum { get; }
        int Minimum { get; }
        int Value { get; }
        bool ShowProcessedCount { get; }
    }
}
