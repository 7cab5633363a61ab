/*
 * Maps null to string.Empty and returns any other string unchanged.
 */
namespace Xceed.Utils.Strings
{
	internal class StringCheck
	{
	public static string ReplaceNull(string value)
	{
	if (value == null)
	return string.Empty;
	return value;
	}
	}
}
