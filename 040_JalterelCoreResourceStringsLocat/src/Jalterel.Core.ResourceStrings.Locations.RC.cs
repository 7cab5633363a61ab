/*
 * Builds one ResourceBase over this assembly's ResxFiles resources in the static constructor and
 * passes it to BaseResourceClass.GetStr on every lookup.
 */
namespace Jalterel.Core.ResourceStrings.Locations
{
    using System.Reflection;

    public class RC : BaseResourceClass
    {
        private static readonly ResourceBase _rb = null;
        static RC()
        {
            RC._rb = new ResourceBase("Jalterel.Core.ResourceStrings.Locations.ResxFiles", typeof(RC).GetTypeInfo().Assembly);
        }

        public RC()
        {
        }

        public static string GetStr(string resourceName) =>
            BaseResourceClass.GetStr(RC._rb, resourceName);

        /// <summary>
        /// A single string after the name binds here rather than to params, yet it is forwarded as
        /// the same one-element array.
        /// </summary>
        public static string GetStr(string resourceName, string culture) =>
            BaseResourceClass.GetStr(RC._rb, resourceName, new object[] { culture });

        public static string GetStr(string resourceName, params object[] args) =>
            BaseResourceClass.GetStr(RC._rb, resourceName, args);
    }
}
