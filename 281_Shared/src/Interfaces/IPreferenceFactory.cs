/*
 * Factory whose single Create method supplies an IPreferences instance.
 */
namespace Shared.Interfaces
{
    public interface IPreferenceFactory
    {
        IPreferences Create();
    }
}
