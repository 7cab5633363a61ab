/*
 * Shared contact fields: name, status, quick code and photo text, with get-only addresses,
 * methods, notes, groups and photos sub-documents edited in place rather than replaced.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IContactBaseDoc {
    string XactNetAddress { get; set; }
    
    string Status { get; set; }
    
    string Photo { get; set; }

    string Name { get; set; }

    string QuickCode { get; set; }

    IAddressesDoc Addresses { get; }

    IContactMethodsDoc ContactMethods { get; }

    IContactNotesDoc Notes { get; }

    IContactGroupsDoc Groups { get; }

    IContactPhotosDoc Photos { get; }
  }
}
