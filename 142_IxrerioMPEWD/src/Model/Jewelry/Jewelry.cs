/*
 * Small holder classes that each wrap one delegate in a settable property, plus two field
 * attributes and a generic EnumWrapper that presents enum members by display text. EnumWrapper is
 * created from a value, a name, a list, the whole enum, or the ToString text of an attribute. Its
 * Description reads the Description attribute lazily and passes it through RC.GetStr, falling back
 * to the member name. Equality and hashing use only the wrapped value, so separately created
 * wrappers of the same member compare equal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Data.Search;
using Core.Interface.IDatabase;
using Core.Sys;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Data.Res;
using RC = Ixrerio.Data.Res.RC;


namespace Ixrerio.MP.EWD.Model.Jewelry
{
    /// <summary>
    /// Mutable holder for one delegate; every piece of code sharing the instance sees later
    /// assignments or a reset to null.
    /// </summary>
    internal class ActionReference<T>
    {
        [CanBeNull]
        public Action<T> Action { get; set; }
    }

    internal class ActionReference<A,B>
    {
        [CanBeNull]
        public Action<A,B> Action { get; set; }
    }

    internal class LambdaReference
    {
        [CanBeNull]
        public Action Action { get; set; }
    }
    
    internal class SearchCompletedHandlerReference {

        [CanBeNull]
        public SearchCompletedHandler Handler { get; set; }
    }

    public class EventHandlerReference
    {
        [CanBeNull]
        public EventHandler Handler { get; set; }
    }

    public class RoutedEventHandlerReference
    {
        [CanBeNull]
        public System.Windows.RoutedEventHandler Handler { get; set; }
    }

    public class EventHandlerReference<T> where T: EventArgs
    {
        [CanBeNull]
        public EventHandler<T> Handler { get; set; }
    }

    /// <summary>
    /// ToString returns the question, which lets GetEnumWrapperFromAttribute find a member by its
    /// question text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class AdditionalQuestion : Attribute
    {
        public string Question { get; set; }

        /// <summary>
        /// Use this attribute to return additional question for Enum
        /// </summary>
        public AdditionalQuestion(string question)
        {
            Question = question;
        }

        public override string ToString()
        {
            return Question;
        }
    }

    /// <summary>
    /// Text is passed through RC.GetStr by EnumWrapper before it is displayed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class Description : Attribute
    {
        public string Text { get; set; }

        /// <summary>
        /// Use this attribute to return displayed string for Enum
        /// </summary>
        public Description(string text)
        {
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// T must be an enum type. The struct constraint also admits other value types, for which the
    /// Enum calls used here throw ArgumentException.
    /// </summary>
    public class EnumWrapper<T> : IEquatable<EnumWrapper<T>> where T : struct
    {
        private readonly T _value;
        public T Value { get { return _value; } }
        private EnumWrapper(T value)
        {
            _value = value;
        }

        private string _description;

        /// <summary>
        /// Computed on first read and kept once non-null, so the reflection and resource lookup run
        /// only once per wrapper.
        /// </summary>
        public string Description
        {
            get
            {
                if (_description == null)
                {
                    _description = GetDescription();
                }
                return _description;
            }
        }

        /// <summary>
        /// Makes one wrapper per element, keeping the order and any duplicates.
        /// </summary>
        public static List<EnumWrapper<T>> GetList(List<T> enumValues)
        {
            var enums = enumValues.Select(enumValue => new EnumWrapper<T>(enumValue));

            return enums.ToList();

        }

        public static EnumWrapper<T> Get(T value)
        {
            return new EnumWrapper<T>(value);
        }

        public static EnumWrapper<T> GetByName(string name)
        {
            // A null or undefined name returns null instead of throwing. The match is
            // case-sensitive, so a name differing only in case returns null.
            if (name == null || !Enum.IsDefined(typeof(T), name)) return null;
            return new EnumWrapper<T>((T)Enum.Parse(typeof(T), name, false));
        }

        private string GetDescription()
        {
            Type type = typeof(T);
            // Reflection finds the field for the value's name. Without a Description attribute,
            // the plain member name is returned unlocalized.
            string name = _value.ToString();
            MemberInfo[] memInfo = type.GetMember(name);
            object[] attributes = memInfo[0].GetCustomAttributes(typeof(Description), false);
            if (attributes.Length == 0) return name;
            string text = ((Description)attributes[0]).Text;
            return RC.GetStr(text);
        }

        /// <summary>
        /// Get the specified attribute object for the enum
        /// </summary>
        public X GetAttribute<X>()
        {
            // Returns the first X attribute on the member, or default(X) when there is no such
            // member or attribute.
            Type type = typeof(T);
            string name = _value.ToString();
            MemberInfo[] memInfo = type.GetMember(name);
            if (memInfo.Length > 0)
            {
                object[] attributes = memInfo[0].GetCustomAttributes(typeof(X), false);
                if (attributes.Length > 0)
                {
                    return (X)attributes[0];
                }
            }
            return default(X);
        }

        /// <summary>
        /// Scans the members in Enum.GetValues order and returns the first whose attribute text
        /// matches exactly, or null if none matches.
        /// </summary>
        public static EnumWrapper<T> GetEnumWrapperFromAttribute<X>(string desiredAttributeAsString)
        {
            var allEnums = GetValues();

            foreach (var allEnum in allEnums)
            {
                // Members that lack attribute X are skipped.
                var attribute = allEnum.GetAttribute<X>();
                if (attribute == null) continue;
                var attributeString = attribute.ToString();

                if (attributeString == desiredAttributeAsString)
                {
                    return allEnum;
                }
            }

            return null;
        }

        public override string ToString()
        {
            // Falls back to the raw value name if Description is null.
            return Description ?? Value.ToString();
        }

        /// <summary>
        /// Get an EnumWrapper array of all individual values in enum T
        /// </summary>
        /// <returns></returns>
        public static EnumWrapper<T>[] GetValues()
        {
            T[] enums = (T[])Enum.GetValues(typeof(T));
            return enums.Select(data => new EnumWrapper<T>(data)).ToArray();
        }

        /// <summary>
        /// Get an EnumWrapper list of all individual values in enum T
        /// </summary>
        /// <returns></returns>
        public static List<EnumWrapper<T>> GetValuesAsList()
        {
            T[] enums = (T[])Enum.GetValues(typeof(T));
            return enums.Select(data => new EnumWrapper<T>(data)).ToList();
        }

        /// <summary>
        /// Converting a null wrapper throws NullReferenceException.
        /// </summary>
        public static implicit operator T([NotNull] EnumWrapper<T> type)
        {
            return type.Value;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Requires exactly EnumWrapper<T>, so wrappers over another enum type never compare
            // equal.
            if (obj.GetType() != typeof(EnumWrapper<T>)) return false;
            return Value.Equals(((EnumWrapper<T>)obj).Value);
        }

        public bool Equals(EnumWrapper<T> obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return Value.Equals(obj.Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Two nulls are equal, so this returns false; a null compared with a non-null wrapper
        /// returns true.
        /// </summary>
        public static bool operator !=(EnumWrapper<T> one, EnumWrapper<T> two)
        {
            if (ReferenceEquals(null, one)) return !ReferenceEquals(null, two);
            return !one.Equals(two);
        }

        public static bool operator ==(EnumWrapper<T> one, EnumWrapper<T> two)
        {
            if (ReferenceEquals(one, two)) return true;
            if (ReferenceEquals(null, one)) return false;
            return one.Equals(two);
        }

    }
}
