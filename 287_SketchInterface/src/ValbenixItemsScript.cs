/*
 * Bundles a compressed script and its compressed profile defaults with an engine version, a script
 * type and a display name; the constructor sets every value and nothing else in the class changes
 * them.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public class ValbenixItemsScript
    {
        public string CompressedScript { get; private set; }
        public string CompressedProfileDefaults { get; private set; }
        public int EngineVersion { get; private set; }
        public ScriptType ScriptType { get; private set; }
        public string DisplayName { get; private set; }

        public ValbenixItemsScript(string compressedScript, string compressedProfileDefaults, int engineVersion, ScriptType scriptType, string displayName)
        {
            CompressedScript = compressedScript;
            CompressedProfileDefaults = compressedProfileDefaults;
            EngineVersion = engineVersion;
            ScriptType = scriptType;
            DisplayName = displayName;
        }
    }
}
