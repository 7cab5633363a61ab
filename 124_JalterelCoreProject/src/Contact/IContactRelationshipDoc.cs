/*
 * A relationship entry: its type and the related name.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IContactRelationshipDoc {
    string Type { get; set; }

    string Name { get; set; }
  }
}
