/*
 * Wraps two fixed tip texts as analytics strings and keeps the internal key name "Tip" beside
 * them. Only the static properties create instances.
 */
namespace Shared.Logging
{
    public class LoginLearnMoreTip : IAnalyticsString
    {
        internal const string LearnMoreTipKey = "Tip";

        public string Value { get; }

        private LoginLearnMoreTip(string tip)
        {
            this.Value = tip;
        }

        public static LoginLearnMoreTip MobileLicense
        {
            get { return new LoginLearnMoreTip("Mobile License"); }
        }

        public static LoginLearnMoreTip OnlineInstance
        {
            get { return new LoginLearnMoreTip("Online Instance"); }
        }
    }
}
