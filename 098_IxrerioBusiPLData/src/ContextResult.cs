using System;
using Core.Sys;

namespace Ixrerio.Busi.PLData
{
  /// <summary>
  /// Represents the result that many context operations may be expected to return.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations=true)]
  public class ContextResult
  {
    #region enums

    /// <summary>
    /// Failure codes a context operation can report; ContextResult carries one together with a
    /// Severity.
    /// </summary>
    public enum ErrorNumber
    {
      Duplicate,
      InvalidIndex,
      NotFound,
      MoreExist,
      ChangesPending,
      UnknownError
    }

    public enum Severity
    {
      Info,
      Warning,
      Error,
      Fatal
    }

    #endregion enums

    /// <summary>
    /// Used by some methods to determine whether any of a set of results represents a failure.
    /// </summary>
    internal static bool AnyFailed(ContextResult[] results)
    {
      // A null array means no operation ran, so nothing failed.
      if (results != null)
      {
        for (int i = 0; i < results.Length; ++i)
        {
          // Operations return null on success, so any non-null entry counts as a failure, whatever
          // its severity.
          if (results[i] != null)
            return true;
        }
      }
      // Also reached when every entry is null, as in a results array that was sized larger than
      // needed.
      return false;
    }

    /// <summary>
    /// Public fields are read and set directly by callers; the constructor only fills them in one
    /// step.
    /// </summary>
    public Severity _severity;
    public ErrorNumber _errorNumber;
    public string _text;
    public Exception _exception;

    public ContextResult(Severity severity, ErrorNumber errorNumber, string text, Exception exception = null)
    {
      _severity = severity;
      _errorNumber = errorNumber;
      _text = text;
      _exception = exception;
    }
  }
}
