/*
 * Loads a project filter for the current user. A stored filter document is used when one exists
 * under the given name; otherwise a default is built. LOCAL_FILTER_NAME selects a broad default
 * covering all users, and any other name yields a filter limited to the current user's code with
 * every status off and all profiles included.
 */
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Extensions;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Extensions
{
    public static class ProjectFilterModelExtension
    {
        public const string LOCAL_FILTER_NAME = "local";

        public static ProjFilterDoc GetFilterDoc(this IXm8State xm8State, string filterName)
        {
            string val = null;
            XactDoc xactDoc = null;
            // Any null along the state, tables or user-data chain makes the comparison false, so
            // the default is returned. A stored document of another type also falls through to the
            // default.
            if(xm8State?.CoreTables?.UserData?.Get(xm8State?.UserCode, UserDataType.FilterModel, filterName, out val, out xactDoc) == true && xactDoc is ProjFilterDoc)
            {
                var filterDoc = new ProjFilterDoc();
                filterDoc.CloneReferenceFrom(xactDoc);
                return filterDoc;
            }
            return LoadDefaultFilter(filterName, xm8State?.UserCode);
        }

        static ProjFilterDoc LoadDefaultFilter(string filterName, string userCode)
        {
            var filterDoc = new ProjFilterDoc();
            filterDoc.StatusReview = false;
            if(filterName == LOCAL_FILTER_NAME)
            {
                filterDoc.AllUsers = true;
                return filterDoc;
            }
            filterDoc.SetAllStatuses(false);
            filterDoc.UseFilter = true;
            filterDoc.FilterOff = false;
            filterDoc.AllUsers = false;
            filterDoc.IsCurrentUser = false;
            filterDoc.XactInfos = false;
            filterDoc.AllProfiles = true;
            var users = new string[]{userCode};
            filterDoc.SetUsers(users);
            return filterDoc;
        }
    }
}
