/*
 * Returns a new Properties list of localized entries. Property.Localize changes and returns each
 * same object, so the source items change too.
 */
using Sketch.Busi;


namespace Shared.Extensions
{
  public static class PropertiesExtensions
  {
    public static Properties Localize(this Properties properties)
    {
      var localized_properties = new Properties();
      foreach(var property in properties)
      {
        localized_properties.Add(property.Localize());
      }
      return localized_properties;
    }
  }
}
