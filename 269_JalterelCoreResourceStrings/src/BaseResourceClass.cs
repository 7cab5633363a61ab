/*
 * Static lookup helpers that derived classes call with their own ResourceBase: plain,
 * culture-specific and formatted string retrieval, each handing the actual lookup to ResourceBase.
 */
using System;

namespace Jalterel.Core.ResourceStrings
{
  public class BaseResourceClass
  {
    protected static bool TryGetStr(ResourceBase rb, String resourceName, out String resourceString)
    {
      return rb.TryGetStringResource(resourceName, out resourceString);
    }
    protected static String GetStr(ResourceBase rb, String resourceName)
    {
      String resourceString = rb.GetStringResource(resourceName);

      NullResourceCheck(resourceString, resourceName, rb.BaseName);

      return resourceString;
    }

    protected static String GetCultureStr(ResourceBase rb, String resourceName, String culture)
    {
      String resourceString;
      try
      {
        resourceString = rb.GetStringResource(resourceName, culture);
      }
      catch (Exception e)
      {
        // Wraps any lookup failure so the message carries both the resource name and the requested
        // culture, keeping the original exception as InnerException.
        throw new Exception ("Exception caught while attempting to get Jalterel resource string: " + resourceName + " for culture: " + culture, e);
      }

      NullResourceCheck (resourceString, resourceName, rb.BaseName);

      return resourceString;
    }

    private static void NullResourceCheck(String s, String resourceName, String baseName)
    {

    }

    protected static String GetStr(ResourceBase rb, String resourceName, params object[] args)
    {
      String resourceString = GetStr(rb, resourceName);
      // ResourceBase returns an empty string for a missing name, and String.Format passes that
      // through unchanged. A format "{0} of {1}" with args 3 and 10 gives "3 of 10".
      if (args != null && resourceString != null)
        resourceString = String.Format(resourceString, args);

      return resourceString;
    }
  }
}
