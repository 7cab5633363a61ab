/*
 * Answers yes-or-no questions about a driver, and each answer checks a fixed list of enum values,
 * so a driver missing from a list gets false.
 */
namespace Core.Sys
{
	public static class DriverEnumExtensions
	{
		public static bool EmptyIsNull(this DriverEnum driver)
		{
			return driver == DriverEnum.Oracle;
		}

		public static bool IsOnline(this DriverEnum driver)
		{
			return driver == DriverEnum.OnlineEst
				|| driver == DriverEnum.OnlineXact;
		}

		public static bool IsCaseSensitive(this DriverEnum driver)
		{
			return driver == DriverEnum.PostgreSQL
				|| driver == DriverEnum.OnlineEst
				|| driver == DriverEnum.OnlineXact;
		}
	}
}
