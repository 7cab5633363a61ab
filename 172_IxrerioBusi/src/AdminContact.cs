/*
 * Translates an AdminContactType into two separate classifications: a ContactTypeEnum for claim
 * reps and estimators, and a company type string for contractors, references and agents.
 */
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
	/// <summary>
	/// AdminContact
	/// Maps an AdminContactType to its contact type and company type.
	/// </summary>
	public static class AdminContact
	{
		public static ContactTypeEnum GetContactType(AdminContactType type)
		{
			switch (type)
			{
				case AdminContactType.ClaimRep:
					return ContactTypeEnum.ClaimRep;
				case AdminContactType.Estimator:
					return ContactTypeEnum.Estimator;
			}
			// Any value not listed above, including Contractor, Reference and Agent, falls through
			// to Unknown.
			return ContactTypeEnum.Unknown;
		}

		public static string GetCompanyType(AdminContactType type)
		{
			switch (type)
			{
				case AdminContactType.Contractor:
					return "Contractor";
				case AdminContactType.Reference:
					return "Reference";
				case AdminContactType.Agent:
					return "Agency";
			}
			// Types without a company type, such as ClaimRep and Estimator, yield null, so callers
			// must handle a null string.
			return null;
		}
	}
}
