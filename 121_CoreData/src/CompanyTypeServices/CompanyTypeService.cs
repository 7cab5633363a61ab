using Core.Sys;

namespace Core.Data.CompanyTypeServices
{
	/// <summary>
	/// CompanyTypeService defines the company type related services
	/// </summary>
	public static class CompanyTypeService
	{
		/// <summary>
		/// Check if it's SOLLATRO Assessor company type
		/// </summary>
		/// <param name="companyType">Company type</param>
		/// <param name="appRegion">Application region</param>
		/// <returns>True for an assessor company type in the Australian region</returns>
		public static bool CheckSOLLATROCompanyType(int companyType, ApplicationRegionEnum appRegion)
		{
			// Both conditions must hold: company type 903 in any other region, or another type in
			// Australia, returns false.
			return companyType == 903 && appRegion == ApplicationRegionEnum.Australia;
		}
	}
}
