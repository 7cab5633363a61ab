/*
 * Copies an embedded PL document by calling the CopyTo of each of its seven parts, Units through
 * Minimums, with each call writing into dest's existing part. Those CopyTo methods come from the
 * Pricelist and SuppEvent extension namespaces imported here.
 */
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class EmbeddedPLDocExtensions {
    public static void CopyTo(this IEmbeddedPLDoc source, IEmbeddedPLDoc dest) {
      source.Units.CopyTo(dest.Units);
      source.ItemTags.CopyTo(dest.ItemTags);
      source.SumItems.CopyTo(dest.SumItems);
      source.Components.CopyTo(dest.Components);
      source.SupportingEvents.CopyTo(dest.SupportingEvents);
      source.Categories.CopyTo(dest.Categories);
      source.Minimums.CopyTo(dest.Minimums);
    }
  }
}
