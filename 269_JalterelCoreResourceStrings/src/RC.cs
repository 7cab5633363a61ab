/*
 * Static entry point for this assembly's strings: one shared ResourceBase over the
 * "Jalterel.Core.ResourceStrings.ResxFiles" resources, with each GetStr overload forwarding to a
 * BaseResourceClass helper.
 */
using System;
using System.Reflection;

namespace Jalterel.Core.ResourceStrings
{
  public class RC : BaseResourceClass
  {
    private static readonly ResourceBase _rb = new ResourceBase("Jalterel.Core.ResourceStrings.ResxFiles", typeof (RC).GetTypeInfo().Assembly);

    public static String GetStr(String resourceName)
    {
      return GetStr(_rb, resourceName);
    }

    public static String GetStr(String resourceName, String culture)
    {
      return GetStr(_rb, resourceName, culture);
    }

    public static String GetStr(String resourceName, params object[] args)
    {
      return GetStr(_rb, resourceName, args);
    }

  }
}
