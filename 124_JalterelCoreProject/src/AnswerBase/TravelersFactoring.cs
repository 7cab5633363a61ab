namespace Jalterel.Core.Project.AnswerBase {
    public static class TravelersFactoring {

        /// <summary>
        /// Get the factor of the coverage in Percentage from the provided Answer base cache.
        /// </summary>
        /// <param name="answerBaseCache"></param>
        /// <returns></returns>
        public static string GetFactorPercent(AnswerBaseCache answerBaseCache) {
            // The stored value is a percentage number, so it is divided by 100 before the "0%"
            // format multiplies by 100 again; 12.5 gives "13%" after rounding.
            return ((answerBaseCache.CoverageFactorPercent) / 100.0d).ToString("0%");
        }
    }
}
