/*
 * Describes one contact with type, name, best contact time, contact methods and a primary flag.
 */
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface INOLContactDoc {
    string Type { get; set; }

    string Name { get; set; }

    BestTimeToContactEnum BestTimeToContact { get; set; }

    bool SameAsClientPrimary { get; set; }

    IContactMethodsDoc ContactMethods { get; }

    bool Primary { get; set; }

    /// <summary>
    /// Key is get-only, so implementers supply it and callers cannot assign it.
    /// </summary>
    string Key { get; }
  }
}
