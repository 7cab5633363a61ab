/*
 * A single source entry for a contact, held as one string.
 */
namespace Jalterel.Core.Project.Contact {
  
  public interface IContactSourceDoc {
    string Source { get; set; }
  }
}
