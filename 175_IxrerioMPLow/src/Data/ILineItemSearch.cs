/*
 * Contract for searching line items by text, validating it to an int, and messaging.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Ixrerio.MP.Low.Data
{
  public interface ILineItemSearch
  {
    void Search(string searchText, bool keepFocus = true);
    bool Validate(string searchText, out int parsedVal);
    void SendMessage<TMessage>(TMessage message);
    Messenger GetMessenger();
  }
}
