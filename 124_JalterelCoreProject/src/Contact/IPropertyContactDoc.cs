/*
 * Contact with a building number and contact text for a property.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IPropertyContactDoc : IContactDoc, IContactBaseDoc {
    string BuildingNumber { get; set; }

    string Contact { get; set; }
  }
}
