/*
 * An email entry wrapping one address string, with no validation declared.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IEmailDoc {
    string Address { get; set; }
  }
}
