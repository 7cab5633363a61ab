/*
 * Turns a null string into an empty one and returns any other string unchanged.
 */
namespace Xceed.Utils.Strings
{
  internal class StringHelper
  {
    public static string ReplaceNull(string value)
    {
      if (value == null)
        return string.Empty;

      return value;
    }
  }
}
