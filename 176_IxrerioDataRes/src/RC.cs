/*
 * Gives static string lookups for this assembly: each method forwards its arguments, plus one
 * shared ResourceBase, to the inherited helper of the same name.
 */
using System.Resources;
using Core.Sys;

namespace Ixrerio.Data.Res
{
  public class RC : BaseResourceClass
  {
    private static readonly ResourceBase _rb;

    public RC() : base()
    {
    }

    static RC()
    {
      // The static constructor runs before any static member is used, so every forwarder sees this
      // one instance, keyed to this base name and to RC's assembly.
      _rb = new ResourceBase("Ixrerio.Data.Res", typeof(RC).Assembly);
    }

    [NotNull]
    public static string GetStr([NotNull] string resourceName)
    {
      return GetStr(RC._rb, resourceName);
    }

    [NotNull]
    public static string GetCultureStr(string resourceName, [NotNull] string culture)
    {
      return GetCultureStr(RC._rb, resourceName, culture);
    }

    [NotNull]
    public static string GetCultureStr([NotNull] string resourceName, [NotNull] string culture, params object[] args)
    {
      string result = GetCultureStr(RC._rb, resourceName, culture, args);

      return result;
    }

    [NotNull]
    public static string GetStr([NotNull] string resourceName, params object[] args)
    {
      return GetStr(RC._rb, resourceName, args);
    }
  }
}
