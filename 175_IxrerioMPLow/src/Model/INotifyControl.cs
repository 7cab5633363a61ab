/*
 * Lets a control navigate to the location described by NotifyControlData.
 */
using Ixrerio.MP.Low.Data;

namespace Ixrerio.MP.Low.Model
{
  public interface INotifyControl
  {
    bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true);
  }
}
