/*
 * How a date control captures a value: date only, date with time, or month.
 */
namespace Jalterel.Core.Project.CustomForms.Json.Enums
{
	public enum DateType
	{
		Date = 0,
		DateTime = 1,
		MonthOnly = 2,
	}
}
