/*
 * Attribute flagging whether an element needs localization; it may appear once per element and is
 * inherited.
 */
using System;

namespace Core.Sys
{
[AttributeUsage(System.AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizationRequiredAttribute : Attribute, IEquatable<LocalizationRequiredAttribute>
    {
        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        public bool Required { get; set; }

        /// <summary>
        /// Two instances are equal when their Required flags match; a null or an object of another
        /// type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var attribute = obj as LocalizationRequiredAttribute;
            return attribute != null && attribute.Required == Required;
        }

        public bool Equals(LocalizationRequiredAttribute attribute)
        {
            return attribute != null && attribute.Required == Required;
        }

        /// <summary>
        /// Uses Attribute's own hash code rather than one derived from Required.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
