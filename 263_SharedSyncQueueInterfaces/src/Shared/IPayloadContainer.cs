/*
 * A payload serializer whose payload can be set to a typed value.
 */
namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface IPayloadContainer<PayloadType> : IPayloadSerializer
  {
    PayloadType Payload { set; }
  }
}
