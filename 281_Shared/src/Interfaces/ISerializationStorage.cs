namespace Shared.Interfaces
{
    /// <summary>
    /// Serialization/Deserialization to Data Store
    /// </summary>
    public interface ISerializationStorage<T>
    {
        /// <summary>
        /// Reads and writes one object of type T to the backing store.
        /// </summary>
        T Load();
        void Save(T o);
    }
}
