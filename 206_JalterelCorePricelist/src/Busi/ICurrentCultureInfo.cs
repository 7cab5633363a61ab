using System.Globalization;

namespace Jalterel.Core.Pricelist.Busi
{
    public interface ICurrentCultureInfo
    {
        CultureInfo CurrentCulture { get; set; }
        CultureInfo CurrentUICulture { get; set; }
    }


    /// <summary>
    /// Provide a thin extension method API for setting the culture
    /// </summary>
    public static class CurrentCultureInfoExtensions
    {
        /// <summary>
        /// Both cultures get the same instance. An unknown culture name throws before either
        /// property is set.
        /// </summary>
        public static void SetCulture(this ICurrentCultureInfo info, string cultureName)
        {
            info.CurrentUICulture = info.CurrentCulture = new System.Globalization.CultureInfo(cultureName);
        }
    }
}
