using System.Globalization;
using System.Threading;
using Jalterel.Core.Pricelist.Busi;

namespace Core.Sys {
  /// <summary>
  /// This class allows the current culture to be mocked for testing probably in future
  /// </summary>
  public class Xm8CurrentCultureInfo : ICurrentCultureInfo {
    #region Properties
    public CultureInfo CurrentCulture {
      get { return Thread.CurrentThread.CurrentCulture; }
      set { Thread.CurrentThread.CurrentCulture = value; }
    }

    public CultureInfo CurrentUICulture {
      get { return Thread.CurrentThread.CurrentUICulture; }
      set { Thread.CurrentThread.CurrentUICulture = value; }
    }
    #endregion
  }
}
