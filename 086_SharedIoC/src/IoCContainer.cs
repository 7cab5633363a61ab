using System;
using System.Collections.Generic;

namespace Shared.IoC
{
    /// <summary>
    ///     IoC Container that can be accessed through the Instance
    ///     Where dictionary is keyed on type.
    /// </summary>
    public class IoCContainer
    {
        #region Private Member

        private static readonly object _syncLock = new object();
        private static IoCContainer _instance;
        private readonly Dictionary<Type, object> _multiInstanceDictionary;
        private readonly Dictionary<Type, object> _singleInstanceDictionary;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Thread safe singleton accessor to the IoC Container
        /// </summary>
        public static IoCContainer Instance
        {
            get
            {
                lock (_syncLock)
                {
                    // The lock covers only creating the shared instance, so every caller gets the
                    // same container. The registration methods below take no lock.
                    return _instance ?? (_instance = new IoCContainer());
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The constructor is private, so Instance is the only way to get a container.
        /// </summary>
        private IoCContainer()
        {
            _multiInstanceDictionary = new Dictionary<Type, object>();
            _singleInstanceDictionary = new Dictionary<Type, object>();
        }

        /// <summary>
        ///     Returns an instance of ResolveType by looking up the dictionary and finding the reference to the object
        ///     associated with the ResolveType.
        /// </summary>
        /// <typeparam name="ResolveType">The Type to Resolve</typeparam>
        /// <returns>An instance of the Type ResolveType</returns>
        public ResolveType Resolve<ResolveType>()
            where ResolveType : class
        {
            var queryType = typeof(ResolveType);

            object instance;
            // Singletons are checked first. If a type is registered both ways, the singleton wins
            // until RemoveRegisteredType clears it.
            if (_singleInstanceDictionary.TryGetValue(queryType, out instance))
            {
                return ValidateAndReturnRegisteredSingleInstance<ResolveType>(instance);
            }

            if (_multiInstanceDictionary.TryGetValue(queryType, out instance))
            {
                return ValidateAndReturnRegisteredMultiInstance<ResolveType>(instance);
            }

            // An unregistered type yields null rather than an exception, so callers must check the
            // result.
            return null;
        }

        private RegisterType ValidateAndReturnRegisteredSingleInstance<RegisterType>(object registeredInstance)
        {
            // Registration stores only non-null instances, so this test fails only if the stored
            // object is not a RegisterType.
            if (registeredInstance is RegisterType)
            {
                return (RegisterType)registeredInstance;
            }

            var queryType = typeof(RegisterType);
            throw new ArgumentException("Cannot Resolve type " + queryType +
                                        " please register type. Or your type is registered incorrectly");
        }

        private RegisterType ValidateAndReturnRegisteredMultiInstance<RegisterType>(object registeredInstance)
        {
            // A Func<ImplementationType> is stored. Delegate covariance lets it cast to
            // Func<RegisterType> when ImplementationType is a reference type. Otherwise the cast
            // gives null and the exception below is thrown.
            var registeredCreateFunc = registeredInstance as Func<RegisterType>;
            if (registeredCreateFunc != null)
            {
                // The factory runs on every Resolve call, so each call gets a new object. A null
                // returned by the factory is passed through unchanged.
                var instance = registeredCreateFunc.Invoke();
                return instance;
            }

            var queryType = typeof(RegisterType);
            throw new ArgumentException("Cannot Resolve type " + queryType +
                                        " please register type. Or your type is registered incorrectly");
        }

        //Registration

        /// <summary>
        ///     Register a ImplementationType instance as a RegisterType singleton
        /// </summary>
        public void RegisterAsSingleton<RegisterType, ImplementationType>(ImplementationType singleton)
            where RegisterType : class
            where ImplementationType : RegisterType
        {
            if (singleton == null)
            {
                throw new ArgumentException("Cannot register null singleton");
            }

            var registrationType = typeof(RegisterType);
            // The indexer replaces any earlier singleton for this type instead of throwing on a
            // duplicate.
            _singleInstanceDictionary[registrationType] = singleton;
        }

        /// <summary>
        ///     Register a create instance func that can be used to create instances of the type ImplementationType as type RegisterType
        /// </summary>
        public void RegisterAsMultiInstance<RegisterType, ImplementationType>(Func<ImplementationType> createInstanceFunc)
            where RegisterType : class
            where ImplementationType : RegisterType
        {
            if (createInstanceFunc == null)
            {
                throw new ArgumentException("Cannot register null createInstanceFunc");
            }

            var registrationType = typeof(RegisterType);
            // A second registration replaces the earlier factory for the same type.
            _multiInstanceDictionary[registrationType] = createInstanceFunc;
        }

        /// <summary>
        ///     Removes a registered type
        /// </summary>
        public void RemoveRegisteredType<RegisterType>()
            where RegisterType : class
        {
            var queryType = typeof(RegisterType);
            // Both kinds of registration are removed. Removing a type that was never registered
            // does nothing.
            _singleInstanceDictionary.Remove(queryType);
            _multiInstanceDictionary.Remove(queryType);
        }

        #endregion
    }
}
