namespace Core.Sys
{
    using System;

    /// <summary>
    /// Indicates which parts of a target element are used implicitly
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Same as <see cref="Itself"/>.
        /// </summary>
        Default = Itself,

        /// <summary>
        /// Default behaviour of attribute with target element.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Can be applied to all or a subset of attributes or fields on a object like a struct or class when 
        /// performing input/output/transfer.
        /// </summary>
        Members = 2,

        /// <summary>
        /// The element itself and its members.
        /// </summary>
        WithMembers = Itself | Members
    }
}
