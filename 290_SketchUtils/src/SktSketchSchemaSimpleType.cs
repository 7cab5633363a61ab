/*
 * Declares the recurrence and data-type enums used by the schema attributes, plus an attribute for
 * constructors and methods that records a data type, an enum name and a tag.
 */
using System;


namespace Sketch.Utils
{
    /// <summary>
    /// Values are explicit, so reordering members does not change stored numbers.
    /// </summary>
    public enum SktRecurrance
    {
		Unknown = 0,
        ZeroToOne = 1,
        One = 2,
        ZeroToThree = 3,
        ZeroToMany = 4,
        OneToMany = 5,
		Hide = 6
    }

    /// <summary>
    /// Members take implicit values from 0 upward, so inserting one renumbers all that follow, and
    /// Unknown is what an unset TypeOfData holds.
    /// </summary>
    public enum SktTypeOfData
    {
        Unknown,
        Element,
        type_string,
        type_xbool,
        type_integer,
        type_XWDateTime,
        type_date,
        type_enumeration,
        type_double,
        type_normalizedString,
        type_byteArray,
        type_unsignedInt,
        type_long,
        type_pointD,
        type_geomD
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
    public sealed class SktSketchSchemaSimpleTypeAttribute : Attribute
    {
        private SktTypeOfData _typeOfData;
        private string _fullEnumName;
        private string _tag;

        public SktTypeOfData TypeOfData { get { return _typeOfData; } set { _typeOfData = value; } }

        public string FullEnumName { get { return _fullEnumName; } set { _fullEnumName = value; } }

        public string TAG { get { return _tag; } set { _tag = value; } }
    }
}
