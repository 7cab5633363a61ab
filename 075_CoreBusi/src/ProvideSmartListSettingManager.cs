/*
 * Static slot holding the smart list setting manager, assigned by callers.
 */
namespace Core.Busi
{
    public class ProvideSmartListSettingManager
    {
        public static ISmartListSettingManager SmartListSettingManager { get; set; }
    }
}
