/*
 * Log severities ordered from Trace (0) up to Critical (5), then None (6).
 */
namespace Sketch.Interface
{
    public enum SketchLogLevel
    {
        Trace,
        Debug,
        Information,
        Warning,
        Error,
        Critical,
        None,
    }
}
