/*
 * Holds the product name, application and product type that ApplicationData sets and reads.
 */
using Core.Sys;

namespace Core.Data {
  public class ApplicationInfo {
    internal string ProductName;
    internal ApplicationEnum Application;
    internal RTTProductTypeEnum RttProductType;

    internal ApplicationInfo() { }
  }
}
