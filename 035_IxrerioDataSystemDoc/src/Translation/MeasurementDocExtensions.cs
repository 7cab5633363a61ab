/*
 * Returns a measurement's provider name, substituting the resource string RS.ROOF_VENDOR when the
 * caller asks for a default and the stored name is null or empty.
 */
using System;

using Core.Sys;
using Core.Sys.ScaledXML;

using Jalterel.Core.Project.SystemDoc;

using Ixrerio.Data.Res;

namespace Ixrerio.Data.SystemDoc.Translation {
    public static class MeasurementDocExtensions {

        public static string GetProviderName(this IMeasurementDoc self, bool useDefaultIfBlank)
        {
            string ret = self.ProviderName;
            if ( useDefaultIfBlank && ( String.IsNullOrEmpty(ret) ) )
                ret = RS.ROOF_VENDOR;
            return ret;
        }
    }
}
