/*
 * Turns a SpeechEngineConfidence value into display text by looking up a resource string for the
 * low, normal and high levels, and otherwise falling back to the enum's own name.
 */
using static Speech.SpeechInterface;

namespace Speech
{
    public static class SpeechEngineConfidenceExtensions
    {
        public static string GetDescription(this SpeechEngineConfidence confidence)
        {
            var key = GetTranslationKey(confidence);
            // The enum name is the fallback for values without a key; an undefined numeric value
            // prints as its number.
            var strConfidence = confidence.ToString();

            if (! string.IsNullOrEmpty(key))
            {
                strConfidence = Core.Data.Res.RC.GetStr(key);
            }

            return strConfidence;
        }

        private static string GetTranslationKey(SpeechEngineConfidence confidence)
        {
            switch (confidence)
            {
                case SpeechEngineConfidence.EcLow:
                    return "CONFIDENCE_LOW";
                case SpeechEngineConfidence.EcNormal:
                    return "CONFIDENCE_NORMAL";
                case SpeechEngineConfidence.EcHigh:
                    return "CONFIDENCE_HIGH";
            }
            // A null key tells GetDescription to keep the ToString fallback.
            return null;
        }
    }
}
