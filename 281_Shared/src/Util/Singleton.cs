/*
 * Lazily creates one shared instance per type argument T, guarded by a double-checked lock.
 */
namespace Shared.Util {
    public abstract class Singleton<T> : StaticStore<T> where T : new() {
        protected static object _instancelock = new object();

        public static T Instance {
            get {
                if ( _instance == null ) {
                    lock ( _instancelock ) {
                        // The second check inside the lock stops two threads that both saw null
                        // from each creating a T.
                        if ( _instance == null ) {
                            _instance = new T();
                        }
                    }
                }
                return _instance;
            }
        }
    }

    public abstract class StaticStore<T> {
        protected static T _instance = default(T);
    }
}
