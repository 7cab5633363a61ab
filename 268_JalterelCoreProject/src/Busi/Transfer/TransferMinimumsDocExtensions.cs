/*
 * Manages the list of transfer minimums, adding an item only when no equal one exists and
 * otherwise returning the existing item's ID.
 */
using System.Linq;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferMinimumsDocExtensions
  {
    public static void CopyTo(this ITransferMinimumsDoc source, ITransferMinimumsDoc dest)
    {
      dest.Items.Clear();

      foreach (var srcItem in source.Items)
      {
        var destItem = dest.CreateItem();
        srcItem.CopyTo(destItem);
        dest.Items.Add(destItem);
      }
    }

    /// <summary>
    /// The copy starts with docToAdd's ID. The equality check ignores that ID, and it is replaced
    /// if the copy is added.
    /// </summary>
    public static int AddCopy(this ITransferMinimumsDoc doc, ITransferContainerDoc container, ITransferMinimumDoc docToAdd)
    {
      ITransferMinimumDoc newMin = doc.CreateItem();
      docToAdd.CopyTo(newMin);
      return doc.AddUnlessMatchExistsIgnoringID(newMin, container);
    }

    public static int Add(this ITransferMinimumsDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, int minRef, bool usedOutsideEstimate)
    {
      // Returns -1 when the project has no minimum with that reference.
      if (!projDoc.Get(minRef, out ProjDoc.IMinimumDoc projMin))
        return -1;

      return doc.Add(container, projDoc, projMin, usedOutsideEstimate);
    }

    public static int Add(this ITransferMinimumsDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, ProjDoc.IMinimumDoc min, bool usedOutsideEstimate)
    {
      var newMin = doc.CreateItem();
      newMin.FillFromProject(projDoc, min, usedOutsideEstimate);
      return doc.AddUnlessMatchExistsIgnoringID(newMin, container);
    }

    /// <summary>
    /// Returns the ID of the first item that is equal apart from ID; for example, a match with ID 7
    /// returns 7 and newDoc is not added. Only when nothing matches does newDoc get the container's
    /// next ID and join the list.
    /// </summary>
    public static int AddUnlessMatchExistsIgnoringID(this ITransferMinimumsDoc docs, ITransferMinimumDoc newDoc, ITransferContainerDoc container)
    {
      foreach (var doc in docs.Items)
      {
        if (doc.EqualsIgnoringID(newDoc))
          return doc.ID;
      }
      newDoc.ID = container.GetNextID();
      docs.Items.Add(newDoc);
      return newDoc.ID;
    }

    public static ITransferMinimumDoc GetByID(this ITransferMinimumsDoc docs, int id)
    {
      return docs.Items.FirstOrDefault(m => m.ID == id);
    }
  }
}
