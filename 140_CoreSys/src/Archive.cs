using Core.Sys.NoRes;
using System;

namespace Core.Sys;

public delegate bool AbortCheckHandler();
public enum AllowCancelEnum
{
    Yes,
    No,
    Inherited
}
public enum AssertionConditionType
{
    /// <summary>
    /// Corresponds to shouldBeTrue assertion.
    /// </summary>
    IS_TRUE,

    /// <summary>
    /// Corresponds to shouldBeFalse assertion.
    /// </summary>
    IS_FALSE,

    /// <summary>
    /// Corresponds to shouldBeNull assertion.
    /// </summary>
    IS_NULL,

    /// <summary>
    /// Corresponds to shouldBeNotNull assertion.
    /// </summary>
    IS_NOT_NULL
}
/// <summary>
/// The values are bit flags and can be combined.
/// </summary>
[Flags]
public enum ClassReview
{
    /// <summary>
    /// The code behind the class is marked as AnyCPU but is not. This will cause the application to crash on some computers.
    /// </summary>
    WrongArchLevel = 0x01,

    /// <summary>
    /// Show a warning with a description why this piece of code is considered legacy code.
    /// </summary>
    ContainsLegacyCode = 0x02,
}
public delegate void CloseDynamicProgressHandler(IDynamicProgress prog);
public enum ColumnAlignment
{
    Left,
    Right
}
/// <summary>
/// Values are explicit from 0, so the order matters if they are stored as numbers.
/// </summary>
public enum DriverEnum
{
    Access = 0,
    Codebase,
    FoxPro,
    FoxProForCodebase,
    DB2,
    SQLServer,
    SQLite,
    Oracle,
    Unknown
}
/// <summary>
/// The different allowable encryption types (should be the same as Crypto::EncryptionType).
/// </summary>
public enum EncryptionType
{
    None,
    DES,
    AES
}
/// <summary>
/// Determines what kind of subfilter this is.
/// </summary>
public enum EstFilterSubType
{
    None,
    Category,
    Room,
    User
}
/// <summary>
/// Available text styles for text.
/// </summary>
[Flags]
public enum ExcelCellTextStyle
{
    None = 0,
    Bold = 0x01,
    Underline = 0x02,
    Grey = 0x04,
    StrikeThrough = 0x08,
}
/// <summary>
/// Available format types for values in a cell.
/// </summary>
public enum ExcelFormatType
{
    Currency,
    Percentage,
    Number,
    String,
    Date,
    General,
    Image
}
/// <summary>
/// The numeric values are fixed, so keep them unchanged.
/// </summary>
public enum GalleryResponse
{
    SUCCESS = 0,
    INVALID_REQUEST = 1,
    INVALID_USER_PASS_COMBO = 2,
    INVALID_XML = 3,
    UNKOWN_VERSION = 4,
    INVALID_KEY = 5
}
/// <summary>
/// Result from the HttpGetFile call.
/// </summary>
/// <remarks>
/// Implementation is tied to numeric order - do not reorder this enumeration.
/// </remarks>
public enum HttpGetFileResult
{
    /// <summary>
    /// Callers depend on these numeric values, 0 to 3, so do not reorder.
    /// </summary>
    OK,
    DownloadFailed,
    Aborted,
    HttpFailed
}
/// <summary>
/// Event which triggers the UpdateDialog progress to progress
/// </summary>
public delegate UpdateProgressAction HttpProgressEventHandler([NotNull] HttpProgressEventArgs e);
public delegate void HttpResponseCompleteEventHandler(HttpResponseCompleteEventArgs e);

public interface IApplicationConfiguration
{
    int? XssTimeoutSeconds { get; }
}
public interface IDynamicProgress
{
    int CurrentIndex { get; }
    /// <summary>
    /// Each Push should be matched by a Pop; the Pop result is defined by the implementation.
    /// </summary>
    void Push(string action, int maximum, AllowCancelEnum allowCancel);
    string Item { set; }
    int Value { set; }
    bool Pop();
    bool Cancelled { get; }
}
public interface IDynamicProgressWithCancel : IDynamicProgress
{
    event Action OnCancelled;
}
public interface INotifyPropertyChangedHandler : System.ComponentModel.INotifyPropertyChanged
{
    void OnChange([CanBeNull] string propertyName);
}
/// <summary>
/// Default combines Access, Assign and Instantiated and so equals 7.
/// </summary>
[Flags]
public enum ImplicitUseKindFlags
{
    /// <summary>
    /// Only entity marked with attribute considered used
    /// </summary>
    Default = Access | Assign | Instantiated,

    Access = 1,

    Assign = 2,

    /// <summary>
    /// Indicates implicit instantiation of a type 
    /// with fields annotated with InstantiationRequiredAttribute
    /// </summary>
    Instantiated = 4,
}
/// <summary>
/// WithMembers equals 3, Itself plus Members, and Default equals Itself.
/// </summary>
[Flags]
public enum ImplicitUseTargetFlags
{
    /// <summary>
    /// Put ImplicitUseTargetFlags members on itself (required by MultiTargeting for
    /// backward compatibility)
    /// </summary>
    Default = Itself,

