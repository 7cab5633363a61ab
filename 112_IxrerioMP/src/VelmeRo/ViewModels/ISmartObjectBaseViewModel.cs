/*
 * Read-only view-model contract exposing a client name and two flags, none settable.
 */
namespace Ixrerio.MP.VelmeRo.ViewModels
{
    public interface ISmartObjectBaseViewModel
    {
        string ClientName { get; }

        bool IsGaltavex { get; }

        bool NotRemodeler { get; }
    }
}
