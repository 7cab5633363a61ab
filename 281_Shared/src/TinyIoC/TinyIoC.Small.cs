namespace TinyIoC
{
    // Approximate Meets:
    // Castle Windsor 2.5
    // Ninject 2

    /// <summary>
    /// Defines actions to take when a duplicate implementation is registered
    /// </summary>
    public enum DuplicateImplementationActions
    {
        /// <summary>
        /// Register the new implementation replacing the current one if any
        /// </summary>
        RegisterSingle,

        /// <summary>
        /// Register multiple versions of the implementation 
        /// </summary>
        RegisterMultiple,

        /// <summary>
        /// Fail, throwing an exception
        /// </summary>
        Fail
    }

    /// <summary>
    /// Defines actions to take when a named resolution fails
    /// </summary>
    public enum NamedResolutionFailureActions
    {
        /// <summary>
        /// Attempt to resolve the unnamed type
        /// </summary>
        AttemptUnnamedResolution,

        /// <summary>
        /// Fail, throwing an exception
        /// </summary>
        Fail
    }

    /// <summary>
    /// Defines how to handle unregistered types being resolved
    /// </summary>
    public enum UnregisteredResolutionActions
    {
        /// <summary>
        /// Attempt to resolve the type before failing if the type is a class
        /// </summary>
        AttemptResolve,

        /// <summary>
        /// Fail, throwing an exception
        /// </summary>
        Fail,

        /// <summary>
        /// As only generics will always be instantiated this is sometimes required
        /// </summary>
        GenericsOnly
    }
}
