/*
 * Gives access to the manager that loads and saves smart list settings.
 */
using Core.Sys;

namespace Core.Busi
{
    public interface IProvideSmartListSettingManager
    {
        ISmartListSettingManager SmartListSettingManager { get; }
    }
}
