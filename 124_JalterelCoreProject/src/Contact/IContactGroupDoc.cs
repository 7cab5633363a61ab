/*
 * A single group-membership entry holding one group name.
 */
namespace Jalterel.Core.Project.Contact {

  public interface IContactGroupDoc {
    string Group { get; set; }
  }
}
