/*
 * Phone collection with get-only primary and alternate email entries.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact {
  public interface IContactMethodsDoc : ICollectionDoc<IPhoneDoc> {
    IEmailDoc Email { get; }

    IEmailDoc AltEmail { get; }
  }
}
