/*
 * Looks up string resources, optionally for a given culture or with arguments, by passing one
 * shared ResourceBase for this assembly's "Shared.Res" resources to static BaseResourceClass
 * helpers.
 */
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings;
namespace Shared.Res {

  public class RC : BaseResourceClass {
    /// <summary>
    /// Created once when the class initializes and reused by every lookup below.
    /// </summary>
    private static readonly ResourceBase _rb = new ResourceBase("Shared.Res", typeof(RC).Assembly);

    [NotNull]
    public static string GetStr([NotNull] string resourceName) {
      return BaseResourceClass.GetStr(_rb,resourceName);
    }

    [NotNull]
    public static string GetCultureStr(string resourceName, [NotNull] string culture) {
      return BaseResourceClass.GetCultureStr(_rb, resourceName, culture);
    }

    [NotNull]
    public static string GetStr([NotNull] string resourceName, params object[] args) {
      return BaseResourceClass.GetStr(_rb, resourceName,args);
    }
  }
}
