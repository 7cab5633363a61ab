/*
 * Filter state shared through a messenger hub, with a dirty flag and a show-all-users setting.
 */
using TinyMessenger;

namespace Shared.Interfaces
{
    public interface IFilterModel
    {
        ITinyMessengerHub MessengerHub { get; }
        bool ShowAllUsers { get; set; }
        bool IsDirty { get; set; }
        void SetShowAllUsers(bool showAll);
        bool GetShowAllUsers();
    }
}
