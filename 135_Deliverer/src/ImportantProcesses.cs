using System.Collections.Generic;

namespace Deliverer
{
  /// <summary>
  /// List of processes that need to be shut down before the update executes
  /// </summary>
  public class ImportantProcesses
  {
    /// <summary>
    /// List of processes to wait on
    /// </summary>
    public static readonly string[] ProcessesToWaitFor = { "x", "XNetCommunicate", "backup" };
    /// <summary>
    /// processes we don't want to hang out. They are often times stuck or frozen running
    /// </summary>
    public static readonly string[] ProcessesToKill = { "timer", "QualityAgent", "XCDownloadApplet" };
  }
}
