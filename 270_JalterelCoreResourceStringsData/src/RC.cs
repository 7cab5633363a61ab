using System.Reflection;

namespace Jalterel.Core.ResourceStrings.Data
{
    // Although it passes the path name where the resources are
    // the class is NOT looking at a TXT file so the whole
    // path does not need to be specified nor include the culture

    public class RC : BaseResourceClass
    {
        /// <summary>
        /// Built once per type from this class's namespace plus ".ResxFiles", so moving RC to
        /// another namespace changes the resource base name and lookups stop finding the embedded
        /// texts.
        /// </summary>
        private static readonly ResourceBase _rb = new ResourceBase($"{typeof(RC).Namespace}.ResxFiles", typeof(RC).GetTypeInfo().Assembly);

        static public string GetStr(string resourceName)
        {
            return GetStr(_rb, resourceName);
        }
        /// <summary>
        /// Overload taking values to fill into the looked-up text; both overloads share the single
        /// static _rb.
        /// </summary>
        static public string GetStr(string resourceName, params object[] args)
        {
            return GetStr(_rb, resourceName, args);
        }
    }
}
