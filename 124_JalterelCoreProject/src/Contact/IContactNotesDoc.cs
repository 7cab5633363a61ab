/*
 * Contact notes kept as a single string, not a list.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IContactNotesDoc {
    string Notes { get; set; }
  }
}
