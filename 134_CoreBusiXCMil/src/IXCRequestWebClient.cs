/*
 * Declares how department lists and integrated-search data are fetched for a country or site. The
 * two department calls block and report success as a bool, with the document in an out parameter.
 * The two integrated-search calls instead report a success flag and a document through a callback.
 */
using System;
using Core.Data;
using Core.Data.Search;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.XCMil
{
    public interface IXCRequestWebClient
    {
        bool GetAllCountryDepartments(DepartmentRequestType requestType, ICoreState coreState, [Core.Sys.NotNull] out XCMILUIDepartmentsDoc allCountryDepartments);
        bool GetDownloadDepartmentList(CountryType country, ICoreState coreState, [Core.Sys.NotNull] out XCMILUpdateDepartmentsDoc updateDepartments);
        void GetIntegratedSearchMap(CountryType country, ICoreState coreState, Action<bool, IntegratedSearchMappingMappingDoc> callback);
        void GetIntegratedSearchDomains(ICoreState coreState, string siteName, Action<bool, IntegratedSearchDomains> callback);
    }
}