    Itself = 1,
    Members = 2,
    WithMembers = Itself | Members,
}
/// <summary>
/// Unknown is -1, so a value of 0 means Flooring, not unset.
/// </summary>
public enum InstanceType
{
    /// <summary>Unable to determine type.</summary>
    Unknown = -1,

    /// <summary>Flooring Estimate</summary>
    Flooring = 0,

    /// <summary>Jalterel estimate.</summary>
    WorkItem = 1,

    /// <summary>Contents Estimate</summary>
    Contents = 2,

    /// <summary>Report</summary>
    Report = 3,

    /// <summary>Jalterel Pro.</summary>
    Full = 4,

    /// <summary>The Measurement Providers.</summary>
    MeasurementProvider = 5,

    /// <summary>Interview.</summary>
    Interview = 6,
    /// <summary>Mobile</summary>
    Mobile = 7
}
/// <summary>
/// The values are bit flags from 0x01 to 0x200 and can be combined.
/// </summary>
[Flags]
public enum MethodReview
{
    /// <summary>
    /// Readability will benefit if this method is broke into smaller methods.
    /// </summary>
    MethodTooLarge = 0x01,

    /// <summary>
    /// Code can be refactored or structured to be more readable.
    /// </summary>
    ImproveReadability = 0x02,

    /// <summary>
    /// The code behind the class is marked as AnyCPU but is not. This will cause the application to crash on some computers.
    /// </summary>
    WrongArchLevel = 0x04,

    /// <summary>
    /// Hit this method because there is something similar somewhere else but this logic is either
    /// not as good or is differently coded. More explanation may be found in the comments.
    /// </summary>
    DuplicatesCode = 0x08,

    /// <summary>
    /// This method is not thread safe.
    /// </summary>
    NotThreadSafe = 0x10,

    /// <summary>
    /// With this current configuration, this won't work in another country and needs to have the culture information added to each use of the variables.
    /// </summary>
    NotCultureSafe = 0x20,

    /// <summary>
    /// This method contains code that does monetary calculations. There is a high chance that when this code is manipulated the output will not be correct, though the code will check and compile.
    /// </summary>
    ContainsMonetaryCalculation = 0x40,

    /// <summary>
    /// Show a warning with a description why this piece of code is considered legacy code.
    /// </summary>
    ContainsLegacyCode = 0x80,

    /// <summary>
    /// This code may not be the speediest in the world. IN this case the legibility is more important because it is not touched very often.
    /// </summary>
    ImprovePerformance = 0x100,

    /// <summary>
    /// One (or more) unit tests that test this code is currently failing.
    /// </summary>
    UnitTestContainsFailure = 0x200,
}
public enum NumberBoxFormat
{
    Currency,
    Rate,
    Number,
}
/// <summary>
/// Delegate to a method that can proxy opening a dialog to a Dynamic Progress window.
/// </summary>
/// <returns>A Dynamic Progress to use in the open window.</returns>
public delegate IDynamicProgress OpenDynamicProgressHandler();
/// <summary>
/// This delegate maps to the standard library Action (void Method(T input)), but allows the Method to return an object
/// which the caller can then use.
/// </summary>
public delegate TResult
    OutFunc<TOutput, out TResult>(
    out TOutput output);

/// <summary>
/// This delegate maps to the standard library Action (void Method(T input)), but allows the Method to return an object
/// which the caller can then use.
/// </summary>
public delegate TResult
    OutFunc<in T, TOutput, out TResult>(
    T input,
    out TOutput output);

public delegate TResult
    OutFunc<in T1, in T2, TOutput, out TResult>(
    T1 input1,
    T2 input2,
    out TOutput output);

public delegate TResult
    OutFunc<in T1, in T2, in T3, TOutput, out TResult>(
    T1 input1,
    T2 input2,
    T3 input3,
    out TOutput output);

public delegate TResult
    OutFunc<in T1, in T2, in T3, in T4, TOutput, out TResult>(
    T1 input1,
    T2 input2,
    T3 input3,
    T4 input4,
    out TOutput output);

public delegate TResult
    OutFunc<in T1, in T2, in T3, in T4, in T5, TOutput, out TResult>(
    T1 input1,
    T2 input2,
    T3 input3,
    T4 input4,
    T5 input5,
    out TOutput output);

public delegate TResult
    OutFunc<in T1, in T2, in T3, in T4, in T5, in T6, TOutput, out TResult>(
    T1 input1,
    T2 input2,
    T3 input3,
    T4 input4,
    T5 input5,
    T6 input6,
    out TOutput output);
/// <summary>
/// The numeric values are explicit; keep them stable if they are stored.
/// </summary>
public enum ProxyServerOption
{
    No = 0,
    Yes = 1,
    YesAuthRequired = 2
}
/// <summary>
/// Unknown is 0, the default of an unset field.
/// </summary>
public enum Recurrance
{
    Unknown = 0,
    ZeroToOne = 1,
    One = 2,
    ZeroToThree = 3,
    ZeroToMany = 4,
    OneToMany = 5,
    Hide = 6
}
