using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    public static class XnetXm8Utils
    {
        /// <summary>
        /// Asynchronously fills list of requests from request.dat.
        /// </summary>
        /// <param name="profileCode">profile code</param>
        /// <param name="companyType">company type</param>
        /// <param name="requestItemType">One of <see cref="RequestItemType"/> types</param>
        /// <param name="tbl">state.Tables</param>
        /// <param name="callback">Callback for picklist data filling. IsSuccess, List of picklist strings.</param>
        public static void GetRequestDataAsync([NotNull] string profileCode, CompanyTypeEnum companyType,
                                      RequestItemType requestItemType, [NotNull] IGlobalData tbl, [NotNull] Action<bool, List<string>> callback)
        {
            // The callback always runs once the data arrives. Null bytes count as a failed load
            // and give an empty list, never a null one.
            tbl.GetAsync(GlobalDataType.RequestIni,
                bytes =>
                {
                    var isLoadSucceed = (bytes!=null);
                    List<string> picklist = new List<string>();
                    if (isLoadSucceed)
                        picklist = GetRequestData(profileCode, companyType, requestItemType, bytes);
                    callback(isLoadSucceed, picklist);
                });
        }

        /// <summary>
        /// Gets list of requests from request.dat.
        /// </summary>
        /// <param name="profileCode">profile code</param>
        /// <param name="companyType">company type</param>
        /// <param name="requestItemType">One of <see cref="RequestItemType"/> types</param>
        /// <param name="compressedProfileSettingsInstanceDataBytes">request.dat</param>
        /// <returns>list of picklist strings.</returns>
        public static List<string> GetRequestData([NotNull] string profileCode, CompanyTypeEnum companyType,
                                     RequestItemType requestItemType, [NotNull] byte[] compressedProfileSettingsInstanceDataBytes)
        {
            // Returns an empty list when the settings fail to load, when the profile has no
            // requests, or when nothing matches the type.
            List<string> picklist = new List<string>();
            ProfileSettingsDoc profileSettingsInstanceData = new ProfileSettingsDoc();
            // The second argument marks the bytes as compressed, matching the parameter name.
            if (profileSettingsInstanceData.Load(compressedProfileSettingsInstanceDataBytes, true))
            {
                var items = profileSettingsInstanceData.RequestsDoc.Get(companyType, profileCode);
                RequestItemDoc item;
                // GetFirst must succeed before the do-while, because the loop body reads item
                // before the first GetNext.
                if (items != null && items.GetFirst(out item))
                {
                    do
                    {
                        // Only items of the requested type are kept, in document order; duplicate
                        // names are not removed.
                        if (requestItemType == item.Type)
                            picklist.Add(item.Name);
                    }
                    while (items.GetNext(ref item));
                }
            }
            return picklist;
        }
    }
}
