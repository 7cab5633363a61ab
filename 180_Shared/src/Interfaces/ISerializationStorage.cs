/*
 * Generic contract that loads and saves one stored value of type T.
 */
namespace Shared.Interfaces
{
    public interface ISerializationStorage<T>
    {
        T Load();
        void Save(T o);
    }
}
