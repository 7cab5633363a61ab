/*
 * MenuItemBase.ExecuteLeave calls SaveChanges on the data context, then SaveAction.
 */
using System;

namespace Ixrerio.MP.Low.Model
{
  public interface ISaveData
  {
    Action SaveAction { get; set; }

    void SaveChanges();
  }
}
