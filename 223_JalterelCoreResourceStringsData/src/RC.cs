using System.Reflection;
using Jalterel.Core.ResourceStrings.Utilities;

namespace Jalterel.Core.ResourceStrings.Data
{
    /// <summary>
    /// Class to hold accessor methods to the Resource Resx file.
    /// </summary>
    public class RC : BaseResourceClass
    {
        /// <summary>
        /// Resource base needed by all methods to retreive resources from the resx file.
        /// </summary>
        private static readonly ResourceBase _rb =
            new ResourceBase("Jalterel.Core.ResourceStrings.Data.ResxFiles", typeof(RC).GetTypeInfo().Assembly);


        /// <summary>
        /// Gets a localized string for the currently set locale.
        /// </summary>
        /// <param name="resourceName">Key in the resource file whose value should be returned.</param>
        /// <returns>Localized string.</returns>
        public static string GetStr(string resourceName)
        {
            // A call with only a key binds here rather than to the params overload with an empty
            // array. All overloads share the one static _rb resource table.
            return GetStr(_rb, resourceName);
        }

        /// <summary>
        /// Gets a localized string, and inserts the culture value passed to it as a format item.
        /// </summary>
        /// <param name="resourceName">Key in the resource file whose value should be returned.</param>
        /// <param name="culture">Value inserted into the localized resource string.</param>
        /// <returns>Localized string with format items inserted.</returns>
        public static string GetStr( string resourceName, string culture )
        {
            // A call with exactly one extra string argument binds to this overload rather than the
            // params overload, because a fixed two-string signature is preferred over an expanded
            // params form. So GetStr("key", "x") arrives here with "x" as culture, even when it
            // was meant as a placeholder value.
            return GetStr( _rb, resourceName, culture );
        }

        /// <summary>
        /// Gets a localized string for the currently set locale, and inserts the parameters passed to it.
        /// </summary>
        /// <param name="resourceName">Key in the resource file whose value should be returned.</param>
        /// <param name="args">Replacement parameters to insert into the localized resource string.</param>
        /// <returns>Localized string with format items inserted.</returns>
        public static string GetStr(string resourceName, params object[] args)
        {
            // The args array is passed along as given. If it is null, or has one element per
            // placeholder, it goes on unchanged.
            return GetStr(_rb, resourceName, args);
        }

    }
}
