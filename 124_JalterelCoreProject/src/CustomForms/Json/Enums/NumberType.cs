/*
 * How a numeric form control reads its value: integer, currency, decimal, percent or measurement.
 */
namespace Jalterel.Core.Project.CustomForms.Json.Enums
{
	public enum NumberType
	{
		Int = 0,
		Currency = 1,
		Double = 2,
		Percent = 3,
		Measurement = 4,
    }
}
