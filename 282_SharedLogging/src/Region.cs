/*
 * Names the regions, plus Unknown, as analytics strings built fresh on each read. Unknown here is
 * a text value, separate from the MessageLevel.Unknown enum member.
 */
namespace Shared.Logging
{
    public class Region : IAnalyticsString
    {
        public string Value { get; }

        private Region(string region)
        {
            this.Value = region;
        }

        public static Region NorthAmerica
        {
            get { return new Region("North America"); }
        }

        public static Region Europe
        {
            get { return new Region("Europe"); }
        }

        public static Region Australia
        {
            get { return new Region("Australia"); }
        }

        public static Region Unknown
        {
            get { return new Region("Unknown"); }
        }
    }
}
