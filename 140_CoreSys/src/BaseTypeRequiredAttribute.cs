/*
 * Attribute holding the types given at construction, exposed through BaseTypes over the same
 * array; it may be applied several times and is itself marked as requiring Attribute.
 */
using System;
using System.Collections.Generic;

namespace Core.Sys
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=true, Inherited=true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        private readonly Type[] myBaseTypes;

        public BaseTypeRequiredAttribute(params Type[] baseTypes)
        {
            myBaseTypes = baseTypes;
        }

        public IEnumerable<Type> BaseTypes { get { return myBaseTypes; } } 
    }
}
