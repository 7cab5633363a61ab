/*
 * Holds one process-wide container that maps a requested type to either a stored instance or a
 * factory delegate. Register calls fill one of two dictionaries keyed by the requested type, and
 * Resolve reads them back. Registering the same key again replaces the earlier entry.
 */
using System;
using System.Collections.Generic;

namespace Shared.IoC
{
    public class IoCContainer
    {
        private static readonly object _syncLock = new object();
        private static IoCContainer _instance;

        public static IoCContainer Instance
        {
            get
            {
                lock (_syncLock)
                {
                    // The first caller creates the container under the lock; every later caller
                    // gets that same object.
                    return _instance ?? (_instance = new IoCContainer());
                }
            }
        }

        /// <summary>
        /// Values are factory delegates. They are stored as object, so each lookup casts them back
        /// in ValidateAndReturnRegisteredMultiInstance.
        /// </summary>
        readonly Dictionary<Type, object> _multiInstanceDictionary;
        readonly Dictionary<Type, object> _singleInstanceDictionary;

        private IoCContainer()
        {
            _multiInstanceDictionary = new Dictionary<Type, object>();
            _singleInstanceDictionary = new Dictionary<Type, object>();
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            var typeToResolve = typeof(ResolveType);
            // Singletons are checked first, so a type registered both ways always resolves to its
            // singleton.
            if (_singleInstanceDictionary.TryGetValue(typeToResolve, out object registeredInstance))
                return ValidateAndReturnRegisteredSingleInstance<ResolveType>(registeredInstance);
            if (_multiInstanceDictionary.TryGetValue(typeToResolve, out registeredInstance))
                return ValidateAndReturnRegisteredMultiInstance<ResolveType>(registeredInstance);
            // A type with no registration yields null rather than throwing.
            return default(ResolveType);
        }

        private RegisterType ValidateAndReturnRegisteredSingleInstance<RegisterType>(object registeredInstance)
        {
            if (registeredInstance is RegisterType)
                return (RegisterType)registeredInstance;
            var typeToResolve = typeof(RegisterType);
            throw new ArgumentException("Cannot Resolve type " + typeToResolve + " please register type. Or your type is registered incorrectly");
        }

        private RegisterType ValidateAndReturnRegisteredMultiInstance<RegisterType>(object registeredInstance)
        {

            // A stored Func<Implementation> passes this check through Func's covariance when the
            // implementation is a class, so a factory for a concrete class satisfies a request for
            // its interface. Each Resolve invokes it again.
            if (registeredInstance is Func<RegisterType>)
                return ((Func<RegisterType>)registeredInstance).Invoke();
            var typeToResolve = typeof(RegisterType);
            throw new ArgumentException("Cannot Resolve type " + typeToResolve + " please register type. Or your type is registered incorrectly");
        }

        public void RegisterAsSingleton<RegisterType, ImplementationType>(ImplementationType singleton)
                where RegisterType : class
                where ImplementationType : RegisterType
        {
            // Stops null from being stored, where Resolve would then fail the type check and
            // throw.
            if (singleton == null)
                throw new ArgumentException("Cannot register null singleton");
            var typeToRegister = typeof(RegisterType);
            _singleInstanceDictionary[typeToRegister] = singleton;
        }

        public void RegisterAsMultiInstance<RegisterType, ImplementationType>(Func<ImplementationType> createInstanceFunc)
            where RegisterType : class
            where ImplementationType : RegisterType
        {
            if (createInstanceFunc == null)
                throw new ArgumentException("Cannot register null createInstanceFunc");
            var typeToRegister = typeof(RegisterType);
            // The key is RegisterType, not ImplementationType. Resolving the implementation type
            // directly finds nothing.
            _multiInstanceDictionary[typeToRegister] = createInstanceFunc;
        }
    }

}
