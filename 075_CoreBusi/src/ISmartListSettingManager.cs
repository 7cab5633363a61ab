/*
 * Loads settings for a smart list by numeric ID and saves them back.
 */
using Core.Data;

namespace Core.Busi
{
    public interface ISmartListSettingManager
    {
        SmartListDoc LoadSLSettings(int smartListID);
        void SaveSLSettings(SmartListDoc smartListDoc);
    }
}
