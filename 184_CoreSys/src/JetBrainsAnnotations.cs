#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace Core.Sys
{
    /// <summary>
    /// Indicates that value of marked element is never <c>null</c>
    /// </summary>
    /// <usage>
    /// Example from mscorlib: <code>
    /// [NotNull] public abstract string ToString();
    /// </code>
    /// </usage>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field
        | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = true)]
    public sealed class NotNullAttribute : Attribute
    {
        /// <summary>
        /// A marker read by code analysis. Nothing checks it at run time, so marked members still
        /// need their own null checks.
        /// </summary>
        public NotNullAttribute() { }
    }

    /// <summary>
    /// Indicates that value of marked element could be <c>null</c>
    /// </summary>
    /// <usage>
    /// Example from mscorlib: <code>
    /// [CanBeNull] public virtual Node SelectSingleNode(string xpath);
    /// </code>
    /// </usage>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
      AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = true)]
    public sealed class CanBeNullAttribute : Attribute
    {
        public CanBeNullAttribute() { }
    }

    /// <summary>
    /// Indicates that method marked with this attribute terminates program
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class TerminatesProgramAttribute : Attribute { }

    /// <summary>
    /// Indicates the condition parameter of an assertion method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class AssertionConditionAttribute : Attribute
    {
        /// <summary>
        /// Stores which kind of condition the marked parameter asserts.
        /// </summary>
        public AssertionConditionAttribute(AssertionConditionType conditionType)
        {
            ConditionType = conditionType;
        }

        public AssertionConditionType ConditionType { get; private set; }
    }

    /// <summary>
    /// Marks a method whose parameters carry AssertionCondition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class AssertionMethodAttribute : Attribute
    {
        public AssertionMethodAttribute() { }
    }


    /// <summary>
    /// Indicates that the function argument should be a string literal and match one of the parameters
    /// of the caller function. For example, <see cref="ArgumentNullException" /> has such a parameter.
    /// </summary>
    /// <usage>
    /// <example>
    /// <code>
    /// void foo(string param)
    /// {
    ///   if (param == null)
    ///     throw new ArgumentNullException("par"); // Warning: Cannot resolve symbol
    /// }
    /// </code>
    /// </example>
    /// </usage>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class InvokerParameterNameAttribute : Attribute { }

    /// <summary>
    /// Indicates that the marked method builds string by format pattern and (optional) arguments.
    /// Parameter, which contains format string, should be given in constructor.
    /// </summary>
    /// <usage>
    /// <example><code>
    /// [StringFormatMethod("message")]
    /// static void ShowError(string message, params object[] args) { }
    ///
    /// ShowError("Unknown error: {0}", code);
    /// </code></example>
    /// </usage>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        private readonly string myFormatParameterName;

        /// <summary>
        /// The name must match a parameter of the marked method, and that parameter holds the
        /// format string.
        /// </summary>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            myFormatParameterName = formatParameterName;
        }

        /// <summary>
        /// Returns format parameter name, which was specified in constructor of attribute
        /// </summary>
        public string FormatParameterName
        {
            get { return myFormatParameterName; }
        }
    }

    /// <summary>
    /// Indicates that marked element should be localized or not
    /// </summary>
    /// <usage>
    /// Example: <code>
    ///   [LocalizationRequiredAttribute(true)]
    ///   class Foo
    ///   {
    ///     string str = "my string"; // Warning: Localizable string
    ///   }
    /// </code></usage>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizationRequiredAttribute : Attribute, IEquatable<LocalizationRequiredAttribute>
    {
        /// <summary>
        /// Initializes new instance of LocalizationRequiredAttribute
        /// </summary>
        /// <param name="required">Indicates whether marked element should be localized</param>
        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        /// <summary>
        /// Indicates whether marked element should be localized
        /// </summary>
        public bool Required { get; set; }

        public override bool Equals(object obj)
        {
            LocalizationRequiredAttribute attribute = obj as LocalizationRequiredAttribute;
            // Two instances are equal exactly when their Required values match.
            return attribute != null && attribute.Required == Required;
        }

        public bool Equals(LocalizationRequiredAttribute attribute)
        {
            return (object)attribute != null && attribute.Required == Required;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    #region JetBrains Lint Dependent Annotations

    /// <summary>
    /// ImplicitUseKindFlags assigned to annotation attribute are inherited by derived attribute types.
    /// </summary>
    /// <usage>
    /// Example:
    /// <code>
    /// // By default, MyAttribute gets ImplicitUseKindFlags.Default and ImplicitUseTargetFlags.Default
    /// // As a result, it marks methods, which uses attributed class, with [UsedImplicitly(ImplicitUseKindFlags.Default| ImplicitUseKindFlags.Default| ImplicitUseKindFlags.Access)]
    /// // So, members of attributed class are not highlighted as unused, if they are used at least in one explicit place.
    /// // IDE does not process derived attributes of MyAttribute type.
    /// // This attribute marks IsMyAttribute properties with ImplicitUseKindFlags.Sink | ImplicitUseKindFlags.InstantiatedNoFields and ImplicitUseTargetFlags.Method
    /// // So, IsMyAttribute is never marked as unused becaue UsedImplicitlyAttribute(ImplicitUseTargetFlags.Default) is specified on the method level.
    /// // Attributed classes and derived attributes are instantiated explicitely
    /// [AttributeUsage(AttributeTargets.All, Inherited = false), MeansImplicitUse]
    /// public class MyAttribute : Attribute
    /// {
    ///   [UsedImplicitly] public bool IsMyAttribute {get; set;}
    /// }
    /// 
    /// // MemberOfMyAttributeClass gets [UsedImplicitly] if the class is used explicitely
    /// [My(IsMyAttribute = true)]
    /// public class MemberOfMyAttributeClass{}
    /// </code>
    /// </usage>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MeansImplicitUseAttribute : Attribute
    {
        /// <summary>
        /// Each overload passes the Default flags for any part it leaves out, and ends in the
        /// two-argument constructor.
        /// </summary>
        [UsedImplicitly]
        public MeansImplicitUseAttribute()
            : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default) { }

        /// <summary>
        /// Marks an attribute class so that elements carrying it are treated as used, according to
        /// these flags.
        /// </summary>
        [UsedImplicitly]
        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
        {
            UseKindFlags = useKindFlags;
            TargetFlags  = targetFlags;
        }

        [UsedImplicitly]
        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags)
            : this(useKindFlags, ImplicitUseTargetFlags.Default) { }

        [UsedImplicitly]
        public MeansImplicitUseAttribute(ImplicitUseTargetFlags targetFlags)
            : this(ImplicitUseKindFlags.Default, targetFlags) { }

        [UsedImplicitly]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        [UsedImplicitly]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }

    /// <summary>
    /// Indicates that the marked symbol is used implicitly (e.g. via reflection, in external library),
    /// so this symbol will not be marked as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        /// <summary>
        /// The Default flags apply wherever a constructor does not supply them.
        /// </summary>
        [UsedImplicitly]
        public UsedImplicitlyAttribute()
            : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default) { }

        [UsedImplicitly]
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
        {
            UseKindFlags = useKindFlags;
            TargetFlags  = targetFlags;
        }

        [UsedImplicitly]
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags)
            : this(useKindFlags, ImplicitUseTargetFlags.Default) { }

        [UsedImplicitly]
        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
            : this(ImplicitUseKindFlags.Default, targetFlags) { }

        [UsedImplicitly]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        [UsedImplicitly]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }

    /// <summary>
    /// Marker for types on which == and != should not be used.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute
    {
    }

    #endregion JetBrains Lint Dependent Annotations

    /// <summary>
    /// Applied to itself, so any class carrying it must derive from Attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        private readonly Type[] myBaseTypes;

        /// <summary>
        /// A call with no arguments stores an empty array, so BaseTypes is then empty rather than
        /// null.
        /// </summary>
        public BaseTypeRequiredAttribute(params Type[] baseTypes)
        {
            myBaseTypes = baseTypes;
        }

        public IEnumerable<Type> BaseTypes
        {
            get { return myBaseTypes; }
        }
    }
}
