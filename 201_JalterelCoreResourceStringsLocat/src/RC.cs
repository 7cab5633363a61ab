/*
 * Looks up named strings by passing them, with one shared ResourceBase, to the inherited
 * two-argument GetStr.
 */
using System.Reflection;

namespace Jalterel.Core.ResourceStrings.Locations
{
    public class RC : BaseResourceClass
    {
		public static string GetStr(string resourceName) => GetStr(_rb, resourceName);
		    
        /// <summary>
        /// Built once from a base name and the assembly that contains RC.
        /// </summary>
        private static readonly ResourceBase _rb = new ResourceBase(
            "Jalterel.Core.ResourceStrings.Locations.ResxFiles",
            typeof(RC).GetTypeInfo().Assembly);
    }
}
