/*
 * Describes an adjuster by type and name, with get-only contact-method and address sub-documents.
 */
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface INOLAdjusterDoc {
    string Type { get; set; }

    string Name { get; set; }

    IContactMethodsDoc ContactMethods { get; }

    IAddressDoc Address { get; }
  }
}
