/*
 * Declares web requests that fetch country department documents, each reporting success and
 * filling an out document.
 */
using Core.Sys;

namespace Core.Data {
	public interface IXCMilDownloadWebRequest {
		bool GetAllCountryDepartments(DepartmentRequestType requestType, [NotNull] out XCMILUIDepartmentsDoc allCountryDepartments);

		bool GetDownloadDepartmentList(CountryType country, [NotNull] out XCMILUpdateDepartmentsDoc updateDepartments);
	}
}
