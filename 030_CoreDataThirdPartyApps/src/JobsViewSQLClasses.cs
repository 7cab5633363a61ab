/*
 * Declares shared shapes with no behavior of their own: an item-kind enum, a numbered result-code
 * enum, three callback delegates for text messages, error text and step-based progress, and an
 * interop declaration of the COM message-filter interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Core.Data.ThirdPartyApps {
  public enum JobViewItemTypeEnum {
    NOT_SPECIFIED,
    COMPANY,
    JOB,
    CUSTOMER,
    COSTCODE,
    ERROR,
  };

  public enum JobViewRetValEnum {
    UNKNOWN = 0,
    SUCCESS,
    NO_XML,
    OPEN_COMPANY_FAILED,
    COMPANY_NOT_LOCATED,
    OPEN_JCHEADER_FAILED,
    OPEN_JCCODELINK_FAILED,
    OPEN_ARCUST_FAILED,
    OPEN_JCCOST_FAILED,
    OPEN_SYSTEMS_FAILED,
    OPEN_PHONE_FAILED,
    OPEN_ARSHIPTO_FAILED,
    OPEN_JCCODE_FAILED,
    /// <summary>
    /// Members before this one run from 0 to 12; this one is pinned to 19, so 13 through 18 have no
    /// name and the members after it continue at 20, ending with FUNCTION_CALL_FAILED at 31.
    /// </summary>
    FILES_LOCKED = 19,
    ERROR_INC_ARCUST,
    ERROR_INSERT_ARCUST,
    ERROR_ADDING_PHONE,
    ERROR_ADDING_ADDRESS,
    ERROR_READING_RECORD,
    INCORRECT_JOB_FORMAT,
    ERROR_ADDING_JCHEADER,
    MISSING_JALTEREL_CODE,
    ERROR_READING_JCCODE,
    ERROR_WRITING_JCCOST,
    ERROR_WRITING_JCHEADER,
    FUNCTION_CALL_FAILED,
  };

  public delegate void ExportMessageEventHandler(string message);
  public delegate void ExportErrorMessageEventHandler(string message);
  public delegate void ExportProgressEventHandler(int steps, string status, int max);

  /// <summary>
  /// Matches COM's standard IOleMessageFilter; with PreserveSig each method's int result comes back
  /// raw instead of being raised as an exception.
  /// </summary>
  [ComImport(), Guid("00000016-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  interface IOleMessageFilter {

    [PreserveSig]
    int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);

    //'Thread call was rejected, so try again.
    [PreserveSig]
    int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);

    //'Thread is in the process of dispatching a call.
    [PreserveSig]
    int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
  }
}
