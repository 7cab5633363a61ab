/*
 * Contract for a report parser that runs once it is set up, exposing its UI culture and data
 * provider, with progress signals available both as events and as settable handlers.
 */
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Report
{
    public interface IParser
    {
        string CurrentUICulture { get; }
        IGeneralDataProvider Provider { get; }
        void Run();
        event PrintProgressInit ProgressInit;
        event PrintProgressHandler ProgressStep;
        PrintProgressInit ProgressInitHandler
        {
            get; set;
        }
        PrintProgressHandler ProgressStepHandler
        {
            get; set;
        }
        PrintProgressHandler ProgressCloseHandler
        {
            get; set;
        }
    }
}
