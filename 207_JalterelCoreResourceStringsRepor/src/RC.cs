/*
 * Static lookup facade over two ResourceBase instances from this assembly, one for strings and one
 * for images, each handed to the inherited BaseResourceClass helpers. The empty-culture case and
 * the formatting overload both route through GetStr(string).
 */
using System.Reflection;

namespace Jalterel.Core.ResourceStrings.Report
{
    public class RC : BaseResourceClass
    {
        static ResourceBase _rb = new ResourceBase("Jalterel.Core.ResourceStrings.Report.ResxFiles", typeof(RC).GetTypeInfo().Assembly);
        /// <summary>
        /// Rooted one namespace above the string base, so image keys carry their own Images folder
        /// prefix.
        /// </summary>
        static ResourceBase _imageResourceBase = new ResourceBase("Jalterel.Core.ResourceStrings.Report", typeof(RC).GetTypeInfo().Assembly);

        public static byte[] GetImageResource(string resourceName)
        {
            return GetImageResource(_imageResourceBase, resourceName);
        }

        public static string GetStr(string resourceName)
        {
            return GetStr(_rb, resourceName);
        }
        public static string GetCultureStr(string resourceName, string overrideCultureCode)
        {
            // A null or empty culture code falls back to the default-culture lookup instead of
            // being passed on.
            if (string.IsNullOrEmpty(overrideCultureCode))
            {
                return GetStr(resourceName);
            }
            else
            {
                return GetCultureStr(_rb, resourceName, overrideCultureCode);
            }
        }
        public static string GetStr(string resourceName, params object[] args)
        {
            var result = GetStr(resourceName);

            // Formatting is skipped when the lookup yields null, so the null comes back
            // unformatted; "{0} items" with args {3} becomes "3 items".
            if (args != null && result != null)
            {
                result = string.Format(result, args);
            }
            return result;
        }

        #region Keys

		/// <summary>
		/// Resource names meant for GetImageResource.
		/// </summary>
		public const string DownGrade = "Images.Downgrade.png";
		public const string Replace = "Images.Replace.png";
		public const string UpGrade = "Images.Upgrade.png";

		#endregion
    }
}
