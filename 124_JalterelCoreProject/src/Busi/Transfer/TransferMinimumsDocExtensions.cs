using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferMinimumsDocExtensions
  {
    /// <summary>
    /// Replaces the destination contents with copies, keeping source IDs, so existing destination
    /// items are discarded.
    /// </summary>
    public static void CopyTo(this ITransferMinimumsDoc source, ITransferMinimumsDoc dest)
    {
      dest.Items.Clear();
      foreach (var min in source.Items)
      {
        var newMin = dest.CreateItem();
        min.CopyTo(newMin);
        dest.Items.Add(newMin);
      }
    }

    /// <summary>
    /// The copy is added through the duplicate check, so the returned ID may belong to an existing
    /// item rather than the copy.
    /// </summary>
    public static int AddCopy(this ITransferMinimumsDoc doc, ITransferContainerDoc container, ITransferMinimumDoc docToAdd)
    {
      var newMin = doc.CreateItem();
      docToAdd.CopyTo(newMin);
      return doc.AddUnlessMatchExistsIgnoringID(newMin, container);
    }

    /// <summary>
    /// Returns -1 when the project has no minimum with the given reference.
    /// </summary>
    public static int Add(this ITransferMinimumsDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, int minRef, bool usedOutsideEstimate)
    {
      IMinimumDoc min;
      if (!projDoc.Get(minRef, out min))
        return -1;

      return doc.Add(container, projDoc, min, usedOutsideEstimate);
    }

    /// <summary>
    /// Adds the minimum doc to the collection unless an existing item matches it, ignoring the ID.
    /// If there's a match, the existing ID is returned.  If there's no match, an ID is assigned
    /// from the container, the min is added to the collection, and the new ID is returned.
    /// </summary>
    /// <param name="docs"></param>
    /// <param name="newDoc"></param>
    /// <param name="container"></param>
    /// <returns></returns>
    public static int AddUnlessMatchExistsIgnoringID(this ITransferMinimumsDoc docs, ITransferMinimumDoc newDoc, ITransferContainerDoc container)
    {
      // The first item equal apart from ID wins; its ID is returned and newDoc is not added.
      foreach (var min in docs.Items)
      {
        if (min.EqualsIgnoringID(newDoc))
          return min.ID;
      }

      // IDs come from the container, so they stay unique across all of its collections that use
      // GetNextID.
      newDoc.ID = container.GetNextID();
      docs.Items.Add(newDoc);

      return newDoc.ID;
    }

    /// <summary>
    /// Returns null when no item has the ID.
    /// </summary>
    public static ITransferMinimumDoc GetByID(this ITransferMinimumsDoc docs, int id)
    {
      return
        docs.Items.FirstOrDefault(m => m.ID == id);

    }

    public static int Add(this ITransferMinimumsDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, IMinimumDoc min, bool usedOutsideEstimate)
    {
      var newDoc = doc.CreateItem();
      newDoc.FillFromProject(projDoc, min, usedOutsideEstimate);

      return doc.AddUnlessMatchExistsIgnoringID(newDoc, container);
    }
  }
}
