/*
 * Converts a task's payload to a string and restores it from one.
 */
namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface IPayloadSerializer
	{
    string SerializePayload();
    void DeserializePayload(string str);
	}
}
