/*
 * Script update results: Success is 0, and the rest follow as 1 to 3.
 */
namespace Sketch.Interface
{
    public enum GIScriptUpdateError
    {
        Success = 0,
        ScriptVersionExceedsEngineVersion,
        ScriptNotFound,
        GeneralError
    }
}
