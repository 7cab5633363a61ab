namespace Ixrerio.Rpt.DataParse {
  using System;
  using System.Diagnostics.CodeAnalysis;
  using Shared.IoC;
  using Shared.Logging;

  public class Logging {

    /// <summary>
    /// The logger is resolved once from the container when the class is first used; the
    /// null-conditional calls below make logging a no-op if nothing is registered.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", 
       Justification = "PS Styling")]
    private static IMobileLogger Logger { get; } = IoCContainer.Instance.Resolve<IMobileLogger>();

    /// <summary>
    /// Logs the error where a function is passed a null argument.
    ///  </summary>
    /// <param name="functionName">The name of the function where the error occured</param>
    /// <param name="argumentName">The name of the null argument</param>
    public static void LogNullArgument(string functionName, string argumentName) {
      // Logged at Info level only and nothing is thrown, so callers carry on with the null
      // value.
      Logger?.Log(MessageLevel.Info, $"The function {functionName} was called with a null {argumentName} argument.");
    }

    /// <summary>
    /// Logs a message to the logger.
    /// </summary>
    /// <param name="level">The level of the message.</param>
    /// <param name="msg">The message to be logged</param>
    public static void Log(MessageLevel level, string msg) {
      Logger?.Log(level, msg);
    }

    /// <summary>
    /// Logs an exception.
    /// </summary>
    /// <param name="e">The Exception to be logged.</param>
    public static void LogException(Exception e) {
      // Uses ToString so the stack trace and inner exceptions are kept in the log.
      Logger?.Log(MessageLevel.Error, e.ToString());
    }
  }
}
