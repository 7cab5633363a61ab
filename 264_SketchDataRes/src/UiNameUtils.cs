using System;
using System.Reflection;
using Sketch.CoreEnumerations;

namespace Sketch.Data.Res {

	/// <summary>
	/// Utilities for the reporting of UI Names
	/// </summary>
	public static class UiNameUtils {

		/// <param name="e">The enum for which to retrieve the name.</param>
		/// <returns>The UI name of e</returns>
		/// <remarks>
		/// Retrieves the UI name from the associated UiNameAttribute, loads the resource 
		/// associated with the designated UiResourceAttribute.
		/// </remarks>
		public static string GetUiName(Enum e) {
			string rv = "";

			Type type = e.GetType();

			// Get the UiResourceAttribute we will use to find the method to apply to the type.
			UiResourceAttribute ra = null;
			// Only the first UiResourceAttribute on the enum type is used; attributes inherited
			// from elsewhere are not considered.
			object[] rattr = type.GetCustomAttributes(typeof(UiResourceAttribute), false);
			if(rattr != null && rattr.Length > 0) {
				ra = rattr[0] as UiResourceAttribute;
			}

			// Get the method we will use for loading resources.
			MethodInfo mi = null;
			if(ra != null && ra.ResourceType != null) {
				// The resource type must expose a static GetStr(string); otherwise mi stays null
				// and the default RC table is used.
				mi = ra.ResourceType.GetMethod("GetStr", new[] { typeof(string) });
			}

			MemberInfo[] mia = type.GetMember(e.ToString());
			// Values that match no named member, such as combined flags, or that lack exactly one
			// UiNameAttribute, give an empty string.
			if(mia != null && mia.Length == 1) {
				object[] attrs = mia[0].GetCustomAttributes(typeof(UiNameAttribute), false);
				if(attrs.Length == 1) {
					UiNameAttribute attr = attrs[0] as UiNameAttribute;
					if(mi == null) {
						// No ATTR or NO ATTR on the enumeration, so go to the default Resource.resx.
						rv = RC.GetStr(attr.Name);
					} else {
						// Use the specified resx
						rv = mi.Invoke(null, new object[] { attr.Name }) as string;
					}
				}
			}
			return rv;
		}
	}
}
