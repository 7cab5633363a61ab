/*
 * Builds type-of-loss labels only through CreateTypeOfLossDescription, which joins code and
 * description with " - ", e.g. "WTR" and "Water" give "WTR - Water".
 */
namespace Core.Analytics.Windows.AnalyticsString.Estimate
{
    public class TypeOfLossDescription : BaseDescription
    {
        private TypeOfLossDescription(string value) : base(value)
        {
        }

        public static TypeOfLossDescription CreateTypeOfLossDescription(string code, string description)
        {
            return new TypeOfLossDescription($"{code} - {description}");
        }
    }
}
