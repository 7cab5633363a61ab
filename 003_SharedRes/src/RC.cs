namespace Shared.Res
{
    using System.Resources;
    using Core.Sys.NoRes;
    using Jalterel.Core.ResourceStrings;

    /// <summary>
    /// This class provides access to the resources defined in Shared.Res.resx.
    /// </summary>
    public class RC : BaseResourceClass
    {
        /// <summary>
        /// Class data.
        /// </summary>
        private static readonly ResourceBase _rb = new ResourceBase("Shared.Res", typeof(RC).Assembly);

        /// <summary>
        /// Get resource culture string
        /// </summary>
        /// <param name="resourceName">resource name</param>
        /// <returns>resource culture string</returns>
        [NotNull]
        public static new string GetStr([NotNull]string resourceName)
        {
            // Lookups go through the single static resource base built once for this assembly's
            // resources, so every call shares it.
            return BaseResourceClass.GetStr(_rb, resourceName);
        }

        /// <summary>
        /// Get culture string
        /// </summary>
        /// <param name="resourceName">resource name</param>
        /// <param name="culture">culture string</param>
        /// <returns>resource culture string</returns>
        [NotNull]
        public static new string GetCultureStr(string resourceName, [NotNull]string culture)
        {
            // The culture is passed on as given, so text can be read in a language other than the
            // current UI culture.
            return BaseResourceClass.GetCultureStr(_rb, resourceName, culture);
        }

        /// <summary>
        /// Get a formatted resource as string
        /// </summary>
        /// <param name="resourceName">resource name</param>
        /// <param name="args">parameters</param>
        /// <returns>resource culture string</returns>
        [NotNull]
        public static new string GetStr([NotNull]string resourceName, params object[] args)
        {
            // The args fill the placeholders of the looked-up text; with no args this overload
            // still applies instead of the plain one.
            return BaseResourceClass.GetStr(_rb, resourceName, args);
        }
    }
}
