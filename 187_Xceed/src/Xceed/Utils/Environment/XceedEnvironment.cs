/*
 * Static accessor returning System.Environment.NewLine; the private constructor prevents
 * instances.
 */
namespace Xceed.Utils.Environment
{
  internal class XceedEnvironment
  {
    private XceedEnvironment()
    {
    }

    public static string NewLine
    {
      get
      {
        return System.Environment.NewLine;
      }
    }
  }
}
