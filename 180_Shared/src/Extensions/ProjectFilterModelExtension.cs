/*
 * Produces a ProjFilterDoc for a filter name. GetFilterDoc first looks up a saved FILTER entry in
 * the user data for the state's user code. When there is no state, or the lookup fails or yields
 * no document, LoadDefaultFilter builds a default instead.
 */
using Core.Interface.ITables;
using Core.Sys.XactDocs;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Extensions
{
    public static class ProjectFilterModelExtension
    {
        public const string LOCAL_FILTER_NAME = "local";

        public static ProjFilterDoc GetFilterDoc(IXm8State xm8State, string filterName)
        {
            string filterFile = null;
            XactDoc filterDoc = null;

            if (xm8State != null)
            {
                // The null-conditional chain plus ?? false turns a missing CoreTables or UserData
                // into a failed lookup, so the default path runs instead of throwing.
                bool retVal = xm8State.CoreTables?.UserData?.Get(xm8State?.UserCode, UserDataType.FILTER,
                        filterName, ref filterFile, ref filterDoc) ?? false;
                if (retVal == true && filterDoc != null)
                {
                    ProjFilterDoc tempDoc = new ProjFilterDoc();
                    tempDoc.CloneReferenceFrom(filterDoc);
                    return tempDoc;
                }
            }
            return LoadDefaultFilter(filterName, xm8State?.UserCode);
        }

        private static ProjFilterDoc LoadDefaultFilter(string filterName, string userCode)
        {
            ProjFilterDoc doc = new ProjFilterDoc();

            doc.StatusReview = false;

            // The local filter only sets AllUsers and leaves every other setting at the
            // ProjFilterDoc defaults.
            if (filterName == LOCAL_FILTER_NAME)
            {
                doc.AllUsers = true;
                return doc;
            }

            doc.SetAllStatuses(false);
            doc.UseFilter = true;
            doc.FilterOff = false;
            doc.AllUsers = false;
            doc.IsCurrentUser = false;
            doc.XactInfos = false;
            doc.AllProfiles = true;
            // When xm8State was null, userCode is null, and the array holds one null entry.
            string[] users = { userCode };
            doc.SetUsers(users);

            return doc;
        }
    }
}
