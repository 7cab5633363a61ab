/*
 * Company contact base plus primary contact name and position strings.
 */
namespace Jalterel.Core.Project.Contact {
  public interface ICompanyDoc : IContactBaseDoc {
    string PrimaryContact { get; set; }
    
    string PrimaryContactPosition { get; set; }
  }
}
