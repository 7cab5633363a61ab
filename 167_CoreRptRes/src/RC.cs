/*
 * Static helpers fetch strings from this assembly's Core.Rpt.Res resources through one shared
 * ResourceBase, optionally for an overriding culture or filled in with String.Format arguments.
 */
using Core.Sys;
using System.Reflection;
using System;

namespace Core.Rpt.Res {
    public class RC : BaseResourceClass {
        private static ResourceBase _rb = new ResourceBase("Core.Rpt.Res", typeof(RC).Assembly);

		public static string GetStr(string key) { return GetStr(_rb, key); }
		public static string GetCultureStr(string resourceName, string overrideCultureCode) { 
			// A null or empty culture code falls back to the default lookup.
			if(String.IsNullOrEmpty(overrideCultureCode)) return GetStr(resourceName); 
			return GetCultureStr(_rb, resourceName, overrideCultureCode); 
		}
        public static string GetStr(string resourceName,params object[] args){            
            var s=GetStr( resourceName);
            // A null lookup result or null args skips formatting and returns the raw string.
            if(args!=null&&s!=null){
                s=String.Format(s, args);
            }
            return s;
        }
    }

}
