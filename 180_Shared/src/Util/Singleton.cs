namespace Shared.Util
{
    /// <summary>
    /// Lazily creates one shared T per closed generic type, on first access to Instance.
    /// </summary>
    public abstract class Singleton<T> : StaticStore<T> where T : new()
    {

        public static T Instance
        {
            get
            {
                // Double-checked lock (to avoid locking, once _instance is non-null). This is safe to put here.
                if (_instance == null)
                {
                    lock (_instancelock)
                    {
                        if (_instance == null)
                        {
                            _instance = new T();
                        }
                    }
                }
                return _instance;
            }
        }

        // Keep the constructor from a default constructor is created by compiler and can be accidentally called.
        protected Singleton() { }

        /// <summary>
        /// Being a static field of a generic class, there is one lock object per T, so different
        /// singleton types never contend.
        /// </summary>
        protected static object _instancelock = new object();

    }

    /// <summary>
    /// Holds the per-type static slot that Singleton fills; each T gets its own field.
    /// </summary>
    public abstract class StaticStore<T>
    {
        protected static T _instance;

        static StaticStore() { }

        protected StaticStore() { }

    }
}
