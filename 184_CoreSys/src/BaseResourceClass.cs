using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Resources;
using System.Runtime;
using System.Threading;

namespace Core.Sys
{
  /// <summary>
  /// Allow easy access to resource files
  /// </summary>
  public class BaseResourceClass
  {

    /// <summary>
    /// Get the value of the specified string resource
    /// </summary>
    /// <param name="rb">Resource base</param>
    /// <param name="resourceName">name of resource</param>
    /// <returns>value of resource</returns>
    protected static string GetStr([NotNull] ResourceBase rb, [NotNull] string resourceName)
    {
      var s = rb.GetStringResource(resourceName);

      NullResourceCheck(s, resourceName, rb.BaseName);

      return s;
    }

    public static string GetCulture()
    {
      return Thread.CurrentThread.CurrentUICulture.Name;
    }
    /// <summary>
    /// Get the value of the specified string resource
    /// </summary>
    /// <param name="rb">Resource base</param>
    /// <param name="resourceName">name of resource</param>
    /// <param name="culture">culture id to use</param>
    /// <returns>value of resource</returns>
    protected static string GetCultureStr([NotNull] ResourceBase rb, [NotNull] string resourceName, [NotNull] string culture)
    {
      string s;
      try
      {
        s = rb.GetStringResource(resourceName, culture);
      }
      catch(Exception e)
      {
        System.Diagnostics.Debug.WriteLine("Exception caught while attempting to get Jalterel resource string: " + resourceName + " for culture: " + culture);
        throw new Exception("Exception caught while attempting to get Jalterel resource string: " + resourceName + " for culture: " + culture, e);
      }

      NullResourceCheck(s, resourceName, rb.BaseName);

      return s;
    }

    protected static string GetCultureStr([NotNull] ResourceBase rb, [NotNull] string resourceName, [NotNull] string culture, [CanBeNull] params object[] args)
    {
      string s = GetCultureStr(rb, resourceName, culture);

      // Formatting is skipped when there are no args or the string is null; otherwise braces in
      // the resource must be valid format items or string.Format throws.
      if(args != null && s != null)
        s = string.Format(s, args);

      return s;
    }

    /// <summary>
    /// Has an empty body, so null resource strings are passed through to callers unchanged.
    /// </summary>
    private static void NullResourceCheck(string s, string resourceName, string baseName)
    {
    }

    /// <summary>
    /// Get the value of the specified string resource.  If there are
    /// arguments, use string.Format to format the value using the supplied
    /// arguments.
    /// </summary>
    /// <param name="rb">Resource base</param>
    /// <param name="resourceName">resource name</param>
    /// <param name="args">range parameters for formatting resource</param>
    /// <returns>the resource string</returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [CanBeNull]
    protected static string GetStr([NotNull] ResourceBase rb, [NotNull] string resourceName, [CanBeNull] params object[] args)
    {
      string s = GetStr(rb, resourceName);

      if(args != null && s != null)
        s = string.Format(s, args);

      return s;
    }

    /// <summary>
    /// Get the value of the specified image resource
    /// </summary>
    /// <param name="rb">Resource base</param>
    /// <param name="resourceName">name of resource</param>
    /// <returns>value of resource</returns>
    protected static byte[] GetImageResource([NotNull] ResourceBase rb, string resourceName)
    {
      return rb.GetImageResource(resourceName);
    }

    /// <summary>
    /// Get the value of the specified resource stream
    /// </summary>
    /// <param name="rb">Resource base</param>
    /// <param name="resourceName">name of resource</param>
    /// <returns>open stream</returns>
    protected static Stream GetResourceStream([NotNull] ResourceBase rb, string resourceName)
    {
      return rb.GetResourceStream(resourceName);
    }

    /// <summary>
    /// Get the value of the specified xml resource
    /// </summary>
    /// <param name="rb">Resource base</param>
    /// <param name="resourceName">name of resource</param>
    /// <returns>the xml resource</returns>
    protected static ScaledXML.Document GetXmlResource([NotNull] ResourceBase rb, string resourceName)
    {
      return rb.GetXmlResource(resourceName);
    }

    protected static ResourceSet GetStringResourceSet([NotNull] ResourceBase rb, [NotNull] string overrideCultureCode, bool createIfNotExists, bool tryParents)
    {
      return rb.GetStringResourceSet(overrideCultureCode, createIfNotExists, tryParents);
    }

    protected static ResourceSet GetResourceSet([NotNull] ResourceBase rb, [NotNull] string overrideCultureCode, bool createIfNotExists, bool tryParents)
    {
      return rb.GetResourceSet(overrideCultureCode, createIfNotExists, tryParents);
    }
  }
}
